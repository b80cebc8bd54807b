using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Application.Dto.Empresas
{
    /// <summary>
    /// The kind of an address (social, fiscal ...), keyed by its code.
    /// </summary>
    [MapFrom(typeof(TipoDomicilio))]
    public class TipoDomicilioDto : BaseDtoWithTypeId<string>
    {
        public string Descripcion { get; set; }
    }
}
