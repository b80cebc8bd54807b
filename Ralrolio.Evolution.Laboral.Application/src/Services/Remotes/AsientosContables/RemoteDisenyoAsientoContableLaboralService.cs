/*
 * Provides IDisenyoAsientoContableLaboralService on top of RemoteBaseService, whose type arguments
 * pair the PlantillaEnlaceContable entity with its DTO and this same interface. The two
 * template-specific members written here each forward their arguments through Invoke and return
 * its result.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsientosContables;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Application.Dto.Asientos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.AsientosContables
{
    public class RemoteDisenyoAsientoContableLaboralService : RemoteBaseService<PlantillaEnlaceContable, PlantillaEnlaceContableDto, IDisenyoAsientoContableLaboralService>, IDisenyoAsientoContableLaboralService
    {
        public RemoteDisenyoAsientoContableLaboralService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        public bool ExisteMismaDescripcionPlantilla(int id, string descripcion)
        {
            // The template id and description are forwarded together; the boolean answer comes
            // from the target implementation.
            return Invoke<IDisenyoAsientoContableLaboralService, bool>(p => p.ExisteMismaDescripcionPlantilla(id, descripcion));
        }

        public void SetDisenyoContableEstandar(BaseDto dto)
        {
            // The non-generic Invoke overload is used because the target method returns nothing,
            // so no result reaches the caller.
            Invoke<IDisenyoAsientoContableLaboralService>(p => p.SetDisenyoContableEstandar(dto));
        }        
    }
}
