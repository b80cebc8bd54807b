using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Condición de cálculo de un trabajador, con el código de la condición de centro a la que corresponde.
    /// </summary>
    [MapFrom(typeof(TipoCondicionCalculoTrabajador))]
    public class TipoCondicionCalculoTrabajadorDto : BaseDto
    {
        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        public int? CodigoCondicionCalculoCentro { get; set; }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Descripcion);
        }
    }
}
