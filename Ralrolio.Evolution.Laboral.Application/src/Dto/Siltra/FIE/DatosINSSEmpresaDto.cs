/*
 * Holds one company's identification and business name together with its workers' data.
 */
using System.Collections.Generic;
namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    public class DatosINSSEmpresaDto
    {
        public DatosINSSEmpresaDto()
        {
            // Starts as an empty list so callers can add workers without a null check; the setter
            // can still replace it.
            DatosTrabajadores = new List<DatosTrabajadorDto>();
        }

        public IdentificacionEmpresaDto IdentificacionEmpresa { get; set; }

        public RazonSocialDto RazonSocial { get; set; }

        public IList<DatosTrabajadorDto> DatosTrabajadores { get; set; }
    }
}
