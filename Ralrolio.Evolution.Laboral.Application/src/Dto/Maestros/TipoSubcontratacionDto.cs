using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Si el trabajador se subcontrata o se cede su prestación.
    /// </summary>
    [MapFrom(typeof(TipoSubcontratacion))]
    public class TipoSubcontratacionDto : BaseDto
    {
        public TipoSubcontratacionEnum Value { get; set; }

        public override string ToString()
        {
            return Value.GetTranslatedValue();
        }
    }
}
