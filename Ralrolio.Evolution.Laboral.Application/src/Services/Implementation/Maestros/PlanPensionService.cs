 /*
  * Reads and writes pension plans and their salary concepts, and assigns a company pension plan to
  * selected workers' records. EntityFromDto loads or creates the plan and copies its values.
  * MapConceptos then deletes stored concepts that the DTO dropped. It then updates or adds the
  * rest through FillConceptoSalarial, which in turn fills each concept's associated concepts
  * through FillConceptoAsociado. Clone builds an unsaved copy of a stored plan, one level of
  * associated concepts deep. AsignarPlanPension links a plan, with its period, to each selected
  * ficha that has parameter data and lacks that plan.
  */
 using System;
 using System.Collections.Generic;
 using System.Linq;
 using Ralrolio.Core.Application;
 using Ralrolio.Core.Application.Dto;
 using Ralrolio.Core.Application.Interfaces;
 using Ralrolio.Core.Domain;
 using Ralrolio.Core.Domain.Entities;
 using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
 using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
 using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
 using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
 using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Parametros;
 using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
 using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
 using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
 using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
 using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
 using Ralrolio.Core.Application;
 using Ralrolio.Core.Domain.Entities;
 using FileHelpers;
 using System.Linq.Expressions;
 using Ralrolio.Evolution.Laboral.Domain;
 using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public partial class PlanPensionService : BaseService<PlanPension, PlanPensionDto>, IPlanPensionService
    {
        public PlanPensionService(IPreferenciaService preferenciaService, IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            PreferenciaService = preferenciaService;
        }

        private IPreferenciaService PreferenciaService { get; set; }

        public override PlanPensionDto GetById(int entityId)
        {
            return base.GetById(entityId);
        }

        public override IList<PlanPensionDto> GetAll()
        {
            // Projects every stored PlanPension to a DTO with no further filtering.
            return RepositoryFactory.GetAll<PlanPension>().ProjectedAsCollection<PlanPension, PlanPensionDto>();
        }

        public override PlanPensionDto Clone(int entityId)
        {
            PlanPension entityCopy = new PlanPension();
            PlanPension entity = RepositoryFactory.GetById<PlanPension>(entityId);
            // The loaded entity is the source of the value copy here, so the copy starts with the
            // original's simple properties before its concepts are rebuilt.
            entityCopy = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entityCopy, entity, true);
            
            // Each concept is cloned into a new object from CentroFactory, attached to the copy
            // with AddConcepto, and then completed by CopyConceptosSalarialesAsociados.
            CloneList(entity.Conceptos, CentroFactory.CreateConceptoPlanPension, entityCopy.AddConcepto, true, CopyConceptosSalarialesAsociados);

            return entityCopy.ProjectedAs<PlanPensionDto>();
        }

        private void CopyConceptosSalarialesAsociados(ConceptoSalarialPlanPension source, ConceptoSalarialPlanPension copy)
        {
            // The ConceptoSalarial reference is shared with the source rather than duplicated, so
            // both plans point at the same salary concept.
            copy.ConceptoSalarial = source.ConceptoSalarial;
            foreach (var item in source.ConceptosAsociados)
            {
                // Each associated concept becomes a new object with copied values and the same
                // ConceptoSalarial reference, so the copy's list holds no source instances.
                var conceptoNuevo = CentroFactory.CreateConceptoPlanPension();
                conceptoNuevo = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(conceptoNuevo, item, true);
                conceptoNuevo.ConceptoSalarial = item.ConceptoSalarial;
                copy.AddConceptoAsociado(conceptoNuevo);
            }
        }
        
        public override PlanPension EntityFromDto(PlanPensionDto dto)
        {
            PlanPension entity;
            // A new DTO gets a fresh entity; otherwise the stored plan is loaded by Id so the
            // changes apply to it.
            entity = dto.IsNew
                ? new PlanPension()
                : RepositoryFactory.GetById<PlanPension>(dto.Id);
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto, false);

            MapConceptos(dto, entity);

            return entity;
        }

        private void MapConceptos(PlanPensionDto dto, PlanPension entity)
        {
            // Only positive ids count as existing concepts to keep, because unsaved concepts carry
            // no stored id. Example: DTO ids {3, 0} and stored ids {3, 5} give a keep set of {3}.
            var idsConceptosMantener = dto.Conceptos == null ? new HashSet<int>() : new HashSet<int>(dto.Conceptos.Select(x => x.Id).Where(id => id > 0).ToList()); ;
            // With the example above, only 5 is deleted. When dto.Conceptos is null, the condition
            // is false for every id, so nothing is deleted and the stored concepts stay unchanged.
            foreach (var id in entity.Conceptos.Select(x=>x.Id).Where(id => dto.Conceptos != null && !idsConceptosMantener.Contains(id)).ToList())
            {
                RepositoryFactory.Delete<ConceptoSalarialPlanPension>(id);
            }
            if (dto.Conceptos != null)
            {
                // Runs after the deletions, so only the kept and new concepts are matched, updated
                // or added through FillConceptoSalarial.
                EntitiesFromDtos(entity.Conceptos, dto.Conceptos, CreateConceptoSalarialPlanPension, entity.AddConcepto, FillConceptoSalarial);
            }
        }

        public override PlanPensionDto NewDto()
        {
            return new PlanPensionDto();
        }

        public static PlanPension CreatePlanPension()
        {
            return new PlanPension();
        }

        public static ConceptoSalarialPlanPension CreateConceptoSalarialPlanPension()
        {
            return new ConceptoSalarialPlanPension();
        }

        protected override string CrudPermission
        {
            get { return "CrudPlanPension"; }
        }

        protected override string ReadPermission
        {
            get { return "AccesoPlanPension"; }
        }

        public void FillConceptoSalarial(ConceptoSalarialPlanPension entity, ConceptoSalarialPlanPensionDto dto)
        {
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto, false);
            // References are resolved by property name after the value copy, so ConceptoSalarial
            // and Formula point at entities rather than DTO data.
            entity.ConceptoSalarial = CopyReference<ConceptoSalarialPlanPension, ConceptoSalarialPlanPensionDto, ConceptoSalarial>(entity, dto, "ConceptoSalarial");
            entity.Formula = CopyReference<ConceptoSalarialPlanPension, ConceptoSalarialPlanPensionDto, Formula>(entity, dto, "Formula");

            // The associated concepts go through the same create-or-update path as top-level
            // concepts, but they are filled by FillConceptoAsociado.
            EntitiesFromDtos(entity.ConceptosAsociados, dto.ConceptosAsociados, CreateConceptoSalarialPlanPension, entity.AddConceptoAsociado, FillConceptoAsociado);
                
        }

        /// <summary>
        /// Copies only the simple values and the ConceptoSalarial reference, with no Formula and no
        /// further nesting, so the concept tree stops at two levels.
        /// </summary>
        private void FillConceptoAsociado(ConceptoSalarialPlanPension entity, ConceptoSalarialPlanPensionDto dto)
        {
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto, false);
            entity.ConceptoSalarial = CopyReference<ConceptoSalarialPlanPension, ConceptoSalarialPlanPensionDto, ConceptoSalarial>(entity, dto, "ConceptoSalarial");
        }

        public IList<PlanPensionEmpresaDto> GetPlanesCentro(int centroId)
        {
            // The returned list is the centre's PlanesPensionEmpresa collection projected to DTOs.
            var centro = RepositoryFactory.GetById<Centro>(centroId);
            return centro.PlanesPensionEmpresa.ProjectedAsCollection<PlanPensionEmpresa, PlanPensionEmpresaDto>();
        }

        public void AsignarPlanPension(PlanPensionEmpresaDto planSelected, List<TrabajadorListDto> trabajadoresSelected, DateTime periodoInicial, DateTime? periodoFinal)
        {
            var plan = RepositoryFactory.GetById<PlanPensionEmpresa>(planSelected.Id);
            // An unknown plan id leaves every ficha untouched, with no error.
            if (plan != null)
            {
                // Distinct ids mean that a worker listed twice in the selection still yields one
                // ficha and at most one new link.
                var idsFichas = trabajadoresSelected.Select(x => x.IdFicha).Distinct().ToHashSet();
                var fichas = RepositoryFactory.GetAll<Ficha>()
                                   .Where(x => idsFichas.Contains(x.Id))
                                   .ToList();

                foreach (var ficha in fichas)
                {
                    // Fichas without parameter data are skipped silently.
                    if (ficha.DatosParametros != null)
                    {
                        if (ficha.DatosParametros.PlanesPension == null)
                        {
                            ficha.DatosParametros.PlanesPension = new List<PlanPensionTrabajador>();
                        }

                        // The duplicate check uses the plan Id, so assigning a plan again leaves
                        // that ficha's existing period unchanged.
                        if (!ficha.DatosParametros.PlanesPension.Any(x => x.PlanPensionEmpresa != null && x.PlanPensionEmpresa.Id == plan.Id))
                        {
                            var item = new PlanPensionTrabajador();
                            item.PlanPensionEmpresa = plan;
                            item.PeriodoInicial = periodoInicial;
                            item.PeriodoFinal = periodoFinal;
                            ficha.DatosParametros.PlanesPension.Add(item);
                            // A ficha is saved only when a link was actually added to it.
                            RepositoryFactory.SaveOrUpdate(ficha);
                        }
                    }
                }
            }
        }
    }
}
