/*
 * Turns user DTOs into user entities and back, and runs the user upkeep around them. EntityFromDto
 * builds or loads a user, copies the DTO's values onto it, then resolves the company, photo, role,
 * permissions and certificates, and hashes the password last. The save, company-selection and
 * permission-creation paths all finish by refreshing the current user into the identity, so the
 * signed-in user sees the stored state. The company service and authentication provider are
 * resolved from the container on each access rather than held in fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authentication;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities.Security;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Empresas.EjerciciosFiscales;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using RalrolioUser = Ralrolio.Evolution.Domain.Entities.Authentication.RalrolioUser;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using Ralrolio.Evolution.Domain.Entities.Authentication;
using Ralrolio.Evolution.Domain.Entities.Authorization;
using Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales;
using Ralrolio.Evolution.Domain.Factories.Authorization;

namespace Ralrolio.Evolution.Application.Services.Implementation
{
    public class RalrolioUserService : BaseService<RalrolioUser, RalrolioUserDto, RalrolioUserDto>, IRalrolioUserService
    {
        /// <summary>
        /// Resolved from the container on every read, so each use may get whatever instance the
        /// container hands out at that moment.
        /// </summary>
        private IEmpresaService EmpresaService
        {
            get { return ContainerBootstrapper.Resolve<IEmpresaService>(); }
        }

        private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider
        {
            get { return ContainerBootstrapper.Resolve<IRalrolioAuthenticationProvider>(); }
        }

        public RalrolioUserService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authManager, IEntityDuplicateChecker entityDuplicaterChecker) : base(repositoryFactory, typeAdapter, authManager, entityDuplicaterChecker)
        {
        }

        /// <summary>
        /// Override method to make to get information from the dtos another way. This is helpful if your model
        /// needs to build sub-entities from dto information instead of fetching them from repository
        /// </summary>
        public override RalrolioUser EntityFromDto(RalrolioUserDto ralrolioUserDto)
        {
            RalrolioUser user;

            // A new user is built by the factory with a hash computed from both password and user
            // name; an existing one is loaded by id, so the DTO's values land on the stored
            // entity.
            if (ralrolioUserDto.IsNew)
            {
                user = (RalrolioUser)RalrolioUserFactory.CreateUser(ralrolioUserDto.UserName, ralrolioUserDto.Name, string.Empty, Core.Infraestructure.Utils.AuthenticationUtils.CalculateHash(ralrolioUserDto.Password, ralrolioUserDto.UserName));
            }
            else
            {
                user = RepositoryFactory.GetById<RalrolioUser>(ralrolioUserDto.Id);
            }

            if (!string.IsNullOrEmpty(ralrolioUserDto.UserName) && !string.IsNullOrEmpty(ralrolioUserDto.Password))
            {
                ralrolioUserDto.HashedPassword = AuthenticationUtils.CalculateHash(ralrolioUserDto.Password, ralrolioUserDto.UserName);

            }

            // The reference and collection steps below run after this copy, so the company, role,
            // permissions and certificates they set are the ones left on the entity.
            user = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(user, ralrolioUserDto, false);
            FillEmpresa(user, ralrolioUserDto);
            FillFoto(user, ralrolioUserDto);
            FillRole(user, ralrolioUserDto);
            // FillAmbit runs per permission, so each permission's company reference is resolved as
            // the permissions are built from the DTOs.
            EntitiesFromDtos(user.Permissions, ralrolioUserDto.Permissions, RalrolioUserFactory.CreatePermission, user.AddPermission, null, false, FillAmbit, false);
            EntitiesFromDtos(user.Certificados, ralrolioUserDto.Certificados, RalrolioUserFactory.CreateCertificado, user.AddCertificado, false);

            // The stored hash is replaced only when a password was typed and matches its
            // repetition; an empty password leaves the hash as the earlier steps set it.
            if (!string.IsNullOrEmpty(ralrolioUserDto.Password) && ralrolioUserDto.Password == ralrolioUserDto.RepeatedPassword)
            {
                user.HashedPassword = Core.Infraestructure.Utils.AuthenticationUtils.CalculateHash(ralrolioUserDto.Password, ralrolioUserDto.UserName);
            }

            return user;
        }

        private void FillEmpresa(RalrolioUser entity, RalrolioUserDto dto)
        {
            // A null DTO or no selected company leaves the entity's selection as it is.
            if (dto == null || dto.SelectedEmpresa == null) return;

            // A new company has no stored row to load by id, so it is rejected with an
            // ArgumentException.
            if (dto.SelectedEmpresa.IsNew)
                throw new ArgumentException("SelectedEmpresa cannot be new");

            entity.SelectEmpresa(RepositoryFactory.GetById<Empresa>(dto.SelectedEmpresa.Id));
        }

        private static void FillFoto(RalrolioUser entity, RalrolioUserDto dto)
        {
            if (dto == null || dto.Foto == null) return;

            Core.Domain.Entities.File file;

            // An empty Guid (new Guid()) marks a photo without identity, so it gets a fresh Guid;
            // otherwise the DTO's Guid is kept. Either way a new File object replaces the entity's
            // photo.
            if (dto.Foto.Guid == new Guid())
            {
                file = new Core.Domain.Entities.File
                {
                    Data = dto.Foto.Data,
                    Guid = Guid.NewGuid(),
                    Nombre = dto.Foto.Nombre
                };
            }
            else
            {
                file = new Core.Domain.Entities.File()
                {
                    Data = dto.Foto.Data,
                    Guid = dto.Foto.Guid,
                    Nombre = dto.Foto.Nombre
                };
            }

            entity.Foto = file;
        }

        private void FillRole(RalrolioUser entity, RalrolioUserDto dto)
        {
            if (dto == null || dto.Role == null) return;
            entity.AssignRole(RepositoryFactory.GetById<RalrolioRole>(dto.Role.Id));
        }

        /// <summary>
        /// Passed to EntitiesFromDtos as the per-item callback; a permission without an ambit is
        /// left unchanged.
        /// </summary>
        private void FillAmbit(RalrolioPermission ralrolioPermission, RalrolioPermissionDto ralrolioPermissionDto)
        {
            if (ralrolioPermissionDto.Ambit == null)
                return;

            // The company is resolved by the property name "Ambit" rather than by a typed
            // accessor, so renaming that property needs this string changed too.
            ralrolioPermission.WithAmbit(CopyReference<RalrolioPermission, RalrolioPermissionDto, Empresa>(ralrolioPermission, ralrolioPermissionDto, "Ambit"));
        }

        public override RalrolioUserDto NewDto()
        {
            IList<Empresa> empresas = RepositoryFactory.GetAll<Empresa>().ToList();
            // The default role is the first one named exactly "User"; if none exists, null is
            // passed to the factory.
            var defaultRole = RepositoryFactory.GetAll<RalrolioRole>().Where(x => x.Name == "User").FirstOrDefault();
            var entity = RalrolioUserFactory.CreateUser(defaultRole,empresas);
            return entity.ProjectedAs<RalrolioUserDto>(TypeAdapter);
        }

        /// <summary>
        /// Return the complete list of users on this system
        /// </summary>
        /// <returns>Returns the list, or an empty list if not found any information.</returns>
        public override IList<RalrolioUserDto> GetAll()
        {
            // All users are loaded into memory first and then projected to DTOs.
            return RepositoryFactory.GetAll<RalrolioUser>().ToList().ProjectedAsCollection<RalrolioUser, RalrolioUserDto>(TypeAdapter);
        }

        public override RalrolioUserDto GetById(int entityId)
        {
            var entity = GetEntityById(entityId);
            IList<Empresa> empresas = RepositoryFactory.GetAll<Empresa>().ToList();
            return entity.ProjectedAs<RalrolioUserDto>(TypeAdapter);
        }

        /// <summary>
        /// Every user passes this check; no rule is tested here.
        /// </summary>
        protected override bool Validate(RalrolioUser entity)
        {
            return true;
        }

        public override RalrolioUserDto Clone(int id)
        {
            var entity = GetEntityById(id);
            // The factory builds the copy from the existing user, then the property copy fills the
            // rest.
            var clon = RalrolioUserFactory.CreateUser(entity);
            clon = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(clon, entity, true);
            // The role and selected company are assigned as the same referenced objects, not
            // duplicated.
            clon.AssignRole(entity.Role);
            clon.SelectedEmpresa = entity.SelectedEmpresa;
            return clon.ProjectedAs<RalrolioUserDto>();
        }

        public override void BeforeDelete(int entityId)
        {
            // Removes the user's permissions ahead of the user itself; a missing user or a null
            // permission list skips this.
            var user = RepositoryFactory.GetById<RalrolioUser>(entityId);
            if (user != null && user.Permissions != null)
            {
                RepositoryFactory.DeleteRange(user.Permissions);
            }
        }

        public override RalrolioUserDto SaveOrUpdate(RalrolioUserDto dtoObject)
        {
            RalrolioUserDto result = base.SaveOrUpdate(dtoObject);
            ((IRalrolioAuthenticationProvider)RalrolioAuthenticationProvider).RefreshCurrentUserIntoIdentity();
            return result;
        }


        /// <summary>
        /// Set the SelectedEmpresa for this RalrolioUser
        /// </summary>
        /// <param name="dto">The dto</param>
        public void SetSelectedEmpresa(RalrolioUserDto dto)
        {
            RalrolioUser ralrolioUser = GetEntityById(dto.Id);
            // The company is resolved from the DTO by the property name "SelectedEmpresa".
            ralrolioUser.SelectedEmpresa = CopyReference<RalrolioUser, RalrolioUserDto, Empresa>(ralrolioUser, dto, "SelectedEmpresa");           
            InternalSaveOrUpdate(ralrolioUser, true);
            // Runs after the save so the refreshed identity carries the new selection.
            RalrolioAuthenticationProvider.RefreshCurrentUserIntoIdentity();
        }

        public IList<RalrolioRoleDto> GetRoles()
        {
            return RepositoryFactory.GetAll<RalrolioRole>().ToList()
                .ProjectedAsCollection<RalrolioRole, RalrolioRoleDto>(TypeAdapter);
        }

        public void CreatePermissions(Empresa empresa)
        {
            // The company as this service's data context holds it (the caller's is another
            // context's: as a new reference here it would be written a second time).
            empresa = RepositoryFactory.GetById<Empresa>(empresa.Id);
            // Every user gets one new permission for the company. The flag is true for admins and
            // for the current user: with users 3 (admin), 7 (current) and 9, users 3 and 7 get
            // true and user 9 gets false.
            IList<RalrolioUser> users = RepositoryFactory.GetAll<RalrolioUser>().ToList();
            int userId = RalrolioAuthenticationProvider.GetCurrentUserId();
            RalrolioPermission permission;
            foreach (RalrolioUser user in users)
            {
                permission = RalrolioUserFactory.CreatePermission(empresa, user.IsAdmin || user.Id == userId);
                user.AddPermission(permission);
                // Each user is saved separately inside the loop.
                RepositoryFactory.SaveOrUpdate(user);
            }

            // Refreshes once after all users are saved, so the current user's identity includes
            // the new permission.
            RalrolioAuthenticationProvider.RefreshCurrentUserIntoIdentity();
        }


        public EjercicioFiscalDto GetEjercicioFiscalConAsiento(EmpresaDto empresa)
        {
            // A null company returns null without querying.
            if (empresa == null) return null;
            // Among the fiscal years that have entries for the company, the one whose Descripcion
            // sorts last wins; with "A" and "B", "B" is returned.
            EjercicioFiscal ejercicioFiscal =  RepositoryFactory.GetAll<AsientoContable>()
                .Where(c=> c.Empresa.Id == empresa.Id)
                .Select(c => c.EjercicioFiscal).OrderByDescending(c=> c.Descripcion).FirstOrDefault();
            // Null when the company has no entries.
            return (ejercicioFiscal == null ? null : ejercicioFiscal.ProjectedAs<EjercicioFiscalDto>(TypeAdapter));
        }

        public bool UsernameExists(string username)
        {
            // Null or empty names report false without a query.
            if (string.IsNullOrEmpty(username)) return false;
            // Equals is an exact comparison, so the answer depends on how the name was typed.
            int userCount = RepositoryFactory.GetAll<RalrolioUser>().Where(a => a.UserName.Equals(username)).Count();
            return userCount > 0;
        }

        public IList<RalrolioUserDto> GetUsers()
        {
            // All users are loaded and projected, with the same result as GetAll.
            IList<RalrolioUser> users = RepositoryFactory.GetAll<RalrolioUser>().ToList();

            IList<RalrolioUserDto> usersDto = users.ProjectedAsCollection<RalrolioUser, RalrolioUserDto>(TypeAdapter);
            return usersDto;
        }

        /// <summary>
        /// Copy the permission with the given id
        /// </summary>
        /// <param name="id">The id</param>
        /// <returns>A new RalrolioPermission</returns>
        private RalrolioPermission ClonePermission(int id)
        {
            RalrolioPermission entity = RepositoryFactory.GetById<RalrolioPermission>(id);
            // The new permission comes from the role factory, and the loaded permission's values
            // are then copied onto it.
            RalrolioPermission clonePermission = RalrolioRoleFactory.CreatePermission();
            clonePermission = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(clonePermission, entity, true);
            return clonePermission;
        }
    }
}
