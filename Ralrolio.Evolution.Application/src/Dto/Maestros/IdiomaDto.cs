using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// A language the texts of articles are translated into.
    /// </summary>
    [MapFrom(typeof(Idioma))]
    public class IdiomaDto : BaseDto
    {
        public string Codigo { get; set; }

        public string Nombre { get; set; }
    }
}
