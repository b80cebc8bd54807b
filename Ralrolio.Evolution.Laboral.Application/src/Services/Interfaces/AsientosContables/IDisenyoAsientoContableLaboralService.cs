/*
 * Contract for template maintenance. It inherits the generic base service typed on
 * PlantillaEnlaceContableDto and adds a description check and the setting of a standard design.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Asientos;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsientosContables
{
    public interface IDisenyoAsientoContableLaboralService : IBaseService<PlantillaEnlaceContableDto, PlantillaEnlaceContableDto>, ITransientDependency, IDbContextScoped
    {
        bool ExisteMismaDescripcionPlantilla(int id, string descripcion);

        /// <summary>
        /// Takes the base DTO type rather than PlantillaEnlaceContableDto.
        /// </summary>
        void SetDisenyoContableEstandar(BaseDto dto);
    }
}
