/*
 * Holds a work-type code and description and displays them as "Codigo - Descripcion".
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DatosParte;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DatosParte
{
    /// <summary>
    /// Tipo de trabajo del parte de accidente.
    /// </summary>
    [MapFrom(typeof(TipoTrabajo))]
    public class TipoTrabajoDto : BaseDto
    {
        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        public override string ToString()
        {
            // A null part prints as empty text, so Codigo "01" with no Descripcion gives "01 - ".
            return string.Format("{0} - {1}", Codigo, Descripcion);
        }
    }
}
