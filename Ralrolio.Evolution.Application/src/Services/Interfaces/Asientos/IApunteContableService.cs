/*
 * Service contract for ApunteContable records. It inherits the base service operations typed on
 * ApunteContableDto and ApunteContableListDto and is registered as a transient,
 * database-context-scoped dependency. It adds two operations: building an entity from a DTO, and
 * producing an entity from an existing one.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Asientos;
using Ralrolio.Evolution.Domain.Entities.Asientos;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Asientos
{
    public interface IApunteContableService :
        IBaseService<ApunteContableDto, ApunteContableListDto>, ITransientDependency, IDbContextScoped
    {
        ApunteContable PublicEntityFromDto(ApunteContableDto dto);

        ApunteContable CloneEntity(ApunteContable original);
    }
}
