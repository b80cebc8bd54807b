using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Causa de cambio de puesto de trabajo de los datos de afiliación.
    /// </summary>
    [MapFrom(typeof(TipoCausaCambioPuestoTrabajo))]
    public class TipoCausaCambioPuestoTrabajoDto : BaseDto
    {
        public TipoCausaCambioPuestoTrabajoEnum Value { get; set; }

        public override string ToString()
        {
            return Value.GetTranslatedValue();
        }
    }
}
