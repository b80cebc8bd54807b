/*
 * Extends the company save and delete operations with centre, permission, external-desk and
 * agreement handling. SaveOrUpdate first calls the base save, then uses the returned DTO to work
 * out which centre is the main one. For a newly created company it creates permissions, and it
 * then pushes changed data to AsesorDeskService. BeforeDelete removes the company's workers,
 * annotations and centres, then the linked Empresa. The agreement helpers find centres by
 * agreement code and replace one agreement with a clone of another.
 */
using System;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Company = Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.EmpresaLaboral;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    /// <summary>
    /// Servicio de aplicación LaboralService.
    /// </summary>
    public partial class EmpresaLaboralService : ConcreteEmpresaService<Company, EmpresaLaboralDto, EmpresaLaboralListDto>, IEmpresaLaboralService
    {

        /// <summary>
        /// Crea o actualiza una entidad a partir de un DTO desacoplado.
        /// </summary>
        /// <param name="dtoObject"></param>
        public override EmpresaLaboralDto SaveOrUpdate(EmpresaLaboralDto dtoObject)
        {
            // The base save runs first, so savedDto holds the ids assigned by persistence; every
            // later step reads ids from it rather than from dtoObject.
            var savedDto = base.SaveOrUpdate(dtoObject);

            if (dtoObject != null && dtoObject.SelectedCentro != null)
            {
                //Calculamos el MainCentro de acuerdo al listado de centros resultante del SaveOrUp
                //Únicamente puede haber un MainCentro en el SelectedCentro como resultado de la acción de Guardar el DTO del agregado de Empresa.
                // A centre new in the form has its id only once saved: it is found by its code.
                int selectedCentroId = !dtoObject.SelectedCentro.IsNew ? dtoObject.SelectedCentro.Id
                    : new[] { savedDto.MainCentro }.Concat(savedDto.Centros).Where(x => x != null && x.Codigo == dtoObject.SelectedCentro.Codigo).Select(x => x.Id).FirstOrDefault();
                // Example with main id 3: a selected id of 7 that is in Centros gives 7, an id of
                // 7 not in Centros gives 0, and a selected id of 3 gives 3. When the selected id
                // equals the main id, both values match, so the lookup below can use
                // selectedCentroId.
                int mainCentroId = dtoObject.SelectedCentro != null
                                    && selectedCentroId != savedDto.MainCentro.Id
                                        ? savedDto.Centros.Any(x => x.Id == selectedCentroId)
                                            ? savedDto.Centros.Where(x => x.Id == selectedCentroId).FirstOrDefault().Id
                                            : 0
                                        : savedDto.MainCentro.Id;

                // A value of 0 means the selected centre was not found among the saved centres, so
                // savedDto is left unchanged.
                if (mainCentroId != 0)//Si el SelectedCentro existe en la lista de Centros y lo añadimos al SavedDto después del Save
                {
                    // The centre is reloaded from the repository so the projections below reflect
                    // the persisted state, not the incoming form data.
                    var mainCentro =
                        RepositoryFactory.GetById<Centro>(selectedCentroId);
                    if (mainCentro != null)
                    {
                        var centroDto = mainCentro.ProjectedAs<CentroListDto>(TypeAdapter);
                        // The list projection is flagged as main before it is added, so savedDto
                        // marks this centre as the main one.
                        centroDto.IsMainCentro = true;
                        savedDto.AddCentro(centroDto);
                        // The selected centre is set from a full CentroDto projection of the same
                        // entity, separate from the list entry added above.
                        savedDto.SetselectedCentro(mainCentro.ProjectedAs<CentroDto>(TypeAdapter));
                    }
                }
            }
            
            //Creamos los permisos de la empresa a partir de todos los organismos existentes
            if(dtoObject.IsNew && savedDto.Id != 0)
            {
                // Permissions are built from the base Empresa entity that the saved DTO
                // references, not from the EmpresaLaboral itself.
                var empresa = RepositoryFactory.GetById<Ralrolio.Evolution.Domain.Entities.Empresas.Empresa>(savedDto.Empresa.Id);
                if(empresa != default(Ralrolio.Evolution.Domain.Entities.Empresas.Empresa))
                {
                    // This only runs on the first save of a company with a non-zero id, so
                    // permissions are created once per company.
                    RalrolioUserService.CreatePermissions(empresa as Ralrolio.Evolution.Domain.Entities.Empresas.Empresa);
                }
            }

            // The external sync runs last, after savedDto has been fully adjusted.
            SaveOrUpdateEmpresaAsesorDesk(dtoObject, savedDto);

            return savedDto;
        }


        private void SaveOrUpdateEmpresaAsesorDesk(EmpresaLaboralDto dtoObject, EmpresaLaboralDto empresaLaboralDto)
        {
            try
            {
                // The sync only happens when AsesorDeskService reports the company's NifCif as
                // active for the "LAB" argument.
                if (AsesorDeskService.IsActivaEmpresaAsesorDesk(dtoObject.Empresa.NifCif, "LAB") == true)
                {
                    if (dtoObject.HasChanges || dtoObject.HasChangesWithAggregates)
                    {
                        // The company is reloaded by the saved id so the stored entity is sent,
                        // not the DTO.
                        var empresa = RepositoryFactory.GetById<EmpresaLaboral>(empresaLaboralDto.Id);
                        AsesorDeskService.SaveOrUpdateEmpresa(empresa, false);

                        // Centro
                        if (dtoObject.SelectedCentro != null && (dtoObject.SelectedCentro.HasChanges || dtoObject.SelectedCentro.HasChangesWithAggregates))
                        {
                            var centro = RepositoryFactory.GetById<Centro>(dtoObject.SelectedCentro.Id);
                            // The centre's code and name come from the stored entity, read by the
                            // id in the incoming DTO.
                            AsesorDeskService.SaveOrUpdateCentro(dtoObject.Empresa.NifCif, centro.Codigo, centro.Nombre, true, false);

                            if (dtoObject.SelectedCentro.Convenios.Any(x => x.HasChanges || x.HasChangesWithAggregates))
                            {
                                // Only agreements flagged as changed, directly or through their
                                // aggregates, are sent, each under the company's NifCif.
                                foreach (var model in dtoObject.SelectedCentro.Convenios.Where(x => x.HasChanges || x.HasChangesWithAggregates))
                                {
                                    AsesorDeskService.SaveOrUpdateConvenio(dtoObject.Empresa.NifCif, model.Codigo, model.Descripcion, model.Anyo, true, false);

                                    //Conceptos Salariales de Convenio
                                    if (model.ConceptosSalariales.Any(x => x.HasChanges || x.HasChangesWithAggregates))
                                    {
                                        // If any salary concept in the DTO changed, the whole
                                        // stored concept list of that agreement is sent.
                                        var lstConceptosSalariales = RepositoryFactory.GetById<Convenio>(model.Id).ConceptosSalariales;
                                        AsesorDeskService.SaveOrUpdateConceptos(dtoObject.Empresa.NifCif, model.Codigo, lstConceptosSalariales, false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public IList<CentroDto> GetCentrosWithConvenio(ConvenioMaestroDto convenio)
        {
            // The centres are selected by a specification built from the agreement's Codigo, not
            // its Id.
            var centros = RepositoryFactory.GetAllMatching<Centro>(
            CentroSpecification.GetCentrosByConvenio(convenio.Codigo));

            return centros.ProjectedAsCollection<Centro, CentroDto>(TypeAdapter);
        }
        
        public void ChangeConvenioOfCentros(ConvenioMaestroDto oldConvenio, ConvenioMaestroDto newConvenio)
        {
            var centros = RepositoryFactory.GetAllMatching<Centro>(
                CentroSpecification.GetCentrosByConvenio(oldConvenio.Codigo)).ToList();

            foreach (var centro in centros)
            {
                // A centre that already has an agreement with the new code is skipped, so it never
                // ends up holding two agreements with that code.
                if (centro.Convenios.ToList().Exists(x => x.Codigo == newConvenio.Codigo)) continue;

                // The new agreement is cloned from newConvenio.Id using the centre's code and its
                // owning company's code, which GetEmpresaOfCentro looks up.
                var convenioEmpresa = ConveniosCloner
                    .CloneEntity<ConvenioEmpresa>(
                        newConvenio.Id, 
                        centro.Codigo,
                        GetEmpresaOfCentro(centro.Id).Empresa.Codigo);

                // First throws if the centre has no agreement with the old code. Otherwise one
                // such agreement is removed before the clone is added.
                centro.Convenios.Remove(centro.Convenios.First(x => x.Codigo == oldConvenio.Codigo));

                centro.AddConvenio(convenioEmpresa);

                // Each centre is saved on its own inside the loop.
                RepositoryFactory.SaveOrUpdate(centro);
            }
        }

        public ConvenioEmpresaDto Clone(int entityId, CentroDto centro, EmpresaLaboralDto empresa)
        {
            // This delegates to ConveniosCloner with the centre code and company code taken from
            // the DTOs.
            return ConveniosCloner.Clone<ConvenioEmpresa, ConvenioEmpresaDto>(entityId, centro.Codigo, empresa.Empresa.Codigo);
        }

        private EmpresaLaboral GetEmpresaOfCentro(int centroId)
        {
            return RepositoryFactory.GetSingleMatching<EmpresaLaboral>(
                    EmpresaLaboralSpecification.GetEmpresaOfCentro(centroId));
        }

        /// <summary>
        /// Sobreescritura del método BeforeDelete para borrar los elementos del agregado
        /// si hubiera pendientes de borrar.
        /// </summary>
        /// <param name="entityId"></param>
        public override void BeforeDelete(int entityId)
        {
            // An unknown id makes the method return without deleting anything.
            var empresa = RepositoryFactory.GetById<EmpresaLaboral>(entityId);

            if (empresa == null)
                return;

            var trabajadorService =
                ContainerBootstrapper.Resolve<ITrabajadorService>();

            var trabajadoresId =
                RepositoryFactory.GetAllMatching<Trabajador>(
                    TrabajadorSpecification.GetTrabajadoresByEmpresa(entityId));
            // The worker ids are copied into a list first, so the loop deletes through
            // ITrabajadorService without enumerating the query while it runs.
            var trabajadoresIdList = trabajadoresId.Select(x => x.Id).ToList();
            foreach (int id in trabajadoresIdList)
            {
                trabajadorService.Delete(id);
            }
            
            //Realizar la eliminación de las anotaciones de la empresa
            var anotacionList =
                RepositoryFactory.GetAll<Anotacion>().Where(
                    x => x.EmpresaLaboral != null && x.EmpresaLaboral.Id == entityId).ToList();

            // DeleteRange is only called when at least one annotation belongs to this company.
            if (anotacionList != null && anotacionList.Count > 0)
                RepositoryFactory.DeleteRange(anotacionList);

            var mainCentro = empresa.MainCentro;
            // The main centre and the centre collection are detached from the company before the
            // centres are deleted, so the company no longer refers to them.
            empresa.MainCentro = null;
            // The ids are copied with ToList before Clear, because the collection is empty
            // afterwards.
            var centrosId =
                empresa.Centros.Select(c => c.Id).ToList();
            empresa.Centros.Clear();
            DeleteCentro(mainCentro);

            foreach (var centro in centrosId)
            {
                // Each centre is fetched again by id after the collection has been cleared.
                var centroEntity = RepositoryFactory.GetAll<Centro>().FirstOrDefault(c => c.Id == centro);
                DeleteCentro(centroEntity);
            }
            var empresaEntity = empresa.Empresa;

            // The reference is cleared before EmpresaService deletes the base Empresa by the saved
            // id.
            empresa.Empresa = null;
            EmpresaService.Delete(empresaEntity.Id);
        }


        /// <summary>
        /// The branches are checked in a fixed order, and the first match returns. A centre flagged
        /// as main becomes the main centre. A new centre is added. A centre whose id equals the
        /// current main centre's id replaces the main centre. Any other centre replaces the entry
        /// with the same id in Centros.
        /// </summary>
        private void FillCentroFromSelectedCentro(EmpresaLaboral entity, EmpresaLaboralDto dto)
        {
            if (dto.SelectedCentro == null)
            {
                return;
            }

            var centro = GetCentroFromCentroDto(dto.SelectedCentro);
            // The default registered office is created from the centre before the centre is
            // placed.
            CreateDefaultDomicilioSocial(entity, centro);

            if (dto.SelectedCentro.IsMainCentro)
            {
                entity.AssignMainCentro(centro);
                return;
            }

            if (dto.SelectedCentro.IsNew)
            {
                entity.AddCentro(centro);
                return;
            }

            if (entity.MainCentro.Id == centro.Id)
            {
                entity.AssignMainCentro(centro);
                return;
            }

            // First throws when no centre in Centros has this id, so an existing non-main centre
            // must already belong to the company.
            var index = entity.Centros.ToList().IndexOf(entity.Centros.First(x => x.Id == centro.Id));
            entity.Centros[index] = centro;
        }

    }
}
