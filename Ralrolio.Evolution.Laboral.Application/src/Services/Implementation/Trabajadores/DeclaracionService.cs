/*
 * Loads, clones and prepares the deletion of tax declaration entities, on top of the generic
 * BaseService for Declaracion and DeclaracionDto. Reads and clones both end in ProjectedAs, which
 * picks the DTO class matching the entity's runtime subtype, so callers receive a regional form
 * DTO rather than the plain base DTO. Clone walks a similar type ladder in CloneDeclaracionEntity:
 * it builds a new entity of the same subtype through DeclaracionFactory, copies the source's
 * properties into it, and gives it its own copy of the attached status. BeforeDelete removes the
 * status and, for Modelo190 and Modelo296 forms, their record rows.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Factories.Declaraciones;
using DevExpress.XtraReports.UI;
using FileHelpers;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService : BaseService<Ralrolio.Evolution.Domain.Entities.Declaraciones.Declaracion, DeclaracionDto>, IDeclaracionService
    {
        #region Constructors

        /// <summary>
        /// The first four dependencies go to BaseService; the last two are kept in the public
        /// properties below.
        /// </summary>
        public DeclaracionService(
            IRepositoryFactory repositoryFactory,
            ITypeAdapter typeAdapter,
            IAuthorizationManager authorizationManager,
            IEntityDuplicateChecker duplicateChecker,
            IAcumuladoIRPFService acumuladoIRPFService,
            IEmpresaLaboralService empresaLaboralService
         )
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            this.AcumuladoIRPFService = acumuladoIRPFService;
            this.EmpresaLaboralService = empresaLaboralService;
        }

        #endregion


        #region Public properties

        /// <summary>
        /// These have public setters, so a caller can replace either service after construction.
        /// </summary>
        public IAcumuladoIRPFService AcumuladoIRPFService { get; set; }
        public IEmpresaLaboralService EmpresaLaboralService { get; set; }
        /// <summary>
        /// Nothing is cached here: every read of this property calls the container again. Whether
        /// that returns the same instance each time depends on how the interface is registered.
        /// </summary>
        public IAsesorDeskService AsesorDeskService
        {
            get
            {
                return ContainerBootstrapper.Resolve<IAsesorDeskService>();
            }
        }
        #endregion


        #region Base methods

        /// <summary>
        /// Overrides the base lookup so that the DTO returned has the entity's subtype. If
        /// GetEntityById yields null, ProjectedAs returns null.
        /// </summary>
        public override DeclaracionDto GetById(int entityId)
        {
            var entity = this.GetEntityById(entityId);
            return ProjectedAs(entity);
        }

        /// <summary>
        /// The checks run top to bottom and the first match wins. Because "is" also matches derived
        /// types, a new type deriving from a listed one must be tested before its base or it will
        /// project as the base DTO. The cast to BaseObject reaches the ProjectedAs extension with
        /// the service's type adapter.
        /// </summary>
        private DeclaracionDto ProjectedAs(Ralrolio.Evolution.Domain.Entities.Declaraciones.Declaracion entity)
        {
            if (entity == null) return null;

            if (entity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111Guipuzcoa)
                return ((BaseObject)entity).ProjectedAs<Modelo111GuipuzcoaDto>(base.TypeAdapter);
            else if (entity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111Navarra)
                return ((BaseObject)entity).ProjectedAs<Modelo111NavarraDto>(base.TypeAdapter);
            else if (entity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111Vizcaya)
                return ((BaseObject)entity).ProjectedAs<Modelo111VizcayaDto>(base.TypeAdapter);
            else if (entity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111Alava)
                return ((BaseObject)entity).ProjectedAs<Modelo111AlavaDto>(base.TypeAdapter);
            else if (entity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111AEAT)
                return ((BaseObject)entity).ProjectedAs<Modelo111AEATDto>(base.TypeAdapter);

            else if (entity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo216Navarra)
                return ((BaseObject)entity).ProjectedAs<Modelo216NavarraDto>(base.TypeAdapter);
            else if (entity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo216AEAT)
                return ((BaseObject)entity).ProjectedAs<Modelo216AEATDto>(base.TypeAdapter);

            else if (entity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo190Navarra)
                return ((BaseObject)entity).ProjectedAs<Modelo190NavarraDto>(base.TypeAdapter);
            else if (entity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo190Guipuzcoa)
                return ((BaseObject)entity).ProjectedAs<Modelo190GuipuzcoaDto>(base.TypeAdapter);
            else if (entity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo190Vizcaya)
                return ((BaseObject)entity).ProjectedAs<Modelo190VizcayaDto>(base.TypeAdapter);
            else if (entity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo190Alava)
                return ((BaseObject)entity).ProjectedAs<Modelo190AlavaDto>(base.TypeAdapter);
            else if (entity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo190AEAT)
                return ((BaseObject)entity).ProjectedAs<Modelo190AEATDto>(base.TypeAdapter);

            else if (entity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo296Navarra)
                return ((BaseObject)entity).ProjectedAs<Modelo296NavarraDto>(base.TypeAdapter);
            else if (entity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo296AEAT)
                return ((BaseObject)entity).ProjectedAs<Modelo296AEATDto>(base.TypeAdapter);



            // Any entity that matches none of the listed types is projected to the plain
            // DeclaracionDto, so fields that exist only on its subtype are not in the result.
            return ((BaseObject)entity).ProjectedAs<DeclaracionDto>(base.TypeAdapter);
        }


        /// <summary>
        /// Loads the source through RepositoryFactory rather than GetEntityById. The clone is a new
        /// entity that is not saved here, only projected to a DTO. For example, a Modelo190 source
        /// matches no branch in CloneDeclaracionEntity, so the clone is null and this method
        /// returns null.
        /// </summary>
        public override DeclaracionDto Clone(int entityId)
        {
            var baseEntity = RepositoryFactory.GetById<Ralrolio.Evolution.Domain.Entities.Declaraciones.Declaracion>(entityId);
            var cloned = CloneDeclaracionEntity(baseEntity);
            return ProjectedAs(cloned);
        }

        private Ralrolio.Evolution.Domain.Entities.Declaraciones.Declaracion CloneDeclaracionEntity(Ralrolio.Evolution.Domain.Entities.Declaraciones.Declaracion baseEntity)
        {
            // Stays null unless one of the type branches below assigns or returns a clone.
            Ralrolio.Evolution.Domain.Entities.Declaraciones.Declaracion entity = null;
            // Regional subtypes are tested first so the clone keeps the runtime type of the source.
            if (baseEntity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111Guipuzcoa)
                return CloneModelo((Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111Guipuzcoa)baseEntity);
            if (baseEntity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111Navarra)
                return CloneModelo((Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111Navarra)baseEntity);
            if (baseEntity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111Vizcaya)
                return CloneModelo((Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111Vizcaya)baseEntity);
            if (baseEntity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111Alava)
                return CloneModelo((Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111Alava)baseEntity);
            if (baseEntity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111AEAT)
                return CloneModelo((Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111AEAT)baseEntity);
            if (baseEntity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo216Navarra)
                return CloneModelo((Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo216Navarra)baseEntity);
            if (baseEntity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo216AEAT)
                return CloneModelo((Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo216AEAT)baseEntity);
            // The Guipuzcoa, Vizcaya and Alava variants of Modelo216 are cloned here. ProjectedAs
            // has no branch for them, so their clones are returned as the plain DeclaracionDto.
            if (baseEntity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo216Guipuzcoa)
                return CloneModelo((Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo216Guipuzcoa)baseEntity);
            if (baseEntity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo216Vizcaya)
                return CloneModelo((Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo216Vizcaya)baseEntity);
            if (baseEntity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo216Alava)
                return CloneModelo((Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo216Alava)baseEntity);
            // Modelo216 derives from Modelo111, so it is tested first.
            if (baseEntity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo216)
            {
                entity = CloneModelo((Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo216)baseEntity);
                return entity;
            }
            if (baseEntity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111)
            {
                // Reached only for a source that is none of the subtypes above, so CloneModelo is
                // instantiated for the base form type Modelo111.
                entity = CloneModelo((Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111)baseEntity);
                return entity;
            }
            // Reached when no branch matched: a null source, or any type outside the Modelo111 and
            // Modelo216 families. In those cases the result is null.
            return entity;
        }


        /// <summary>
        /// The type parameter lets DeclaracionFactory build the exact subtype, seeded with the
        /// source's Periodo, before the source's property values are copied over it. The new()
        /// constraint limits this method to concrete form classes.
        /// </summary>
        private TEntity CloneModelo<TEntity>(TEntity baseEntity) where TEntity : Ralrolio.Evolution.Domain.Entities.Declaraciones.Declaracion, new()
        {
            var entity = DeclaracionFactory.CreateModelo<TEntity>(baseEntity.Periodo);

            // The replicator returns the target, which is assigned back to entity. Every later
            // step works on that returned object.
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<TEntity, TEntity>(entity, baseEntity, true);

            // When the source has a status, the clone's Estado is replaced with a separately built
            // EstadoDeclaracion, whatever the copy step left there. When the source status is
            // null, Estado stays as the copy step set it.
            if (baseEntity.Estado != null)
                entity.Estado = CloneEstadoDeclaracion(baseEntity.Estado);

            return entity;
        }

        /// <summary>
        /// Builds a fresh status through the factory and fills it from the source.
        /// </summary>
        private Ralrolio.Evolution.Domain.Entities.Declaraciones.EstadoDeclaracion CloneEstadoDeclaracion(Ralrolio.Evolution.Domain.Entities.Declaraciones.EstadoDeclaracion baseEntity)
        {
            var entity = DeclaracionFactory.CreateEstadoDeclaracion();

            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Ralrolio.Evolution.Domain.Entities.Declaraciones.EstadoDeclaracion, Ralrolio.Evolution.Domain.Entities.Declaraciones.EstadoDeclaracion>(entity, baseEntity, true);
            // Periodo is assigned explicitly after the copy, so the new status carries the
            // source's period whatever the replicator did with that property.
            entity.Periodo = baseEntity.Periodo;

            return entity;
        }

        /// <summary>
        /// Removes rows that depend on the declaration: first the status, by its id, then the
        /// record rows when the declaration is a Modelo190 or Modelo296. The entity is dereferenced
        /// with no null check, so entityId must identify an existing declaration.
        /// </summary>
        public override void BeforeDelete(int entityId)
        {
            var entity = this.GetEntityById(entityId);

            //Eliniminamos el estado asociado
            if (entity.Estado != null)
            {
                RepositoryFactory.Delete<Ralrolio.Evolution.Domain.Entities.Declaraciones.EstadoDeclaracion>(entity.Estado.Id);
            }

            //Eliminamos los registros
            if (entity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo190 || entity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo296)
            {
                // The Modelo190 test decides the cast. Otherwise the entity must be a Modelo296,
                // because the enclosing condition already excluded every other type.
                var registros = entity is Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo190 ? (entity as Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo190).Registros : (entity as Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo296).Registros;
                // The whole Registros collection of the declaration is passed to the repository in
                // a single range delete.
                RepositoryFactory.DeleteRange<Ralrolio.Evolution.Domain.Entities.Declaraciones.RegistroModelo>(registros);
            }
        }

        #endregion

    }
}
