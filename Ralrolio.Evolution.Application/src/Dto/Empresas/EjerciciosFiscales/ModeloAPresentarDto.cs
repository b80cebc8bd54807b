using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales;

namespace Ralrolio.Evolution.Application.Dto.Empresas.EjerciciosFiscales
{
    /// <summary>
    /// A tax form the company files in a fiscal year.
    /// </summary>
    [MapFrom(typeof(ModeloAPresentar))]
    public class ModeloAPresentarDto : BaseDto
    {
    }
}
