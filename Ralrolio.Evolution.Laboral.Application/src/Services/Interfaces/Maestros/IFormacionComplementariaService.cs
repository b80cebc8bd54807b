/*
 * Declares the service for FormacionComplementariaDto records: the base operations plus one extra
 * deletion by id.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces; using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Specifications.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// Follows the same pattern as the other Maestros services: both IBaseService forms with the
    /// DTO in every type slot, and the three marker interfaces.
    /// </summary>
    public interface IFormacionComplementariaService : Ralrolio.Core.Application.Interfaces.IBaseService<Ralrolio.Evolution.Laboral.Application.Dto.Maestros.FormacionComplementariaDto>, Ralrolio.Core.Application.Interfaces.IBaseService<Ralrolio.Evolution.Laboral.Application.Dto.Maestros.FormacionComplementariaDto,Ralrolio.Evolution.Laboral.Application.Dto.Maestros.FormacionComplementariaDto>, Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ITransientDependency, Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ILifetimeDependency, Ralrolio.Core.Infraestructure.CrossCutting.Scope.IDbContextScoped
    {
        /// <summary>
        /// Takes a plain int id, not a DTO, so the caller needs no loaded object.
        /// </summary>
        void BorrarFormacionComplementariaTrabajador(int entityId);
    }
}
