/*
 * Maps an edited worker file (FichaDto) onto its Ficha entity, rebuilding each section from the
 * DTO. The mapping first warns the user when the contribution tariff changes on a file that
 * already has payrolls. It then copies scalar values, replaces identification, contract and IRPF
 * data, and syncs the optional salary-concept and parameter sections. It also syncs the extra-pay
 * and department collections through EntitiesFromDtos and hands variations to a binder. Salary
 * concepts are matched by their master concept Codigo, and their associated concepts are merged
 * recursively by the same key.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Factories;
using Ralrolio.Evolution.Laboral.Application.Binders.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Core.Presentation.Helpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        private void GetFichaFromFichaDto(Ficha result, FichaDto fichaDto, TrabajadorDto trabajadorDto = null, Trabajador trabajador = null)
        {
                    // This must run before the property copy and the contract replacement below,
                    // because it compares the DTO tariff with the tariff still held by the entity;
                    // afterwards the two would always be equal.
                    CambioDeGrupoDeTarifa(result, fichaDto);
                    result = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(result, fichaDto);
            
                    result.DatosIdentificacion = GetDatosIdentificacionFromDatosIdentificacionDto(fichaDto.DatosIdentificacion, false);
                    result.DatosContrato = GetDatosContratoFromDatosContratoDto(fichaDto.DatosContrato, false);
                    // The IRPF data is built from the DTO together with the file's Id and then
                    // attached through WithDatosIrpf rather than assigned.
                    result.WithDatosIrpf(FillDatosIrpf(fichaDto.DatosIrpf, fichaDto.Id, true));

                    // When the DTO carries no salary-concept section, the entity keeps whatever it
                    // already has.
                    if (fichaDto.DatosConceptosSalariales != null)
                    {
                        result.WithDatosConceptosSalariales(GetDatosConceptosSalarialesTrabajador(fichaDto.DatosConceptosSalariales));
                    }

                    // As with salary concepts, a null parameters section leaves the existing
                    // entity data unchanged.
                    if (fichaDto.DatosParametros != null)
                    {
                        result.WithDatosParametros(GetDatosParametrosFromDatosParametrosDto(fichaDto.DatosParametros));                        
                    }

                    // The factory, add method and fill method are passed as delegates, so one
                    // generic routine can sync both the extra-pay and the department collections.
                    EntitiesFromDtos(result.PagasExtra, fichaDto.PagasExtra, TrabajadorFactory.CreatePagaExtra, result.AddPagaExtra, FillPagaExtra, true, null, false);

                    EntitiesFromDtos(result.Departamentos, fichaDto.Departamentos, DepartamentoFactory.CreateDepartamentoAsociado, result.AddDepartamento, FillDepartamentoAsociado, false, null, false);

                    result.DatosAntiguedad = ContratoService.EntityDatosAntiguedadFromDto(fichaDto.DatosAntiguedad);

                    // The original Trabajador, which defaults to null, is passed on with the DTO
                    // and the updated file so the binder can work out variations.
                    VariacionesBinder.ActualizarVariaciones(fichaDto, result, trabajador);
        }

        /// <summary>
        /// Comprueba si se ha cambiado la Tarifa de Cotización del Trabajador, en cuyo caso avisa al Usuario.
        /// </summary>
        private void CambioDeGrupoDeTarifa(Ficha result, FichaDto fichaDto)
        {
            // An Id of 0 marks a file that has not been saved, which cannot have payrolls, so the
            // repository query is skipped.
            if (result.Id != 0 && fichaDto.DatosContrato.Tarifa != result.DatosContrato.Tarifa)
            {
                // Only payroll Ids are projected, because the check needs just the count.
                IList<int> numeroNomina = RepositoryFactory.GetAll<Nomina>().Where(n => n.Ficha.Id == result.Id).Select(n => n.Id).ToList();
                // Example: file 15 moves to another tariff and has two payrolls, so the count is 2
                // and the notice is shown. Showing the notice does not stop the mapping that
                // follows.
                if (numeroNomina.Count > 0)
                {
                    DisplayMessagesHelper.ShowNotificationCustom(ResourceProviderFactory.TranslateLabel("Atencion"), ResourceProviderFactory.TranslateLabel("TarifaCambiadaConNominasCalculadas"), true);
                }
            }
        }

        private DatosConceptosSalarialesTrabajador GetDatosConceptosSalarialesTrabajador(DatosConceptosSalarialesTrabajadorDto datosConceptosSalariales)
        {
            // A new DTO gets a fresh entity from the factory; otherwise the stored entity is
            // loaded by Id and updated in place.
            var result = datosConceptosSalariales.IsNew ? TrabajadorFactory.CreateDatosConceptosSalarialesTrabajador() : RepositoryFactory.GetById<DatosConceptosSalarialesTrabajador>(datosConceptosSalariales.Id);

            result = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(result, datosConceptosSalariales);

            EntitiesFromDtos(result.ConceptosSalarialesTrabajador, datosConceptosSalariales.ConceptosSalarialesTrabajador, TrabajadorFactory.CreateConceptoSalarialTrabajador, result.AddConceptoSalarialTrabajador, FillConceptosSalarialesAsociados, true, null, false);
                                     
            // After the collection sync, each DTO concept is matched to an entity concept by
            // master Codigo, and the first match gets the amounts and references written again.
            foreach (var cDto in datosConceptosSalariales.ConceptosSalarialesTrabajador)
            {
                if (cDto != null && cDto.ConceptoSalarialMaestro != null)
                {
                    var concepto = result.ConceptosSalarialesTrabajador.Where(e => e.ConceptoSalarialMaestro.Codigo.Equals(cDto.ConceptoSalarialMaestro.Codigo)).FirstOrDefault();
                    if (concepto != null)
                    {
                        concepto.ImporteReducido = cDto.ImporteReducido;
                        concepto.ImporteInformado = cDto.Importe;
                        // References are copied by property name, reading the DTO's reference into
                        // the entity concept.
                        concepto.ConceptoSalarialMaestro = CopyReference<ConceptoSalarialTrabajador, ConceptoSalarialTrabajadorDto, ConceptoSalarial>(concepto, cDto, "ConceptoSalarialMaestro");
                        concepto.Formula = CopyReference<ConceptoSalarialTrabajador, ConceptoSalarialTrabajadorDto, Formula>(concepto, cDto, "Formula");

                        // An associated concept takes on the characteristics of the top-level
                        // concept with the same Codigo. Example: if concept A lists B as
                        // associated and B also appears at top level, A's copy of B mirrors the
                        // top-level B.
                        if (concepto.ConceptosAsociados != null && concepto.ConceptosAsociados.Count > 0)
                        {
                            for (int i = 0; i < concepto.ConceptosAsociados.Count; i++)
                            {
                                var asociado = concepto.ConceptosAsociados[i];
                                var conceptoAuxiliar = result.ConceptosSalarialesTrabajador.Where(e => e.ConceptoSalarialMaestro.Codigo.Equals(asociado.ConceptoSalarialMaestro.Codigo)).FirstOrDefault();
                                if (conceptoAuxiliar != null)
                                    asociado.CopiarCaracteristicas(conceptoAuxiliar, false);
                            }
                        }
                    }
                }
            }

            return result;
        }
        
        /// <summary>
        /// Runs a recursive three-way merge of associated concepts keyed by master Codigo. Example:
        /// entity codes {1,2} and DTO codes {2,3} give removal {1}, a recursive update of {2}, and
        /// creation of {3}.
        /// </summary>
        private void FillConceptosSalarialesAsociados(ConceptoSalarialTrabajador conceptoSalarialTrabajador, ConceptoSalarialTrabajadorDto conceptoSalarialTrabajadorDto)
        {
            conceptoSalarialTrabajador = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(conceptoSalarialTrabajador, conceptoSalarialTrabajadorDto, true);

            // The master concept is reloaded from the repository by Id instead of being taken from
            // the DTO object.
            if (conceptoSalarialTrabajadorDto.ConceptoSalarialMaestro != null)
                conceptoSalarialTrabajador.WithConceptoSalarial(RepositoryFactory.GetById<ConceptoSalarial>(conceptoSalarialTrabajadorDto.ConceptoSalarialMaestro.Id));

            conceptoSalarialTrabajador.ImporteInformado = conceptoSalarialTrabajadorDto.Importe;
            conceptoSalarialTrabajador.ClaveCalculo = conceptoSalarialTrabajadorDto.ClaveCalculo;
            conceptoSalarialTrabajador.Formula = CopyReference<ConceptoSalarialTrabajador, ConceptoSalarialTrabajadorDto, Formula>(conceptoSalarialTrabajador, conceptoSalarialTrabajadorDto, "Formula");

            // Every associated DTO and entity concept needs a non-null ConceptoSalarialMaestro,
            // since Codigo is read unguarded.
            var codigosAsociadosDto = conceptoSalarialTrabajadorDto.ConceptosAsociados.Select(c => c.ConceptoSalarialMaestro.Codigo).ToList();
            var codigosAsociados = conceptoSalarialTrabajador.ConceptosAsociados.Select(c => c.ConceptoSalarialMaestro.Codigo).ToList();

            // Both code lists are captured before any removal, so the common and new sets below
            // still reflect the original entity contents.
            var eliminar = codigosAsociados.Where(c => !codigosAsociadosDto.Contains(c)).ToList();

            foreach (var codigo in eliminar)
            {
                var asociado = conceptoSalarialTrabajador.ConceptosAsociados.Where(c => c.ConceptoSalarialMaestro.Codigo.Equals(codigo)).FirstOrDefault();
                conceptoSalarialTrabajador.ConceptosAsociados.Remove(asociado);
            }

            var comunes = codigosAsociados.Where(c => codigosAsociadosDto.Contains(c)).ToList();

            foreach (var codigo in comunes)
            {
                var dtoAsociado = conceptoSalarialTrabajadorDto.ConceptosAsociados.Where(c => c.ConceptoSalarialMaestro.Codigo.Equals(codigo)).FirstOrDefault();
                var asociado = conceptoSalarialTrabajador.ConceptosAsociados.Where(c => c.ConceptoSalarialMaestro.Codigo.Equals(codigo)).FirstOrDefault();
                // The recursion continues until a level has no associated concepts.
                FillConceptosSalarialesAsociados(asociado, dtoAsociado);
            }

            var añadirDtoAEntidad = codigosAsociadosDto.Where(c => !codigosAsociados.Contains(c)).ToList();

            foreach (var codigo in añadirDtoAEntidad)
            {
                var dtoAsociado = conceptoSalarialTrabajadorDto.ConceptosAsociados.Where(c => c.ConceptoSalarialMaestro.Codigo.Equals(codigo)).FirstOrDefault();
                // A new associated concept is filled, including its own nested associations,
                // before it is attached.
                var nuevoConcepto = TrabajadorFactory.CreateConceptoSalarialTrabajador();
                FillConceptosSalarialesAsociados(nuevoConcepto, dtoAsociado);
                conceptoSalarialTrabajador.AddConceptoAsociado(nuevoConcepto);
            }
        }

        /// <summary>
        /// Only the department reference is synced. A null DTO department clears it; otherwise the
        /// entity is loaded by Id.
        /// </summary>
        private void FillDepartamentoAsociado(DepartamentoAsociado conceptoSalarialTrabajador, DepartamentoAsociadoDto conceptoSalarialTrabajadorDto)
        {
            conceptoSalarialTrabajador.Departamento = conceptoSalarialTrabajadorDto.Departamento == null ? null : RepositoryFactory.GetById<Departamento>(conceptoSalarialTrabajadorDto.Departamento.Id);
        }
    }
}
