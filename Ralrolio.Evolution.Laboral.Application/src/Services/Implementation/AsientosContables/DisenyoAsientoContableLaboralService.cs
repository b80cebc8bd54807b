/*
 * Manages accounting-link templates (PlantillaEnlaceContable), each holding accounts that in turn
 * hold salary concepts. Reads go through the base service, then every returned DTO has its concept
 * names and account references filled in from a master concept list that is loaded once and kept
 * for the life of the service. EntityFromDto turns a DTO back into entities by rebuilding the
 * account and concept children, loading existing ones from the repository and creating new ones
 * otherwise. Clone deep-copies a template with its children, and NewDto uses it to start from the
 * standard template. Delete unlinks companies from the template before removing it and its
 * children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application.Dto.Asientos;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsientosContables;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Core.Presentation.Helpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.AsientosContables
{
    /// <summary>
    /// Template service that adds child handling, standard-template selection and description
    /// checks to the generic base service.
    /// </summary>
    public class DisenyoAsientoContableLaboralService : BaseService<PlantillaEnlaceContable,
                                                                    PlantillaEnlaceContableDto>, IDisenyoAsientoContableLaboralService
    {

        public DisenyoAsientoContableLaboralService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
                                                    IAuthorizationManager authorizacionManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizacionManager, duplicateChecker)
        {
        }

        /// <summary>
        /// Cache of master salary concepts, shared by every DTO fill in this instance; it is not
        /// refreshed unless the setter assigns a new list.
        /// </summary>
        private IList<ConceptoSalarial> conceptosMaestros;
        private IList<ConceptoSalarial> ConceptosMaestros
        {
            get
            {
                // Loaded on first access only, so later reads reuse the same list without another
                // repository query.
                if (conceptosMaestros == null)
                    conceptosMaestros = GetMaestros();

                return conceptosMaestros;
            }
            set
            {
                conceptosMaestros = value;
            }
        }

        public override IList<PlantillaEnlaceContableDto> GetAll()
        {
            // The base service projects the entities; each DTO is then filled, because concept
            // names and account links are not set by the projection.
            var disenyoDtos = base.GetAll();

            if (disenyoDtos != null)
            {
                foreach (var dto in disenyoDtos)
                {
                    RellenarDisenyoDtoCamposAux(dto);
                }
            }
           
            return disenyoDtos;
        }

        public override PlantillaEnlaceContableDto GetById(int entityId)
        {
            // A missing id yields null, which is returned without being filled.
            var disenyoDto = base.GetById(entityId);
            if (disenyoDto != null)
                RellenarDisenyoDtoCamposAux(disenyoDto);
            return disenyoDto;
            
        }


        public override PlantillaEnlaceContableDto Clone(int entityId)
        {
            // The source template is loaded as an entity rather than a DTO, so its Cuentas and
            // Conceptos collections can be copied directly.
            var entity = RepositoryFactory.GetById<PlantillaEnlaceContable>(entityId);
            var clone = new PlantillaEnlaceContable();
            clone = clone.CopyPropertyValuesEntityFromEntity(entity, true);

            // Accounts and their concepts are copied one by one into the clone, giving it its own
            // child objects.
            RellenarCuentasPlantilla(entity, clone);

            if (clone != null)
            {
                // The copy is made editable and never standard, and its description is blanked, so
                // it starts without a name.
                clone.Editable = true;
                clone.ConfiguracionEstandar = false;
                clone.Descripcion = string.Empty;
            }
            var dtoClone = clone.ProjectedAs<PlantillaEnlaceContableDto>(TypeAdapter);
            if (dtoClone != null)
                RellenarDisenyoDtoCamposAux(dtoClone);
            return dtoClone;
        }

        /*
        * Metodo para rellenar el Concepto salarial de los dtos
        */
        private void RellenarDisenyoDtoCamposAux(PlantillaEnlaceContableDto plantillaDto)
        {

            // For every concept in every account, the master concept with the same id is looked
            // up. Example: a concept with IdConceptoSalarial 7 gets the master's ToString() as its
            // name, or an empty string if no master has Id 7.
            foreach (var cuentaContableLaboralDto in plantillaDto.Cuentas)
            {
                foreach (var conceptoDto in cuentaContableLaboralDto.Conceptos)
                {
                    var conceptoSalarialMaestro = ConceptosMaestros.Where(c => c.Id == conceptoDto.IdConceptoSalarial).FirstOrDefault();
                    conceptoDto.ConceptoSalarialNombre = conceptoSalarialMaestro == null
                                                            ? string.Empty : conceptoSalarialMaestro.ToString();
                    // Each concept DTO also receives the Cuenta value of the account that contains
                    // it.
                    conceptoDto.CuentaContableLaboral = cuentaContableLaboralDto.Cuenta;
                }
            }
        }



        /* Metodo para clonar los hijos de la plantilla
         */
        void RellenarCuentasPlantilla(PlantillaEnlaceContable baseEntity, PlantillaEnlaceContable clonedEntity)
        {
            // A source without an account list leaves the clone's accounts as they are.
            if (baseEntity.Cuentas == null)
                return;

            if (clonedEntity.Cuentas == null)
            {
                clonedEntity.Cuentas = new List<CuentaContableLaboral>();
            }

            foreach (var cuentaContableLaboral in baseEntity.Cuentas)
            {
                var clonedCuenta = new CuentaContableLaboral();
                clonedCuenta = clonedCuenta.CopyPropertyValuesEntityFromEntity(cuentaContableLaboral, true);

                if (cuentaContableLaboral.Conceptos != null)
                {
                    // The copied account's concept list is emptied first, so it ends up holding
                    // only the fresh copies added below.
                    clonedCuenta.Conceptos.Clear();
                    foreach (var conceptoSalarialCuentaContable in cuentaContableLaboral.Conceptos)
                    {
                        var clonedConcepto = new ConceptoSalarialCuentaContable();
                        clonedConcepto = clonedConcepto.CopyPropertyValuesEntityFromEntity(conceptoSalarialCuentaContable, true);

                        clonedCuenta.Conceptos.Add(clonedConcepto);

                    }
                }

                clonedEntity.Cuentas.Add(clonedCuenta);

            }


        }



        public override PlantillaEnlaceContable EntityFromDto(PlantillaEnlaceContableDto dto)
        {
            PlantillaEnlaceContable entity;
            // New DTOs start from an empty entity; existing ones are loaded so that unchanged
            // persisted state is kept.
            if (dto.IsNew)
                entity = new PlantillaEnlaceContable();
            else
                entity = RepositoryFactory.GetById<PlantillaEnlaceContable>(dto.Id);

            // Scalar values are copied here; the children are rebuilt separately by the next call.
            entity = entity.CopyPropertyValuesFromDto<PlantillaEnlaceContable, PlantillaEnlaceContableDto>(dto);

            RellenarCuentasPlantillaDto(entity, dto);

            return entity;
        }

        void RellenarCuentasPlantillaDto(PlantillaEnlaceContable entity, PlantillaEnlaceContableDto dto)
        {
            // A DTO without an account list leaves the entity's accounts untouched.
            if (dto.Cuentas == null)
                return;

            // The account list is replaced, so accounts not present in the DTO drop out of
            // entity.Cuentas.
            entity.Cuentas = new List<CuentaContableLaboral>();

            foreach (var cuentaDto in dto.Cuentas)
            {
                var entityCuenta = new CuentaContableLaboral();
                // If the template itself is new, every account is built from the DTO, even when
                // the account's own IsNew flag is false.
                if (dto.IsNew || cuentaDto.IsNew)
                {
                    entityCuenta = entityCuenta.CopyPropertyValuesFromDto<CuentaContableLaboral, CuentaContableLaboralDto>(cuentaDto);
                }
                else
                {
                    entityCuenta = RepositoryFactory.GetById<CuentaContableLaboral>(cuentaDto.Id);
                    entityCuenta.CopyPropertyValuesFromDto<CuentaContableLaboral, CuentaContableLaboralDto>(cuentaDto);
                }


                if (cuentaDto.Conceptos != null)
                {
                    // The concept list is cleared and refilled, so it reflects exactly the DTO's
                    // concepts in the DTO's order.
                    entityCuenta.Conceptos.Clear();
                    foreach (var conceptoCuentaContableDto in cuentaDto.Conceptos)
                    {
                        var entityconceptoCuentaContable = new ConceptoSalarialCuentaContable();
                        // Same rule as for accounts: a new template or a new concept builds a
                        // fresh entity, otherwise the stored concept is loaded and overwritten.
                        if (dto.IsNew || conceptoCuentaContableDto.IsNew)
                        {
                            entityconceptoCuentaContable =
                                entityconceptoCuentaContable.
                                    CopyPropertyValuesFromDto<ConceptoSalarialCuentaContable,
                                                              ConceptoSalarialCuentaContableDto>
                                                              (conceptoCuentaContableDto);
                        }
                        else
                        {
                            entityconceptoCuentaContable =
                                RepositoryFactory.GetById<ConceptoSalarialCuentaContable>(conceptoCuentaContableDto.Id);

                            entityconceptoCuentaContable =
                            entityconceptoCuentaContable.
                                    CopyPropertyValuesFromDto<ConceptoSalarialCuentaContable,
                                                            ConceptoSalarialCuentaContableDto>
                                                            (conceptoCuentaContableDto);
                        }


                        entityCuenta.Conceptos.Add(entityconceptoCuentaContable);
                    
                    }
                }

                entity.Cuentas.Add(entityCuenta);
            }


        }



        public override PlantillaEnlaceContableDto NewDto()
        {
            // The first template flagged as standard is the starting point for a new template.
            var entity =
                RepositoryFactory.GetAll<PlantillaEnlaceContable>().Where(x => x.ConfiguracionEstandar == true).
                    FirstOrDefault();

                
            if (entity != null)
            {
                // The new DTO is a clone of the standard template, already editable, non-standard
                // and without a description.
                return Clone(entity.Id);
            }
           
            // With no standard template, there is nothing to start from and null is returned.
            return null;
        }


        public override void Delete(int entityId)
        {
            // Companies whose chosen template is the one being deleted.
            var empresasVinculadas =
                RepositoryFactory.GetAll<EmpresaEnlaceContable>().Where(x => x.PlantillaElegida.Id == entityId).ToList();

            if (empresasVinculadas != null && empresasVinculadas.Count > 0)
            {
                var seguir =
                    DisplayMessagesHelper.ShowConfirmationBox(ResourceProviderFactory.TranslateLabel(("Empresasconenlacecontableasociado")),
                                                              ResourceProviderFactory.TranslateLabel(
                                                                  "EmpresasEnlaceContableAsociado"));

                // Cancelling the confirmation stops the deletion before anything is changed.
                if (!seguir)
                {
                    return;
                }
            }


            var entity =
                RepositoryFactory.GetById<PlantillaEnlaceContable>(entityId);  

            

            // An unknown id returns here, after the confirmation but before any company is
            // changed.
            if (entity == null)
                return;


             // The ids are captured first, so the loop does not walk entity.Cuentas directly while
             // its items are being marked for deletion.
             var idCuentasContables = entity.Cuentas.Select(c => c.Id).ToList();
             
             foreach (var id in idCuentasContables)
             {
                 // Accounts with Id 0 are skipped.
                 var cuentaContableLaboral = entity.Cuentas.Where(c => c.Id != 0 && c.Id == id).
                     FirstOrDefault();

                 if (cuentaContableLaboral != null)
                     DeleteCuentaContableLaboral(entity, cuentaContableLaboral);
             }

            // The first standard template becomes the replacement; if none exists, linked
            // companies are assigned null.
            var disenyoEnlaceContablePorDefecto =
               RepositoryFactory.GetAll<PlantillaEnlaceContable>().Where(x => x.ConfiguracionEstandar).
                    FirstOrDefault();


            // Companies are saved with their new template before the base deletion removes this
            // one.
            foreach (var empresaVinculada in empresasVinculadas)
            {
                empresaVinculada.PlantillaElegida = disenyoEnlaceContablePorDefecto;
                RepositoryFactory.SaveOrUpdate(empresaVinculada);
            }

            base.Delete(entityId);

        }

        public override PlantillaEnlaceContableDto SaveOrUpdate(PlantillaEnlaceContableDto dtoObject)
        {
            return base.SaveOrUpdate(dtoObject);
            
        }

        /// <summary>
        /// Concepts with a non-zero Id are marked as deleted first, then the account itself.
        /// </summary>
        void DeleteCuentaContableLaboral(PlantillaEnlaceContable entity, CuentaContableLaboral cuenta)
        {
            if (cuenta == null)
                return;


            if (entity != null && cuenta != null && cuenta.Conceptos != null)
            {
             var idConceptosCuentaContable = cuenta.Conceptos.Select(v => v.Id).ToList();
             foreach (var id in idConceptosCuentaContable)
             {
                 var conceptoCuentaContable = cuenta.Conceptos.Where(c => c.Id != 0 && c.Id == id).
                     FirstOrDefault();


                 if (conceptoCuentaContable != null)
                     RepositoryFactory.MarkAsDeleted(conceptoCuentaContable);
             }
            RepositoryFactory.MarkAsDeleted(cuenta);
            }


        }

        /// <summary>
        /// Returns true when a template with a different id has exactly the same description.
        /// Example: for id 3 and "Base", a template 5 named "Base" gives true; if only template 3
        /// has that name, it gives false.
        /// </summary>
        public bool ExisteMismaDescripcionPlantilla(int id, string descipcion)
        {
            IList<string> descIguales =
                RepositoryFactory.GetAll<PlantillaEnlaceContable>().Where(p => p.Descripcion == descipcion
                                                                               && p.Id != id)
                .Select(p => p.Descripcion)
                .ToList();

            return descIguales.Contains(descipcion);
         }

        /// <summary>
        /// The given template becomes the only standard one.
        /// </summary>
        public void SetDisenyoContableEstandar(BaseDto dto)
        {
            // Only the currently standard templates and the target are loaded. Example: if
            // template 2 is standard and dto.Id is 4, template 2 is saved with false and template
            // 4 with true; if no template has dto.Id, every standard flag is cleared.
            foreach (var plantilla in RepositoryFactory.GetAll<PlantillaEnlaceContable>().Where(x => x.ConfiguracionEstandar || x.Id == dto.Id).ToList())
            {
                plantilla.ConfiguracionEstandar = plantilla.Id == dto.Id;
                RepositoryFactory.SaveOrUpdate(plantilla);
            }
        }

        /// <summary>
        /// Fills the ConceptosMaestros cache with only the concepts flagged as masters.
        /// </summary>
        IList<ConceptoSalarial> GetMaestros()
        {
            IList<ConceptoSalarial> maestros =
                RepositoryFactory.GetAll<ConceptoSalarial>().Where(c => c.EsMaestro)
                .ToList();
            return maestros;
        }
    }
}
