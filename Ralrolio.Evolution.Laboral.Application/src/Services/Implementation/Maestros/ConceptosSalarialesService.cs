/*
 * Turns salary concepts between entities and DTOs, clones stored concepts into new non-master
 * copies and lists master concepts, CRA concepts and IRPF perception subkeys. Every path reads
 * through the RepositoryFactory and maps with the TypeAdapter, both inherited from BaseService.
 * Saving a DTO goes through EntityFromDto, which loads or creates the entity, copies scalar values
 * and then resolves the CRA and key-L references. Cloning starts from a blank entity made by
 * ConceptoSalarialFactory, so the factory method chosen decides whether the copy is a plain
 * concept or a convenio concept. The master lists load the matching rows, drop duplicates in
 * memory with ConceptoSalarialComparer and return lightweight DTOs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public class ConceptosSalarialesService : BaseService<ConceptoSalarial, ConceptoSalarialDto>, IConceptosSalarialesService
    {
        /// <summary>
        /// All dependencies go straight to BaseService; this class keeps no state of its own.
        /// </summary>
        public ConceptosSalarialesService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker) : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker) {}

        #region IConceptosSalarialesService Members

        public override ConceptoSalarialDto Clone(int entityId)
        {
            // A fresh plain concept is the target, so the clone is a ConceptoSalarial even when
            // the source was a convenio concept.
            ConceptoSalarial existingConcepto = ConceptoSalarialFactory.CreateConceptoSalarial();
            return this.InternalClone(entityId, existingConcepto).ProjectedAs<ConceptoSalarialDto>(TypeAdapter);
        }

        public ConceptoSalarialConvenioDto CloneConceptoConvenio(int entityId)
        {
            ConceptoSalarialConvenio existingConcepto = ConceptoSalarialFactory.CreateConceptoSalarialConvenio();
            // Same flow as Clone, but the blank target is a convenio concept, so the projection to
            // ConceptoSalarialConvenioDto maps the derived type.
            return this.InternalClone(entityId, existingConcepto).ProjectedAs<ConceptoSalarialConvenioDto>(TypeAdapter);

        }

        /// <summary>
        /// Returns the unprojected clone, typed as ConceptoSalarialConvenio underneath, for callers
        /// that keep working with the entity.
        /// </summary>
        public ConceptoSalarial CloneConceptoConvenioEntity(int entityId)
        {
            ConceptoSalarialConvenio existingConcepto = ConceptoSalarialFactory.CreateConceptoSalarialConvenio();
            return this.InternalClone(entityId, existingConcepto);
        }

        /// <summary>
        /// Fills the blank clonedEntity from the stored concept with entityId and returns that same
        /// object, never the loaded source.
        /// </summary>
        private ConceptoSalarial InternalClone(int entityId, ConceptoSalarial clonedEntity)
        {
            ConceptoSalarial entity = RepositoryFactory.GetById<ConceptoSalarial>(entityId);

            // The true flag is passed to the replicator here, while EntityFromDto passes false.
            clonedEntity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(clonedEntity, entity, true);
            // ConceptoCRA is assigned after the bulk copy so the clone points at the same CRA
            // entity as the source.
            clonedEntity.ConceptoCRA = entity.ConceptoCRA;

            // Cargamos las subclaves de IRPF del concepto salarial maestro con el que esta relacionado,
            // asi siempre heredaremos las subclaves que tenga cargadas, 
            // aunque tengamos extendida la relacion con el concepto salarial maestro original.
            ConceptoSalarial conceptoExistente = GetConceptoSalarialByCodigo(clonedEntity.Codigo);
            // The subkeys come from the first concept in the repository with the same Codigo, not
            // necessarily from the source row; a clone of a clone with Codigo 120 takes those of
            // whichever code-120 concept comes first.
            clonedEntity.OtrasRetribucionesClaveL = conceptoExistente.OtrasRetribucionesClaveL;

            // En los conceptos clonados no debe estar marcado el campo esMaestro
            clonedEntity.EsMaestro = false;
           
            return clonedEntity;
        }

        private ConceptoSalarial GetConceptoSalarialByCodigo(int codigo)
        {
            // Matches on Codigo only and keeps the first hit, so several concepts sharing a code
            // resolve to one.
            return this.RepositoryFactory.GetAll<ConceptoSalarial>().Where(c => c.Codigo == codigo).FirstOrDefault();
        }

        public IList<SubClavePercepcionIrpfDto> GetSubclavesRetencionDeL()
        {
            // The parent perception key is found by its code "L"; only its Id is used below.
            ClavePercepcionIrpf claveL = RepositoryFactory.GetAll<ClavePercepcionIrpf>().Where(c => c.Codigo.Equals("L")).FirstOrDefault();

            // The null check on ClavePercepcionIrpf excludes orphan subkeys before the Id
            // comparison.
            return RepositoryFactory.GetAll<SubClavePercepcionIrpf>()
                                        .Where(sr => sr.ClavePercepcionIrpf != null && sr.ClavePercepcionIrpf.Id == claveL.Id)
                                        .ProjectedAsCollection<SubClavePercepcionIrpf, SubClavePercepcionIrpfDto>(TypeAdapter);
        }

        public override ConceptoSalarial EntityFromDto(ConceptoSalarialDto dto)
        {
            ConceptoSalarial result = null;
            // New DTOs get a factory-built entity; existing ones load the tracked entity by Id so
            // the copied values overwrite it.
            if (dto.IsNew)
            {
                result = ConceptoSalarialFactory.CreateConceptoSalarial();
            }
            else
            {
                result = RepositoryFactory.GetById<ConceptoSalarial>(dto.Id);
            }

            result = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(result, dto, false);

            // References are resolved after the scalar copy so that entity instances loaded from
            // the repository replace whatever the copy left.
            FillConceptoSalarial(result, dto);

            return result;
        }

        private void FillConceptoSalarial(ConceptoSalarial conceptoSalarial, ConceptoSalarialDto conceptoSalarialDto)
        {
            // A missing CRA or one with Id 0 clears the reference instead of loading an entity
            // with Id 0.
            conceptoSalarial.ConceptoCRA = conceptoSalarialDto.ConceptoCRA != null && conceptoSalarialDto.ConceptoCRA.Id != 0 ? RepositoryFactory.GetById<ConceptoCRA>(conceptoSalarialDto.ConceptoCRA.Id) : null;
            conceptoSalarial.OtrasRetribucionesClaveL = this.CopyReference<ConceptoSalarial, ConceptoSalarialDto, SubClavePercepcionIrpf>(conceptoSalarial, conceptoSalarialDto, "OtrasRetribucionesClaveL");
        }

        public override ConceptoSalarialDto NewDto()
        {
            ConceptoSalarial entity = ConceptoSalarialFactory.CreateConceptoSalarial();
            // Projects a factory-built entity so a new DTO starts with the factory's defaults.
            return entity.ProjectedAs<ConceptoSalarialDto>(TypeAdapter);
        }

        protected override bool Validate(ConceptoSalarial entity)
        {
            // Only the IsValid flag reaches the base class; the individual validation messages are
            // dropped.
            return entity.Validate().IsValid;
        }

        #endregion

        #region IConceptosSalariales Members

        public IList<ConceptoSalarialDto> GetConceptosSalarialesMaestro()
        {
            // ToList runs the specification query first, so Distinct with the custom comparer is
            // applied in memory to the loaded entities.
            return RepositoryFactory.GetAllMatching<ConceptoSalarial>(ConceptoSalarialSpecification.ConceptosSalarialesMaestro()).ToList().Distinct(new ConceptoSalarialComparer()).ToList().ProjectedAsCollection<ConceptoSalarial,ConceptoSalarialDto>(TypeAdapter);
        }

        public IList<ConceptoCRADto> GetConceptosCRA()
        {
            return RepositoryFactory.GetAll<ConceptoCRA>().ProjectedAsCollection<ConceptoCRA, ConceptoCRADto>(TypeAdapter);
        }
        #endregion

        /// <summary>
        /// Permission key handed to the base class through this override; reads use the separate
        /// key below.
        /// </summary>
        protected override string CrudPermission
        {
            get
            {
                return "CrudConceptosSalariales";
            }
        }

        protected override string ReadPermission
        {
            get
            {
                return "AccesoConceptosSalariales";
            }
        }

        public IList<ConceptoSalarialDto> GetConceptosSalarialesMaestrosListDto()
        {
            // Only Id, Codigo and DescripcionReducida are kept; the DTOs built below leave every
            // other field at its default.
            var listConceptosMinimos = RepositoryFactory.GetAllMatching<ConceptoSalarial>(ConceptoSalarialSpecification.ConceptosSalarialesMaestro()).ToList().Distinct(new ConceptoSalarialComparer()).ToList().Select(x => new { x.Id, x.Codigo, x.DescripcionReducida }).ToList();

            IList<ConceptoSalarialDto> listConceptos = new List<ConceptoSalarialDto>();
            foreach(var concepto in listConceptosMinimos)
            {
                listConceptos.Add(new ConceptoSalarialDto { Id = concepto.Id, Codigo = concepto.Codigo, DescripcionReducida = concepto.DescripcionReducida });
            }

            return listConceptos;
        }

        public IList<ConceptoSalarialDto> GetConceptosSalarialesMaestrosNoFijos()
        {
            // The Fijo filter runs after de-duplication, so the comparer picks each survivor from
            // fijo and non-fijo rows alike.
            IList<ConceptoSalarialDto> result = RepositoryFactory.GetAllMatching<ConceptoSalarial>(ConceptoSalarialSpecification.ConceptosSalarialesMaestro()).ToList().Distinct(new ConceptoSalarialComparer()).Where(x => x.Fijo == false).Select(x => new ConceptoSalarialDto { Id = x.Id, Codigo = x.Codigo, DescripcionReducida = x.DescripcionReducida }).ToList();

            return result;
        }

        public IList<ConceptoSalarialDto> GetConceptosSalarialesMaestroListDtoForBonus()
        {
            // Be carreful with .ProjectedAsCollection as it's using BaseObject and not BaseDto
            IList<ConceptoSalarialDto> result = RepositoryFactory.GetAllMatching<ConceptoSalarial>(ConceptoSalarialSpecification.ConceptosSalarialesMaestroForBonus()).ToList().Distinct(new ConceptoSalarialComparer()).Select(x=>new ConceptoSalarialDto{Id = x.Id, Codigo = x.Codigo, Descripcion = x.Descripcion, DescripcionReducida = x.DescripcionReducida}).ToList();
            // Unlike the other lists, these DTOs also carry Descripcion.
            return result;
        }

        /// <summary>
        /// The master concepts marked PlanPensiones, with Id, Codigo and DescripcionReducida.
        /// </summary>
        public IList<ConceptoSalarialDto> GetConceptosSalarialesMaestrosPlanPensionListDto()
        {
            // The PlanPensiones filter comes before ToList, so it is part of the query and
            // de-duplication only sees plan-pension concepts.
            return RepositoryFactory.GetAllMatching<ConceptoSalarial>(ConceptoSalarialSpecification.ConceptosSalarialesMaestro()).Where(x => x.PlanPensiones).ToList()
                .Distinct(new ConceptoSalarialComparer()).Select(x => new ConceptoSalarialDto { Id = x.Id, Codigo = x.Codigo, DescripcionReducida = x.DescripcionReducida }).ToList();
        }

        public IList<SubClavePercepcionIrpfDto> GetSubclavesNoResidentes()
        {
            // Only the TrabajadorNoResidente flag selects subkeys here; their parent key is not
            // checked.
            return RepositoryFactory.GetAll<SubClavePercepcionIrpf>().Where(sr => sr.TrabajadorNoResidente)
                                        .ProjectedAsCollection<SubClavePercepcionIrpf, SubClavePercepcionIrpfDto>(TypeAdapter);
        }
    }
}
