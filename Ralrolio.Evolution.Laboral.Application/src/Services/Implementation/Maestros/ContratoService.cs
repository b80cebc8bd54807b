/*
 * Application service for master contracts (Contrato): it maps entities to and from ContratoDto
 * through the type adapter, guards and cascades deletions, and supplies the catalogue lists used
 * by contract forms. Saving goes through EntityFromDto. That method loads or creates the entity
 * and copies scalar values. It then deletes clauses the DTO no longer lists, rebuilds the clause
 * collection through FillClausulasContrato, and resolves the four catalogue references by id.
 * Deletion relies on BeforeDelete, which refuses when any ContratoCentro uses the contract as its
 * master. BorrarContratosAsociados removes those links together with their own clauses.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ralrolio.Core.Application;
    using Ralrolio.Core.Application.Authorization.Interfaces;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Domain.Exceptions;
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
    
    public class ContratoService : BaseService<Contrato, ContratoDto>, IContratoService, ITransientDependency
    {      
        public ContratoService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        #region Overrides of BaseService

        /// <summary>
        /// Permission key checked for create, update and delete operations.
        /// </summary>
        protected override string CrudPermission
        {
            get { return "CrudContratos"; }
        }

        /// <summary>
        /// Permission key checked for read access.
        /// </summary>
        protected override string ReadPermission
        {
            get { return "AccesoContratos"; }
        }        
        
        /// <summary>
        /// Refuses the delete with a translated ReferenceConstraintException when any
        /// ContratoCentro references this contract as its master. Otherwise it clears the
        /// contract's assigned clauses.
        /// </summary>
        public override void BeforeDelete(int entityId)
        {
            var entity = RepositoryFactory.GetById<Contrato>(entityId);
            var asociados = RepositoryFactory.GetAll<ContratoCentro>()
                                             .Any(x => x.ContratoMaestro != null && x.ContratoMaestro.Id == entity.Id);

            if (asociados)
            {
                throw new ReferenceConstraintException(Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("ReferenceConstraintException"));
            }

            // Reached only after the reference check passes, so a blocked delete leaves the
            // clauses untouched.
            DeleteClausulasContrato(entityId);
        }

        public override ContratoDto NewDto()
        {
            return ContratoFactory.CreateContrato().ProjectedAs<ContratoDto>(TypeAdapter);
        }

        /// <summary>
        /// An unknown id does not yield null. It yields a fresh factory contract, so callers always
        /// receive a default DTO to work with.
        /// </summary>
        public override ContratoDto GetById(int entityId)
        {
            var entity = RepositoryFactory.GetById<Contrato>(entityId);

            if (entity == null)
            {
                entity = ContratoFactory.CreateContrato();
            }

            return entity.ProjectedAs<ContratoDto>(TypeAdapter);
        }

        public override IList<ContratoDto> GetAll()
        {
            // Sorted by Codigo, unlike GetAllList, which keeps the repository order.
            var entities = RepositoryFactory.GetAll<Contrato>().OrderBy(x => x.Codigo).ToList();
            return entities.ProjectedAsCollection<Contrato, ContratoDto>(TypeAdapter);
        }
        
        public override Contrato EntityFromDto(ContratoDto dto)
        {
            Contrato entity;
            // Existing contracts are loaded rather than created so that their current clauses can
            // be compared against the DTO below.
            if (dto.IsNew)
            {
                entity = ContratoFactory.CreateContrato();
            }
            else
            {
                entity = RepositoryFactory.GetById<Contrato>(dto.Id);
            }
            entity = entity.CopyPropertyValuesFromDto(dto, false);

            // Entidad interna collection
                        
            IList<int> idsAEliminar = entity.Clausulas.Select(x => x.Id).ToList();
            // Ids are captured into a list first, so deletions do not alter the collection being
            // enumerated. Example: entity clauses {4, 7, 9} and DTO clauses {4, 9, 0} delete only
            // clause 7. The 0 entry has no match to remove.
            foreach (var itemId in idsAEliminar)
            {
                if (!dto.Clausulas.Select(x => x.Id).Contains(itemId))
                    RepositoryFactory.Delete<ClausulaAsignadaContrato>(itemId);
            }
            
            // Rebuilds the clause collection from the DTO, creating items with the factory,
            // attaching them with AddClausula and filling each one with FillClausulasContrato.
            EntitiesFromDtos<ClausulaAsignadaContrato, Application.Dto.Trabajadores.ClausulaAsignadaContratoDto, Contrato>(entity.Clausulas, dto.Clausulas, ContratoFactory.CreateClausulaContratoMaestro, entity.AddClausula, FillClausulasContrato, true);
            
            // fin Entidad interna collection

            // Entidades relacionadas

            FillCaracterContrato(entity, dto);

            // Each Fill call returns early when its id is null or 0, so a missing id keeps the
            // current reference instead of clearing it.
            FillJornadaContrato(entity, dto);

            FillModalidadContrato(entity, dto);

            FillTipoContrato(entity, dto);

            // fin Entidades relacionadas

            return entity;
        }

        /// <summary>
        /// Builds an unsaved copy by copying the source entity's values into a new factory contract
        /// and reassigning the same tipo, modalidad, caracter and jornada. Clauses are not
        /// reassigned by this method.
        /// </summary>
        public override ContratoDto Clone(int entityId)
        {
            var entity = RepositoryFactory.GetById<Contrato>(entityId);
            var clone = ContratoFactory.CreateContrato();
            clone = clone.CopyPropertyValuesFromDto(entity, true);
            clone.AssignTipoContrato(entity.Tipo).AssignModalidadContrato(entity.Modalidad).AssignCaracterContrato(entity.Caracter).AssignJornadaContrato(entity.Jornada);
            return clone.ProjectedAs<ContratoDto>(TypeAdapter);
        }

        /// <summary>
        /// Converts the entity's own validation result into a ValidationException carrying every
        /// error as one string. The method therefore returns true or throws, and never returns
        /// false.
        /// </summary>
        protected override bool Validate(Contrato entity)
        {
            var result = entity.Validate();
            if (!result.IsValid)
                throw new ValidationException(result.GetErrorsAsString());

            return true;
        }
        #endregion

        /// <summary>
        /// Deletes every assigned clause by id, then replaces the collection with an empty
        /// ObservableCollection. After that the loaded entity no longer holds references to the
        /// removed rows.
        /// </summary>
        public void DeleteClausulasContrato(int idContrato)
        {
            var entity = RepositoryFactory.GetById<Contrato>(idContrato);
            if (entity.Clausulas != null && entity.Clausulas.Count > 0)
            {
                IList<int> clausulasIdsCliente = entity.Clausulas.Select(x => x.Id).ToList();
                foreach (var idClausula in clausulasIdsCliente)
                {
                    RepositoryFactory.Delete<ClausulaAsignadaContrato>(idClausula);
                }

                
            }

            entity.Clausulas = new System.Collections.ObjectModel.ObservableCollection<ClausulaAsignadaContrato>();
        }

        /// <summary>
        /// Finds each ContratoCentro whose master is this contract and deletes its clauses before
        /// deleting the link itself. Removing the link first would leave its clauses pointing at a
        /// deleted record.
        /// </summary>
        public void BorrarContratosAsociados(int idContrato)
        {
            var asociados = RepositoryFactory.GetAll<ContratoCentro>()
                 .Where(x => x.ContratoMaestro != null && x.ContratoMaestro.Id == idContrato)
                .ToList();

            var ids = asociados.Select(x => x.Id).ToList();

            foreach (var idContratoCentro in ids)
            {
                this.EliminarClausulasContratoCentro(idContratoCentro);
                RepositoryFactory.Delete<ContratoCentro>(idContratoCentro);
            }
        }

        /// <summary>
        /// Does nothing when the center contract is missing or has no associated clauses. Otherwise
        /// it deletes those clauses by id.
        /// </summary>
        private void EliminarClausulasContratoCentro(int idContratoCentro)
        {
            var contratoCentro = RepositoryFactory.GetById<ContratoCentro>(idContratoCentro);

            if (contratoCentro != null && contratoCentro.ClausulasAsociadas != null && contratoCentro.ClausulasAsociadas.Count > 0)
            {
                IList<int> idsAEliminar = contratoCentro.ClausulasAsociadas.Select(x => x.Id).ToList();
                foreach (var idclausula in idsAEliminar)
                {
                    RepositoryFactory.Delete<Domain.Entities.Empresas.ClausulaContratoCentro>(idclausula);
                }
            }            
        }

      
        /// <summary>
        /// Returns every contract as lightweight list DTOs, unordered.
        /// </summary>
        public IList<ContratoListDto> GetAllList()
        {
            var entities = RepositoryFactory.GetAll<Contrato>().ToList();
            return entities.ProjectedAsCollection<Contrato, ContratoListDto>(TypeAdapter);
        }

        /// <summary>
        /// Each catalogue getter returns the whole table projected to DTOs, with no filtering or
        /// ordering.
        /// </summary>
        public IList<ClausulaContratoDto> GetClausulas()
        {
            var entities = RepositoryFactory.GetAll<ClausulaContrato>();
            return entities.ProjectedAsCollection<ClausulaContrato, ClausulaContratoDto>(TypeAdapter);
        }

        public IList<JornadaContratoDto> GetJornadas()
        {
            var entities = RepositoryFactory.GetAll<JornadaContrato>();
            return entities.ProjectedAsCollection<JornadaContrato, JornadaContratoDto>(TypeAdapter);
        }

        public IList<ModalidadContratoDto> GetModalidades()
        {
            var entities = RepositoryFactory.GetAll<ModalidadContrato>();
            return entities.ProjectedAsCollection<ModalidadContrato, ModalidadContratoDto>(TypeAdapter);
        }

        public IList<TipoContratoDto> GetTipos()
        {
            var entities = RepositoryFactory.GetAll<TipoContrato>();
            return entities.ProjectedAsCollection<TipoContrato, TipoContratoDto>(TypeAdapter);
        }

        public IList<CaracterContratoDto> GetCaracteres()
        {
            var entities = RepositoryFactory.GetAll<CaracterContrato>();
            return entities.ProjectedAsCollection<CaracterContrato, CaracterContratoDto>(TypeAdapter);
        }


        #region DatosAntiguedad



        /// <summary>
        /// Maps a DatosAntiguedadDto instance into an entity.
        /// </summary>
        /// <param name="dto">The data transfer object to be mapped.</param>
        /// <returns>The mapped entity.</returns>
        public Domain.Entities.Empresas.Convenios.DatosAntiguedad EntityDatosAntiguedadFromDto(Application.Dto.Empresas.Convenios.DatosAntiguedadDto dto)
        {
            // A null DTO or an Id of 0 produces a new DatosAntiguedad from TrabajadorFactory. Any
            // other id loads the stored record for update.
            var entity = dto == null || dto.Id == 0
                             ? Domain.Factories.Trabajadores.TrabajadorFactory.CreateDatosAntiguedad()
                             : RepositoryFactory.GetById<Domain.Entities.Empresas.Convenios.DatosAntiguedad>(dto.Id);

            // With a null DTO, the new empty entity is returned as created.
            if (dto != null)
            {
                entity.AplicarDeFormaAutomatica = dto.AplicarDeFormaAutomatica;
                entity.PeriodoCambioAntiguedad = dto.PeriodoCambioAntiguedad;
                // Guarantees a collection exists before the lines are mapped into it.
                if (entity.Lineas == null)
                {
                    entity.Lineas = new List<Domain.Entities.Empresas.Convenios.LineaAntiguedadCategoria>();
                }

                // Entidad interna collection
                EntitiesFromDtos<Domain.Entities.Empresas.Convenios.LineaAntiguedadCategoria, Application.Dto.Empresas.Convenios.LineaAntiguedadCategoriaDto, Domain.Entities.Empresas.Convenios.DatosAntiguedad>(entity.Lineas, dto.Lineas, Domain.Factories.Empresas.CategoriaFactory.CreateLineaAntiguedadCategoria, entity.AddLineaAntiguedad, FillConceptosIncluidos);
                // fin Entidad interna collection
            }
            return entity;
        }

        /// <summary>
        /// Delegates to AntiguedadHelper, built on this service's repository factory.
        /// </summary>
        public Domain.Entities.Empresas.Convenios.DatosAntiguedad CloneAntiguedad(Domain.Entities.Empresas.Convenios.DatosAntiguedad original)
        {
            var helper = new Domain.Business.Helpers.AntiguedadHelper(RepositoryFactory);
            return helper.CloneAntiguedad(original);
        }

        /// <summary>
        /// Maps the salary concepts nested inside one seniority line, so DatosAntiguedad mapping
        /// descends two levels: lines, then the concepts within each line.
        /// </summary>
        private void FillConceptosIncluidos(Domain.Entities.Empresas.Convenios.LineaAntiguedadCategoria entity, Application.Dto.Empresas.Convenios.LineaAntiguedadCategoriaDto dto)
        {
            EntitiesFromDtos<Domain.Entities.Empresas.Convenios.ConceptoSalarialConvenio, Application.Dto.Empresas.Convenios.ConceptoSalarialConvenioDto, Domain.Entities.Empresas.Convenios.LineaAntiguedadCategoria>(entity.ConceptosIncluidos, dto.ConceptosIncluidos, Domain.Factories.Maestros.ConceptoSalarialFactory.CreateConceptoSalarialConvenio, entity.AddConceptoIncluido, false);
        }



        #endregion
        
        #region ClausulasContrato

        /// <summary>
        /// Copies the clause values and then resolves the referenced catalogue clause by id from
        /// the repository. When the DTO's ClausulaAsignada is null, the previous reference stays as
        /// it was.
        /// </summary>
        private void FillClausulasContrato(ClausulaAsignadaContrato entity, Application.Dto.Trabajadores.ClausulaAsignadaContratoDto dto)
        {
            entity = entity.CopyPropertyValuesFromDto(dto, false);

            if (dto.ClausulaAsignada != null)
                entity.ClausulaAsignada = RepositoryFactory.GetById<ClausulaContrato>(dto.ClausulaAsignada.Id);
        }
        #endregion
        
        #region Fill Entidades relacionadas

        /// <summary>
        /// Example: a ModalidadId of null or 0 returns at once, while 5 loads ModalidadContrato 5
        /// and assigns it through the entity's own method.
        /// </summary>
        private void FillModalidadContrato(Contrato entity, ContratoDto dto)
        {
            if (dto == null || dto.ModalidadId.GetValueOrDefault() == default(int))
                return;

            entity.AssignModalidadContrato(RepositoryFactory.GetById<ModalidadContrato>(dto.ModalidadId.GetValueOrDefault()));
        }

        /// <summary>
        /// Same rule as the other Fill methods: jornada is only replaced when a non-zero id
        /// arrives.
        /// </summary>
        private void FillJornadaContrato(Contrato entity, ContratoDto dto)
        {
            if (dto == null || dto.JornadaId.GetValueOrDefault() == default(int))
                return;

            entity.AssignJornadaContrato(RepositoryFactory.GetById<JornadaContrato>(dto.JornadaId.GetValueOrDefault()));
        }

        private void FillCaracterContrato(Contrato entity, ContratoDto dto)
        {
            if (dto == null || dto.CaracterId.GetValueOrDefault() == default(int))
                return;

            entity.AssignCaracterContrato(RepositoryFactory.GetById<CaracterContrato>(dto.CaracterId.GetValueOrDefault()));
        }

        private void FillTipoContrato(Contrato entity, ContratoDto dto)
        {
            if (dto == null || dto.TipoId.GetValueOrDefault() == default(int))
                return;

            entity.AssignTipoContrato(RepositoryFactory.GetById<TipoContrato>(dto.TipoId.GetValueOrDefault()));
        }

        #endregion  
    }
}
