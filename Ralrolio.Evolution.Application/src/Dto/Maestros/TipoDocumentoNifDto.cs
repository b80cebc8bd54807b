using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// A kind of identity document (NIF, NIE, passport ...).
    /// </summary>
    [MapFrom(typeof(TipoDocumentoNif))]
    public class TipoDocumentoNifDto : BaseDto
    {
        public TipoDocumentoNifEnum Value { get; set; }

        public string Codigo { get; set; }
    }
}
