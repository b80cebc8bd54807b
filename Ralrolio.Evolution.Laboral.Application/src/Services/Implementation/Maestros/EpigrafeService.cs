using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Core.Application.Dto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    /// <summary>Implementación de los métodos correspondientes a la Entidad Epigrafe</summary>
    public class EpigrafeService : BaseService<Epigrafe, EpigrafeDto>, IEpigrafeService
    {
        /// <summary>Constructor de la clase</summary>
        /// <param name="repositoryFactory">Factoría de repositorios de la entidades</param>
        /// <param name="typeAdapter">Adaptador de entidades a Dtos</param>
        /// <param name="authorizationManager">AuthorizationManager</param>
        /// <param name="duplicateChecker">Servicio de comprobación de duplicados</param>
        public EpigrafeService(IRepositoryFactory repositoryFactory,
                                        ITypeAdapter typeAdapter,
                                        IAuthorizationManager authorizationManager,
                                        IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>Devuelve una clonación de la entidad Epigrafe con Id = entityId. </summary>
        /// <param name="entityId">Identificador de la entidad a clonar.</param>
        /// <returns>Dto clonado.</returns>
        public override EpigrafeDto Clone(int entityId)
        {
            //Obtenemos la entidad original
            Epigrafe originalEntity = this.RepositoryFactory.GetById<Epigrafe>(entityId);

            //Se crea una nueva entidad epigrafe
            Epigrafe nuevaEntidad = EpigrafeFactory.CreateEpigrafe();

            //Se copian sus propiedades.
            nuevaEntidad = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Epigrafe, Epigrafe>(nuevaEntidad, originalEntity, true);

            //Devolvemos la entidad transformada en dto
            return nuevaEntidad.ProjectedAs<EpigrafeDto>(base.TypeAdapter);
        }

        /// <summary>Carga una entidad a partir del dto </summary>
        /// <param name="dto">Dto con los datos de la entidad</param>
        /// <returns>La entidad cargada</returns>
        public override Epigrafe EntityFromDto(EpigrafeDto dto)
        {
            // A new record starts from the factory defaults, while an existing one is loaded by Id
            // so that its stored values are the base the dto overwrites.
            Epigrafe entity;
            if (dto.IsNew)
            {
                entity = EpigrafeFactory.CreateEpigrafe();
            }
            else
            {
                // If no record has this Id, the copy below receives whatever GetById returns for a
                // miss.
                entity = this.RepositoryFactory.GetById<Epigrafe>(dto.Id);
            }

            //Se copian los datos del dto en la entiddad
            entity = Ralrolio.Core.Application.DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Epigrafe, EpigrafeDto>(entity, dto, false);

            // The returned entity is not validated here; Validate runs separately through the base
            // service.
            return entity;
        }

        /// <summary>Carga un dtos con los datos por defecto de la Entidad Epigrafe</summary>
        /// <returns>Dto con los datos por defecto</returns>
        public override EpigrafeDto NewDto()
        {
            // Default values come only from EpigrafeFactory, so the dto for a new heading matches
            // what EntityFromDto builds for a new record.
            return EpigrafeFactory.CreateEpigrafe().ProjectedAs<EpigrafeDto>(base.TypeAdapter);
        }

        /// <summary>Comprueba si la entidad es válida</summary>
        /// <param name="entity">La entidad a comprobar</param>
        /// <returns>Se devuelve el resultado de la comprobación</returns>
        protected override bool Validate(Epigrafe entity)
        {
            // Only the overall IsValid flag is passed back; the individual rule failures are
            // dropped here.
            return entity.Validate().IsValid;
        }

        /// <summary>Devulve la clave por la que se filtran las consultas en el repositorio</summary>
        protected override string CrudPermission
        {
            get
            {
                // Edit permission key; it must match the name registered with the authorization
                // manager, or editing headings is refused.
                return "CrudEpigrafesLicenciaFiscal";
            }
        }

        /// <summary>Devulve la clave por la que se filtran las consultas en el repositorio</summary>
        protected override string ReadPermission
        {
            get
            {
                // Read permission key for headings, kept separate from the edit key so a user may
                // list without editing.
                return "AccesoEpigrafesLicenciaFiscal";
            }
        }
    }
}
