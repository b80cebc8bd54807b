/*
 * Manages ParametrizacionAsesorDesk configuration records and links them to labour companies. New,
 * cloned and generic configurations come from the factory and are projected to DTOs. GetEmpresas
 * matches the companies that AsesorDeskService reports active under "LAB" against local
 * EmpresaLaboral records by tax id, removes those the user cannot access, and builds a tree of
 * company, work centres, agreements and salary concepts. SaveEmpresas walks the same tree back,
 * saving only the branches whose DTOs report changes, and sends changed concepts to
 * AsesorDeskService.
 */
using Ralrolio.Core.Application.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Domain.Entities.AsesorDesk;
using Ralrolio.Evolution.Domain.Factories.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.AsesorDesk
{
    public class ParametrizacionAsesorDeskService : BaseService<ParametrizacionAsesorDesk, ParametrizacionAsesorDeskDto>, IParametrizacionAsesorDeskService
    {
        /// <summary>
        /// Supplies the list of active companies and receives saved salary concepts.
        /// </summary>
        private IAsesorDeskService AsesorDeskService { get; set; }
        /// <summary>
        /// Only its FillConceptoSalarial method is used, as the fill step when merging concept
        /// DTOs.
        /// </summary>
        private IConvenioService ConvenioService { get; set; }

        public ParametrizacionAsesorDeskService(IRepositoryFactory repositoryFactory, IAsesorDeskService asesorDeskService, IConvenioService convenioService, ITypeAdapter typeAdapter, Core.Application.Authorization.Interfaces.IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            AsesorDeskService = asesorDeskService;
            ConvenioService = convenioService;
        }

        public override ParametrizacionAsesorDeskDto NewDto()
        {
            // Passes true to the factory, as the fallback in GetParametrizacionGenerica does,
            // while Clone and FillParametrizacionAsesorDesk pass false.
            return ParametrizacionAsesorDeskFactory.CreateParametrizacionAsesorDesk(true).ProjectedAs<ParametrizacionAsesorDeskDto>(TypeAdapter);
        }

        public override ParametrizacionAsesorDesk EntityFromDto(ParametrizacionAsesorDeskDto dto)
        {
            // A new DTO gets a fresh factory entity and an existing one reloads its stored entity
            // by Id, so the DTO values are then copied over the current persisted state.
            ParametrizacionAsesorDesk entity = dto != null
                ? dto.IsNew ? ParametrizacionAsesorDeskFactory.CreateParametrizacionAsesorDesk(true) : GetEntityById(dto.Id)
                : null;

            entity = entity.CopyPropertyValuesFromDto(dto);

            return entity;
        }

        public override ParametrizacionAsesorDeskDto Clone(int entityId)
        {
            ParametrizacionAsesorDesk entity = GetEntityById(entityId);
            ParametrizacionAsesorDesk entityClone = ParametrizacionAsesorDeskFactory.CreateParametrizacionAsesorDesk(false);
            
            // Copies the stored entity's values onto the fresh instance, so the clone gets the
            // values without the stored record itself being returned.
            entityClone = entityClone.CopyPropertyValuesFromDto(entity, true);
            // Cleared after the copy so a clone of the generic record is not picked up as generic
            // by GetParametrizacionGenerica or kept read-only by FillParametrizacionAsesorDesk.
            entityClone.IsGenerica = false;
            return entityClone.ProjectedAs<ParametrizacionAsesorDeskDto>(TypeAdapter);
        }

        public ParametrizacionAsesorDeskDto GetParametrizacionGenerica()
        {
            // Takes the first record flagged generic; if there is none, an unsaved factory
            // instance is returned so callers always get a DTO.
            var param = RepositoryFactory.GetAll<ParametrizacionAsesorDesk>().FirstOrDefault(x => x.IsGenerica);
            if (param == null)
                param = ParametrizacionAsesorDeskFactory.CreateParametrizacionAsesorDesk(true);

            return param.ProjectedAs<ParametrizacionAsesorDeskDto>();
        }

        public IList<EmpresaLaboralParametrizacionListDto> GetEmpresas()
        {
            IList<EmpresaLaboralParametrizacionListDto> res = new List<EmpresaLaboralParametrizacionListDto>();

            var empresasAsesorDesk = AsesorDeskService.GetEmpresasActivas("LAB");
            // Loads every EmpresaLaboral and compares tax ids in upper case, so "b123" in one
            // source matches "B123" in the other.
            var empresasLaboral = RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.EmpresaLaboral>().ToList()
                .Where(x => empresasAsesorDesk.Any(y => y.NIFCIF.ToUpper() == x.Empresa.NifCif.ToUpper()))
                .ToList();

            // The ids returned here are the companies the current user may not see; they are
            // removed before any DTO is built.
            var empresasWithoutAccess = AuthorizationManager.EmpresasWithoutAccess(empresasLaboral.Select(x => x.Empresa.Id).ToList());
            empresasLaboral = empresasLaboral.Where(x => !empresasWithoutAccess.Any(y => y == x.Empresa.Id)).ToList();
            foreach (var empresaLaboral in empresasLaboral)
            {
                // The one-element list only serves to build the centre sequence with the main
                // centre first: MainCentro A with Centros [B, C] gives A, B, C.
                List<EmpresaLaboral> ex = new List<EmpresaLaboral>();
                ex.Add(empresaLaboral);
                var centros = ex.Select(x => new [] { x.MainCentro }.Concat(x.Centros)).SelectMany(x => x);

                // Parametrizacion stays null when the company has no configuration, which
                // SaveEmpresas later reads as removing the link.
                var dtoEmpresaLaboral = new EmpresaLaboralParametrizacionListDto()
                {
                    Id = empresaLaboral.Id,
                    EmpresaId = empresaLaboral.Empresa.Id,
                    NIFCIF = empresaLaboral.Empresa.NifCif,
                    Nombre = empresaLaboral.Empresa.GetRazonSocialPersonaJuridica(),
                    Parametrizacion = empresaLaboral.Empresa.ParametrizacionAsesorDesk != null ? empresaLaboral.Empresa.ParametrizacionAsesorDesk.ProjectedAs<ParametrizacionAsesorDeskDto>() : null
                };

                foreach (var centro in centros)
                {
                    var dtoCentro = new CentroParametrizacionListDto()
                    {
                        Id = centro.Id,
                        Codigo = centro.Codigo,
                        Nombre = centro.Nombre
                    };

                    foreach (var convenio in centro.Convenios)
                    {
                        var dtoConvenio = new ConvenioEmpresaParametrizacionListDto()
                        {
                            Id = convenio.Id,
                            Codigo = convenio.Codigo,
                            Descripcion = convenio.Descripcion,
                            Anyo = convenio.Anyo
                        };

                        // Concepts are projected whole, so the client edits full concept DTOs that
                        // SaveEmpresas merges back.
                        foreach (var conceptoSalarialConvenio in convenio.ConceptosSalariales)
                        {
                            var dtoConceptos = conceptoSalarialConvenio.ProjectedAs<ConceptoSalarialConvenioDto>();
                            dtoConvenio.Conceptos.Add(dtoConceptos);
                        }
                        
                        dtoCentro.Convenios.Add(dtoConvenio);
                    }
                    dtoEmpresaLaboral.Centros.Add(dtoCentro);
                }

                res.Add(dtoEmpresaLaboral);
            }

            return res;
        }

        public void SaveEmpresas(IList<EmpresaLaboralParametrizacionListDto> empresasParamDto)
        {
            // A null list saves nothing.
            if (empresasParamDto != null)
            {
                foreach (var empresaDto in empresasParamDto)
                {
                    // HasChangesWithAggregates covers the company and its nested DTOs; HasChanges
                    // below covers only the company's own configuration, so concept edits can be
                    // saved without touching the company.
                    if (empresaDto.HasChangesWithAggregates)
                    {
                        if (empresaDto.HasChanges)
                        {
                            var empresa = RepositoryFactory.GetById<EmpresaLaboral>(empresaDto.Id);

                            FillParametrizacionAsesorDesk(empresa.Empresa, (EmpresaLaboralParametrizacionListDto)empresaDto);

                            // The shared Empresa is saved, since that is where the configuration
                            // link lives.
                            RepositoryFactory.SaveOrUpdate(empresa.Empresa);
                        }

                        foreach (var centroDto in empresaDto.Centros)
                        {
                            foreach (var convenioDto in centroDto.Convenios)
                            {
                                // An agreement is loaded and saved only when at least one of its
                                // concept DTOs reports changes.
                                if (convenioDto.Conceptos != null && convenioDto.Conceptos.Count > 0 
                                    && convenioDto.Conceptos.Any(x => x.HasChangesWithAggregates))
                                {
                                    var convenio = RepositoryFactory.GetById<ConvenioEmpresa>(convenioDto.Id);

                                    // Merges the concept DTOs into the agreement's concept
                                    // collection, using the factory to create concepts, the
                                    // agreement's add method to attach them and ConvenioService to
                                    // fill their values.
                                    EntitiesFromDtos(convenio.ConceptosSalariales, convenioDto.Conceptos,
                                        ConceptoSalarialFactory.CreateConceptoSalarialConvenio, convenio.AddConceptoSalarial, ConvenioService.FillConceptoSalarial);

                                    RepositoryFactory.SaveOrUpdate(convenio);

                                    if (convenioDto.Conceptos.Any(x => x.HasChanges || x.HasChangesWithAggregates))
                                    {
                                        // The agreement is reloaded through its base Convenio type
                                        // after the save, and its whole concept list is sent with
                                        // the company tax id and agreement code.
                                        var convenioSal = RepositoryFactory.GetById<Domain.Entities.Empresas.Convenios.Convenio>(convenio.Id);
                                        var conceptos = convenioSal.ConceptosSalariales;

                                        AsesorDeskService.SaveOrUpdateConceptos(empresaDto.NIFCIF, convenio.Codigo, conceptos, false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void FillParametrizacionAsesorDesk(Ralrolio.Evolution.Domain.Entities.Empresas.Empresa entity, EmpresaLaboralParametrizacionListDto dto)
        {
            // A null configuration DTO clears the company's link, a new one gets a fresh factory
            // instance, and an existing one is loaded by Id, so a company can be pointed at the
            // generic record.
            entity.ParametrizacionAsesorDesk = dto.Parametrizacion != null 
                ? dto.Parametrizacion.IsNew 
                    ? ParametrizacionAsesorDeskFactory.CreateParametrizacionAsesorDesk(false) 
                    : RepositoryFactory.GetById<ParametrizacionAsesorDesk>(dto.Parametrizacion.Id) 
                : null;

            // Values are copied only into a non-generic configuration with changes, so linking a
            // company to the generic record never overwrites the generic values.
            if (entity.ParametrizacionAsesorDesk != null && !entity.ParametrizacionAsesorDesk.IsGenerica && dto.Parametrizacion.HasChanges)
            {
                entity.ParametrizacionAsesorDesk = entity.ParametrizacionAsesorDesk.CopyPropertyValuesFromDto(dto.Parametrizacion);
            }  
        }
    }
}
