using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// A note of a given kind on a third party or article.
    /// </summary>
    [MapFrom(typeof(Nota))]
    public class NotaDto : BaseDto
    {
        public TipoNotaDto Tipo { get; set; }

        public string Contenido { get; set; }
    }
}
