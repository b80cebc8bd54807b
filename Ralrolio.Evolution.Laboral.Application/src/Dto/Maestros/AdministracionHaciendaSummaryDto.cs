using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Administración de Hacienda para elegirla en la configuración del IRPF de la empresa.
    /// </summary>
    [MapFrom(typeof(AdministracionHacienda))]
    public class AdministracionHaciendaSummaryDto : BaseDto
    {
        public string Codigo { get; set; }

        public string Administracion { get; set; }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Administracion);
        }
    }
}
