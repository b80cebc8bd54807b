/*
 * User service contract that extends the base service over the user DTO and is registered as a
 * transient, database-context-scoped dependency. Beyond the base operations, it lists roles and
 * users, checks whether a username exists, and fetches an EjercicioFiscalDto for an EmpresaDto. It
 * also creates permissions for an Empresa entity and sets a user DTO's selected Empresa.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Empresas.EjerciciosFiscales;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Application.Services.Interfaces
{
    public interface IRalrolioUserService : IBaseService<RalrolioUserDto>, ITransientDependency, IDbContextScoped
    {
        IList<RalrolioRoleDto> GetRoles();
        EjercicioFiscalDto GetEjercicioFiscalConAsiento(EmpresaDto empresa);
        bool UsernameExists(string username);
        IList<RalrolioUserDto> GetUsers();
        /// <summary>
        /// Takes the domain Empresa entity rather than an EmpresaDto, unlike
        /// GetEjercicioFiscalConAsiento, so callers need the entity in hand.
        /// </summary>
        void CreatePermissions(Empresa empresa);
        void SetSelectedEmpresa(RalrolioUserDto userDto);
    }
}
