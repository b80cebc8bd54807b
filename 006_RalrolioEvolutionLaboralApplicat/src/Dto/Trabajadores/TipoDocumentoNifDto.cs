using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Tipo de documento de identificación del trabajador.
    /// </summary>
    [MapFrom(typeof(TipoDocumentoNif))]
    public class TipoDocumentoNifDto : BaseDto
    {
        public TipoDocumentoNifEnum Value { get; set; }

        public string Codigo { get; set; }

        public override string ToString()
        {
            return Value.GetTranslatedValue(false);
        }
    }
}
