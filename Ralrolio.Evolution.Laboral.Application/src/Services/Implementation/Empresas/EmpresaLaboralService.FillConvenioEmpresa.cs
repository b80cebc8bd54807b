/*
 * Merges a ConvenioEmpresaDto into a ConvenioEmpresa entity as part of EmpresaLaboralService, with
 * FillConvenioEmpresa driving the helpers below it in a fixed order: conceptos salariales, pagas
 * extra, garantías IT with their lines, two concept references and categories. Child collections
 * follow a common pattern: persisted children whose Id is missing from the DTO are deleted through
 * RepositoryFactory, DTO items with Id 0 (or IsNew) become new entities, and the rest update the
 * matching child in place. Related entities are loaded by Id through RepositoryFactory rather than
 * copied from the DTO. FillBanco handles the bank reference of a CuentaBanco the same way.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Factories.Bancos;
using Ralrolio.Evolution.Domain.Factories.Clientes;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using Caliburn.Micro;
using Departamento = Ralrolio.Evolution.Domain.Entities.Departamento;
using DepartamentoDto = Ralrolio.Evolution.Application.Dto.DepartamentoDto;
using SubClavePercepcionIrpf = Ralrolio.Evolution.Domain.Entities.Maestros.SubClavePercepcionIrpf;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>, IEmpresaLaboralService
    {
        private void RellenarPagasTarifas(ConvenioEmpresa entity, ConvenioEmpresaDto dto)
        {
            // Picks persisted pagas missing from the DTO; for entity ids 0, 5, 7 and DTO ids 0, 7
            // only 5 is deleted, because the transient id 0 is excluded.
            IList<int> pagasIds = entity.PagasExtra.Where(c => (c.Id != 0) && dto.PagasExtra.All(cdto => cdto.Id != c.Id)).Select(c => c.Id).ToList();
            foreach (int id in pagasIds)
            {
                RepositoryFactory.Delete<PagaExtra>(id);
            }

            foreach (var catDto in dto.PagasExtra.Where(c => c.Id == 0))
            {
                // Each new paga is created around the ConceptosPagasGarantias found by code 2
                // before the DTO values are copied into it.
                PagaExtra pagaExtra = ConvenioFactory.CreatePagaExtra(RepositoryFactory.GetSingleMatching(ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2)));
                pagaExtra = FillPagasTarifasDiarias(pagaExtra, catDto);

                entity.PagasExtra.Add(pagaExtra);
            }

            // Existing pagas are looked up in entity.PagasExtra, so First throws when a DTO Id has
            // no matching paga in the entity.
            foreach (var catDto in dto.PagasExtra.Where(c => c.Id != 0))
            {
                var pagaExtra = entity.PagasExtra.Where(x => x.Id == catDto.Id).First();
                pagaExtra = FillPagasTarifasDiarias(pagaExtra, catDto);
            }
        }

        private PagaExtra FillPagasTarifasDiarias(PagaExtra result, PagaExtraDto pagaExtra)
        {
            // After the plain property copy, the two tariff references are reset by hand: a null
            // DTO reference clears the entity's, and a different Id loads the new one.
            result = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<PagaExtra, PagaExtraDto>(result, pagaExtra);
            if (pagaExtra.PagasTarifasDiarias == null) result.PagasTarifasDiarias = null;
            else
                if (result.PagasTarifasDiarias == null || pagaExtra.PagasTarifasDiarias.Id != result.PagasTarifasDiarias.Id) result.PagasTarifasDiarias = FillConceptoSalarial(pagaExtra.PagasTarifasDiarias);

            if (pagaExtra.PagasTarifasMensuales == null) result.PagasTarifasMensuales = null;
            else
                if (result.PagasTarifasMensuales == null || pagaExtra.PagasTarifasMensuales.Id != result.PagasTarifasMensuales.Id) result.PagasTarifasMensuales = FillConceptoSalarial(pagaExtra.PagasTarifasMensuales);
            return result;
        }

        private void FillConvenioEmpresa(ConvenioEmpresa convenio, ConvenioEmpresaDto convenioDto)
        {
            // Hands EntitiesFromDtos the conceptos collection, its DTO list, the creation factory,
            // the add method and FillConceptoSalarialPropiedades as the per-item fill step.
            EntitiesFromDtos(convenio.ConceptosSalariales, convenioDto.ConceptosSalariales, ConceptoSalarialFactory.CreateConceptoSalarialConvenio, convenio.AddConceptoSalarial, FillConceptoSalarialPropiedades);
            RellenarPagasTarifas(convenio, convenioDto);
            // A transient convenio has its GarantiasIt emptied before they are rebuilt from the
            // DTO; a persisted one passes its current list on.
            if (convenio.IsTransient())
            {
                convenio.GarantiasIt.Clear();
            }

            EntitiesFromDtos(convenio.GarantiasIt, convenioDto.GarantiasIt, ConvenioFactory.CreateGarantiaIt, convenio.AddGarantiaIt, FillLineasGarantiasIt);

            // A null DTO reference leaves the entity's current concept as it is instead of
            // clearing it; the same holds for the next block.
            if (convenioDto.ConceptoAportacionesMutualidadesPrevisionSocial != null)
            {
                convenio.WithConceptoAportacionesMutualidadesPrevisionSocial(RepositoryFactory.GetById<ConceptoSalarialConvenio>(convenioDto.ConceptoAportacionesMutualidadesPrevisionSocial.Id));
            }

            if (convenioDto.ConceptoDetraccionesDerechosPasivosMutualidades != null)
            {
                convenio.WithConceptoDetraccionesDerechosPasivosMutualidades(RepositoryFactory.GetById<ConceptoSalarialConvenio>(convenioDto.ConceptoDetraccionesDerechosPasivosMutualidades.Id));
            }

            // When the DTO carries no category list at all, the convenio's categories are left
            // untouched, with no deletes or additions.
            if (convenioDto.Categorias != null)
            {
                IList<int> catIds = convenio.Categorias.Where(c => (c.Id != 0) && convenioDto.Categorias.All(cdto => cdto.Id != c.Id)).Select(c => c.Id).ToList();
                foreach (int id in catIds)
                {
                    RepositoryFactory.Delete<Categoria>(id);
                }

                foreach (CategoriaDto catDto in convenioDto.Categorias.Where(c => c.Id == 0))
                {
                    // New categories are built by the category service from the convenio and the
                    // DTO, then attached to the convenio's collection.
                    Categoria cat = ConveniosCloner.CategoriaService.PublicEntityFromDto(convenio, catDto);
                    convenio.Categorias.Add(cat);
                }

                foreach (var catDtoAntigua in convenioDto.Categorias.Where(c => c.Id != 0))
                {
                    // Existing categories are updated only when the service is a CategoriaService,
                    // since EntityFromDtoAux is reached through that concrete type.
                    var categoriaService = ConveniosCloner.CategoriaService as CategoriaService;
                    if (categoriaService != null)
                    {
                        var categoria = convenio.Categorias.Where(x => x.Id == catDtoAntigua.Id).First();
                        Categoria cat = categoriaService.EntityFromDtoAux(catDtoAntigua, categoria);
                    }
                }

            }
        }

        private void FillLineasGarantiasIt(GarantiaIT garantia, GarantiaItDto garantiaItDto)
        {
            // Ids are snapshotted first; each existing line whose Id is absent from the DTO lines
            // is deleted.
            IList<int> existingIds = garantia.Lineas.Select(x => x.Id).ToList();
            foreach (var id in existingIds)
            {
                if (!garantiaItDto.Lineas.Select(x => x.Id).Contains(id))
                {
                    RepositoryFactory.Delete<LineaGarantiaIt>(id);
                }
            }

            foreach (var lineaGarantiaItDto in garantiaItDto.Lineas)
            {
                // The line takes the garantía's TipoImporte before copying, so the property
                // replicator writes the parent's type into the entity.
                lineaGarantiaItDto.TipoImporte = garantiaItDto.TipoImporte;
                if (lineaGarantiaItDto.IsNew)
                {
                    LineaGarantiaIt lineaGarantiaIt = null;
                    // New lines are built with the garantía's TipoImporte, filled from the DTO,
                    // given their Formula by property name, added to the garantía and then linked
                    // to their concept.
                    lineaGarantiaIt = ConvenioFactory.CreateLineaGarantiaIt(garantiaItDto.TipoImporte);

                    lineaGarantiaIt = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<LineaGarantiaIt, LineaGarantiaItDto>(lineaGarantiaIt, lineaGarantiaItDto);
                    lineaGarantiaIt.Formula = this.CopyReference<LineaGarantiaIt, LineaGarantiaItDto, Formula>(lineaGarantiaIt, lineaGarantiaItDto, "Formula");
                    garantia.Lineas.Add(lineaGarantiaIt);

                    FillConceptoPagasGarantias(lineaGarantiaIt, lineaGarantiaItDto);
                }
                else
                {
                    // Existing lines are reloaded from the repository by Id rather than taken from
                    // garantia.Lineas; if none is found the DTO line is skipped.
                    LineaGarantiaIt lineaGarantiaIt = RepositoryFactory.GetById<LineaGarantiaIt>(lineaGarantiaItDto.Id);
                    if (lineaGarantiaIt != null)
                    {
                        lineaGarantiaIt = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<LineaGarantiaIt, LineaGarantiaItDto>(lineaGarantiaIt, lineaGarantiaItDto);
                        lineaGarantiaIt.Formula = this.CopyReference<LineaGarantiaIt, LineaGarantiaItDto, Formula>(lineaGarantiaIt, lineaGarantiaItDto, "Formula");
                        FillConceptoPagasGarantias(lineaGarantiaIt, lineaGarantiaItDto);
                    }
                }
            }
        }

        private void FillConceptoPagasGarantias(LineaGarantiaIt lineaGarantiaIt, LineaGarantiaItDto lineaGarantiaItDto)
        {
            // Without a ConceptoPagasGarantiasId the line keeps whatever concept it already has;
            // it is not cleared.
            if (!lineaGarantiaItDto.ConceptoPagasGarantiasId.HasValue)
            {
                return;
            }
            else
                lineaGarantiaIt.WithConceptoPagasGarantias(RepositoryFactory.GetById<ConceptosPagasGarantias>(lineaGarantiaItDto.ConceptoPagasGarantiasId.Value));
        }

        private void FillConceptoSalarialPropiedades(ConceptoSalarial conceptoSalarial, ConceptoSalarialDto conceptoSalarialDto)
        {
            // OtrasRetribucionesClaveL is resolved through CopyReference by property name;
            // ConceptoCRA is cleared when the DTO reference is null or has Id 0, and loaded by Id
            // otherwise.
            conceptoSalarial.OtrasRetribucionesClaveL = CopyReference<ConceptoSalarial, ConceptoSalarialDto, SubClavePercepcionIrpf>(conceptoSalarial, conceptoSalarialDto, "OtrasRetribucionesClaveL");
            conceptoSalarial.ConceptoCRA = conceptoSalarialDto.ConceptoCRA != null && conceptoSalarialDto.ConceptoCRA.Id != 0 ? RepositoryFactory.GetById<ConceptoCRA>(conceptoSalarialDto.ConceptoCRA.Id) : null;
        }

        private ConceptosPagasGarantias FillConceptoSalarial(ConceptosPagasGarantiasDto dto)
        {
            // A null DTO maps to a null reference, which lets callers clear a tariff reference.
            if (dto == null) return null;
            return RepositoryFactory.GetById<ConceptosPagasGarantias>(dto.Id);
        }

        private void FillBanco(CuentaBanco cuentaBanco, CuentaBancoDto cuentaBancoDto)
        {
            // Three cases: DTO bank null while the account has one removes it, a DTO bank loads
            // and sets it by Id, and both null change nothing.
            if (cuentaBancoDto.Banco == null && cuentaBanco.Banco != null)
            {
                cuentaBanco.WithoutBanco();
            }
            else if (cuentaBancoDto.Banco != null)
            {
                cuentaBanco.WithBanco(RepositoryFactory.GetById<Banco>(cuentaBancoDto.Banco.Id));
            }
        }

        private void FillDepartamentos(Departamento departamento, DepartamentoDto departamentoDto)
        {

        }
    }
}
