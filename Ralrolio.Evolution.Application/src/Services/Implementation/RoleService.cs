using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities.Security;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Domain.Entities.Authentication;
using Ralrolio.Evolution.Domain.Entities.Authorization;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Domain.Factories.Authorization;

namespace Ralrolio.Evolution.Application.Services.Implementation
{
    public class RoleService
        : BaseService<RalrolioRole, RalrolioRoleDto>, IRoleService
    {
        public RoleService(IRepositoryFactory repositoryFactory, 
                                ITypeAdapter typeAdapter, 
                                IAuthorizationManager authManager, IEntityDuplicateChecker entityDuplicaterChecker)
            : base(repositoryFactory,typeAdapter,authManager, entityDuplicaterChecker)
        {
               
        }



        public override RalrolioRoleDto GetById(int entityId)
        {
              // RelatedProperties are loaded together with the role so the projection can fill in
              // related data.
              var role=  RepositoryFactory.GetById<RalrolioRole>(entityId, RelatedProperties.ToArray());
              return ProjectionsExtensionMethods.ProjectedAs<RalrolioRoleDto>(role, base.TypeAdapter);
        }




        public override RalrolioRole EntityFromDto(RalrolioRoleDto dto)
        {

            RalrolioRole role;
            if (dto.IsNew)
            {
                role = RalrolioRoleFactory.CreateRole();
            }
            else
            {
                //si es una edicion se carga la entidad desde de la base de datos
                role =  RepositoryFactory.GetById<RalrolioRole>(dto.Id);
            }

            // The copy runs after the load so that an edit overwrites the stored values while a
            // new role starts from the factory defaults. The false flag differs from the true used
            // when cloning.
            role =  DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(role, dto, false);

            // Permissions from the dto are matched against the role's existing ones. Missing
            // permissions are created through CreatePermission and attached with AddPermission, so
            // they belong to this role.
            EntitiesFromDtos(role.Permissions, dto.Permissions, RalrolioRoleFactory.CreatePermission, role.AddPermission);     

            return role;
        }


        /// <summary>
        /// Metodo factory para unca instancia nuevas de RalrolioRoleDto
        /// </summary>
        /// <returns>instancia de RalrolioRoleDto</returns>
        public override RalrolioRoleDto NewDto()
        {
            // New roles come with the factory's default permissions, unlike EntityFromDto, which
            // starts from an empty role.
            var role = RalrolioRoleFactory.CreateRoleWithPermissions();
            return role.ProjectedAs<RalrolioRoleDto>();
        }


        /// <summary>
        /// validación especifica para el caso del role; el rol siempre se considera válido
        /// </summary>
        /// <param name="entity">instancia del rol que se valida</param>
        /// <returns>siempre true</returns>
        protected override bool Validate(RalrolioRole entity)
        {
            return true;
        }

        /// <summary>
        /// Clona una entidad
        /// </summary>
        /// <param name="id">identificador de la entidad que se va a clonar</param>
        /// <returns></returns>
        public override RalrolioRoleDto Clone(int id)
        {

            //se carga la entidad que se va a clonar
            RalrolioRole entidadACopiar = GetEntityById(id);

            // The clone starts from a fresh factory role, so it is a new entity rather than the
            // loaded one. Only its properties and permissions are copied over.
            RalrolioRole role = RalrolioRoleFactory.CreateRole();

            //se copian las propiedades
            role = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(role, entidadACopiar, true);

            // Each permission is recreated and attached to the new role, so the clone never shares
            // permission instances with the source role.
            CloneList(entidadACopiar.Permissions, RalrolioRoleFactory.CreatePermission, role.AddPermission);       


            // The clone is returned as a dto only. Nothing is saved here.
            return role.ProjectedAs<RalrolioRoleDto>();
        }



        /// <summary>
        /// Método del servicio especifico para el caso del rol, que obtiene todos los roles
        /// </summary>
        /// <returns></returns>
        public override IList<RalrolioRoleDto> GetAll()
        {

            IList<RalrolioRole> list= RepositoryFactory.GetAll<RalrolioRole>().ToList();

            IList<RalrolioRoleDto> listdevuelta = list.ProjectedAsCollection<RalrolioRole, RalrolioRoleDto>(base.TypeAdapter);
            return listdevuelta;
            
        }

        /// <summary>
        /// Deletion is refused while any user still holds this role, and only user assignments are
        /// checked, not permissions. The check runs before base.Delete, so a refused delete never
        /// reaches BeforeDelete and the role's permissions stay intact.
        /// </summary>
        public override void Delete(int idABorrar)
        {
            //no mirar si esta asignado el rol en los permisos mirar si algun usuario lo esta utilizando
            var permisosQueUsanRol = RepositoryFactory.GetAll<RalrolioUser>().Where(x => x.Role != null && x.Role.Id==idABorrar);
            // Any() stops at the first matching user. Users with a null Role are skipped by the
            // filter above, so they never block a delete.
            if (permisosQueUsanRol.Any()) throw new ReferenceConstraintException(ResourceProviderFactory.TranslateLabel("RolActualmenteAsignado"));

            base.Delete(idABorrar);
        }


        /// <summary>
        /// //antes del borrado se eliminan los permisos asociados 
        /// </summary>
        /// <param name="entityId">identificador de la instacia del rol que se va a borrar</param>
        public override void BeforeDelete(int entityId)
        {
            // If the role is not found or has no permission list, nothing is deleted here and the
            // base delete goes ahead.
            var entidadABorrar = RepositoryFactory.GetById<RalrolioRole>(entityId);

            if(null!= entidadABorrar && null!= entidadABorrar.Permissions)
            {

                //clonamos la lista para evitar excepciones de modificación mientras se itera
                var permisosaBorrar = entidadABorrar.Permissions.Select(x => x.Id).ToList();

                // The loop walks a snapshot of the permission ids. Deleting from the live
                // Permissions collection while iterating it could change the collection under the
                // loop.
                foreach (int permiso in permisosaBorrar)
                {
                    RepositoryFactory.Delete<RalrolioPermission>(permiso);
                }
            }

        }

 




        private void FillAmbit(RalrolioPermission ralrolioPermission, RalrolioPermissionDto ralrolioPermissionDto)
        {
            if (ralrolioPermissionDto.Ambit == null)
            {
                //no tiene ambito
            }
            else
            { 
                // An ambit is stored as the Empresa loaded by its id. Only the id from the dto is
                // used.
                ralrolioPermission.WithAmbit(RepositoryFactory.GetById<Empresa>(ralrolioPermissionDto.Ambit.Id));
            }

        }


        private RalrolioPermission ClonePermission(int id)
        {

            //se carga la entidad que se va a clonar
            RalrolioPermission ralrolioPermissionACopiar = RepositoryFactory.GetById<RalrolioPermission>(id);

            RalrolioPermission ralrolioPermissionNuevo = RalrolioRoleFactory.CreatePermission();

            //se copian las propiedades
            ralrolioPermissionNuevo = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(ralrolioPermissionNuevo, ralrolioPermissionACopiar, true);

            return ralrolioPermissionNuevo;
        }
    }
}
