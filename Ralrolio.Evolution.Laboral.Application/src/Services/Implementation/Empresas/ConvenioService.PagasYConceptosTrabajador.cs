/*
 * Rebuilds a worker record's extra-pay instalments and salary concepts from the agreement category
 * that applies at the worker's workplace. Both update methods take the same flags. The first gates
 * the whole update. The "no informados trabajador" flag decides whether entries the worker lacks
 * may be added. The "mantener no informados" flag keeps worker values that the category leaves
 * empty. The "mayor cuantía" flag keeps worker amounts that exceed the category's. Each method
 * builds a fresh list of entries and then swaps it into the worker's collection, and the concept
 * path builds each entry through CreateConceptoSalarialTrabajador.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        
        private void ActualizarDatosPagasExtrasTrabajador(bool actualizarDatosPagasExtrasTrabajador, bool actualizarDatosNoInformadosTrabajador, bool mantenerDatosTrabajadorNoInformadosCategoria, bool mantenerImportesMayorCuantiaCategoria, Categoria categoriaConvenioCentro, Ficha ficha)
        {
            if (actualizarDatosPagasExtrasTrabajador)
            {
                IList<PagaExtraTrabajador> pagasExtras = new List<PagaExtraTrabajador>();

                if (categoriaConvenioCentro != null)
                {
                    // The vacation calculation key is copied whenever a category exists, even when
                    // the checks below decide to keep the worker's own vacation amount.
                    ficha.ClaveCalculoVacaciones = categoriaConvenioCentro.ClaveCalculoVacaciones;
                    // The worker's vacation amount is kept only when keeping larger amounts is on
                    // and both amounts are set with the worker's higher. For example, a worker
                    // amount of 900 against a category amount of 800 stays at 900.
                    if (!mantenerImportesMayorCuantiaCategoria || !(ficha.ImporteFijoVacaciones > categoriaConvenioCentro.ImporteFijoVacaciones && ficha.ImporteFijoVacaciones != null && categoriaConvenioCentro.ImporteFijoVacaciones != null))
                    {
                        // A missing category amount does not clear the worker's amount when values
                        // the category leaves empty are to be kept.
                        if (!(categoriaConvenioCentro.ImporteFijoVacaciones == null && mantenerDatosTrabajadorNoInformadosCategoria))
                        {
                            ficha.ImporteFijoVacaciones = categoriaConvenioCentro.ImporteFijoVacaciones;
                            ficha.ClaveCalculoVacaciones = categoriaConvenioCentro.ClaveCalculoVacaciones;
                        }
                        else ficha.ImporteFijoVacaciones = ficha.ImporteFijoVacaciones;
                    }
                }

                // The worker's agreement at the workplace supplies the instalment list; without
                // one, instalments are left as they are.
                var convenioEmpresa = ficha.DatosIdentificacion.CentroTrabajo.Convenios.Where(x => x.Id == ficha.DatosIdentificacion.ConvenioColectivo.Id).FirstOrDefault();

                if (convenioEmpresa != null)
                {
                    // Each instalment of the workplace agreement yields one candidate worker
                    // instalment, so instalments the agreement lacks are dropped from the worker.
                    foreach (var pagaExtraCentro in ((Convenio)convenioEmpresa).PagasExtra)
                    {
                        bool insertarPagaExtra = true;                      

                        // The category's own setting for this instalment is matched on the
                        // agreement instalment id. Without a category there is no override.
                        var pagaExtraCategoria = categoriaConvenioCentro != null ? categoriaConvenioCentro.PagasExtra.Where(x => x.PagaExtra.Id == pagaExtraCentro.Id).FirstOrDefault() : null;
                        var pagaExtraTrabajador = TrabajadorFactory.CreatePagaExtra(ficha, pagaExtraCentro);
                        // The old instalment is the one made from the same agreement instalment.
                        var pagaExtraTrabajadorOld = ficha.PagasExtra.Where(x => x.PagaExtraCentro.Id == pagaExtraCentro.Id).FirstOrDefault();

                        if (pagaExtraCategoria != null)
                        {
                            if (pagaExtraCategoria.ClaveCalculo != null)
                            {
                                pagaExtraTrabajador.AssignClaveCalculo(pagaExtraCategoria.ClaveCalculo.Value);
                            }
                            // Both amounts are overwritten even when the category leaves them
                            // null, so the worker's values can only come back through the keep
                            // rules below.
                            pagaExtraTrabajador.ImporteFijo = pagaExtraCategoria.Importe;
                            pagaExtraTrabajador.ImporteFijoProrrata = pagaExtraCategoria.ImporteProrrata;
                        }

                        if (mantenerImportesMayorCuantiaCategoria && pagaExtraTrabajadorOld != null)
                        {
                            // The key must be taken before the next line replaces the amount,
                            // because it compares against the new amount still unchanged. With new
                            // 500 and old 600, the old key and 600 are kept. A null on either side
                            // makes the lifted comparison false, so the new value stays.
                            if (pagaExtraTrabajador.ImporteFijo != null && pagaExtraTrabajadorOld.ImporteFijo > pagaExtraTrabajador.ImporteFijo) pagaExtraTrabajador.AssignClaveCalculo(pagaExtraTrabajadorOld.ClaveCalculo.Value);
                            pagaExtraTrabajador.ImporteFijo = pagaExtraTrabajador.ImporteFijo != null && pagaExtraTrabajadorOld.ImporteFijo > pagaExtraTrabajador.ImporteFijo ? pagaExtraTrabajadorOld.ImporteFijo : pagaExtraTrabajador.ImporteFijo;
                            pagaExtraTrabajador.ImporteFijoProrrata = pagaExtraTrabajador.ImporteFijoProrrata != null && pagaExtraTrabajadorOld.ImporteFijoProrrata > pagaExtraTrabajador.ImporteFijoProrrata ? pagaExtraTrabajadorOld.ImporteFijoProrrata : pagaExtraTrabajador.ImporteFijoProrrata;
                            // An old instalment keyed P or Proporcion keeps its key and both
                            // amounts whatever the comparison above gave.
                            if (pagaExtraTrabajadorOld.ClaveCalculo != null && (pagaExtraTrabajadorOld.ClaveCalculo == ClaveCalculo.P || pagaExtraTrabajadorOld.ClaveCalculo == ClaveCalculo.Proporcion))
                            {
                                pagaExtraTrabajador.AssignClaveCalculo(pagaExtraTrabajadorOld.ClaveCalculo.Value);
                                pagaExtraTrabajador.ImporteFijo = pagaExtraTrabajadorOld.ImporteFijo;
                                pagaExtraTrabajador.ImporteFijoProrrata = pagaExtraTrabajadorOld.ImporteFijoProrrata;
                            }
                        }

                        if (mantenerDatosTrabajadorNoInformadosCategoria)
                        {
                            if (pagaExtraTrabajadorOld != null)
                            {
                                // Only fields still null after the category and larger-amount
                                // steps are filled from the worker's previous instalment.
                                if (pagaExtraTrabajador.ClaveCalculo == null && pagaExtraTrabajadorOld.ClaveCalculo != null) pagaExtraTrabajador.AssignClaveCalculo(pagaExtraTrabajadorOld.ClaveCalculo.Value);
                                if (pagaExtraTrabajador.ImporteFijo == null) pagaExtraTrabajador.ImporteFijo = pagaExtraTrabajadorOld.ImporteFijo;
                                if (pagaExtraTrabajador.ImporteFijoProrrata == null) pagaExtraTrabajador.ImporteFijoProrrata = pagaExtraTrabajadorOld.ImporteFijoProrrata;
                                if (pagaExtraTrabajador.DistribucionPagasExtra == null && pagaExtraTrabajadorOld.DistribucionPagasExtra != null) pagaExtraTrabajador.WithDistribucionPaga(pagaExtraTrabajadorOld.DistribucionPagasExtra.Value);
                            }
                        }

                        if (!actualizarDatosNoInformadosTrabajador)
                        {
                            // When adding missing entries is off, only instalments the worker
                            // already had survive, so new agreement instalments are not added.
                            insertarPagaExtra = ficha.PagasExtra.Any(x => x.PagaExtraCentro.Id == pagaExtraCentro.Id);
                        }

                        if (insertarPagaExtra)
                        {
                            // Discount days belong to the worker, not the agreement, so they are
                            // cloned onto the new instalment from the old one.
                            if (pagaExtraTrabajadorOld != null && pagaExtraTrabajadorOld.DiasDescuentoPagaExtra != null && pagaExtraTrabajadorOld.DiasDescuentoPagaExtra.Count > 0)
                            {
                                foreach (var diasDescuento in pagaExtraTrabajadorOld.DiasDescuentoPagaExtra)
                                {
                                    pagaExtraTrabajador.AddDiaDescuentoPagaExtra(diasDescuento.Clone());
                                }
                            }

                            pagasExtras.Add(pagaExtraTrabajador);
                        }    
                    }

                    // The worker's instalments are replaced only when at least one was collected.
                    // An agreement with no instalments, or a run where none passed the filter,
                    // leaves them untouched.
                    if (pagasExtras != null && pagasExtras.Count > 0)
                    {
                        ficha.PagasExtra.Clear();
                        foreach (var pagaExtraTrabajador in pagasExtras) ficha.AddPagaExtra(pagaExtraTrabajador);
                    }
                }
            }
        }

        
        /// <summary>
        /// Requires categoriaConvenioCentro to be non-null whenever the update flag is set, since
        /// its concept list is read directly.
        /// </summary>
        public void ActualizarDatosConceptosSalarialesTrabajador(bool actualizarDatosConceptosSalarialesTrabajador, bool actualizarDatosNoInformadosTrabajador, bool mantenerDatosTrabajadorNoInformadosCategoria, bool mantenerImportesMayorCuantiaCategoria, Categoria categoriaConvenioCentro, Ficha ficha)
        {
            if (actualizarDatosConceptosSalarialesTrabajador)
            {
                IList<ConceptoSalarialTrabajador> conceptosSalarialesTrabajador = new List<ConceptoSalarialTrabajador>();

                foreach (var conceptoSalarialcategoria in categoriaConvenioCentro.ConceptosSalariales)
                {
                    bool insertarConceptoSalarial = true;
                    // No reduction percentage is passed, so every concept built here ends with
                    // ImporteReducido null.
                    var conceptoSalarialTrabajador = TrabajadorFactory.CreateConceptoSalarialTrabajador().SetDietas(conceptoSalarialcategoria.ConceptoSalarial);
                    conceptoSalarialTrabajador = CreateConceptoSalarialTrabajador(conceptoSalarialcategoria, conceptoSalarialTrabajador);

                    if (!actualizarDatosNoInformadosTrabajador)
                    {
                        insertarConceptoSalarial = ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Any(x => x.ConceptoSalarial.Id == conceptoSalarialcategoria.ConceptoSalarial.Id);
                    }

                    if (insertarConceptoSalarial)
                    {
                        if(mantenerImportesMayorCuantiaCategoria)
                        {
                            var conceptoSalarialTrabajadorAntiguo = ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoSalarial.Id == conceptoSalarialcategoria.ConceptoSalarial.Id).FirstOrDefault();
                            // Compares the worker's informed amount with the category amount. For
                            // example, category 100 and worker 120 gives 120, while a worker 90
                            // leaves 100.
                            if (conceptoSalarialTrabajadorAntiguo != null && conceptoSalarialTrabajadorAntiguo.ImporteInformado > conceptoSalarialcategoria.Importe) conceptoSalarialTrabajador.ImporteInformado = conceptoSalarialTrabajadorAntiguo.ImporteInformado;
                        }

                        conceptosSalarialesTrabajador.Add(conceptoSalarialTrabajador);
                    }
                }

                if (mantenerDatosTrabajadorNoInformadosCategoria)
                {
                    // Worker concepts absent from the category are carried over as the same
                    // objects, not copies. The list holds them, so clearing the collection below
                    // does not lose them.
                    foreach (var conceptoSalarial in ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador)
                    {
                        if (!categoriaConvenioCentro.ConceptosSalariales.Any(x => x.ConceptoSalarial.Id == conceptoSalarial.ConceptoSalarial.Id)) conceptosSalarialesTrabajador.Add(conceptoSalarial);
                    }
                }

                // Unlike the instalment path, the replacement always happens. A category with no
                // concepts and the keep flag off leaves the worker with none.
                ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Clear();
                foreach (var conceptoSalarialTrabajador in conceptosSalarialesTrabajador) ficha.DatosConceptosSalariales.AddConceptoSalarialTrabajador(conceptoSalarialTrabajador);
            }
        }

        
        /// <summary>
        /// Builds a worker concept from a category concept and returns the instance it was given
        /// after the property copy.
        /// </summary>
        private ConceptoSalarialTrabajador CreateConceptoSalarialTrabajador(ConceptoSalarialCategoria conceptoSalarialcategoria, ConceptoSalarialTrabajador conceptoSalarialTrabajador, decimal? porcentajeReduccionSalarios = null)
        {
            // Properties of the master concept overwrite those on the target first, so the
            // category-specific key and amount set below take precedence.
            conceptoSalarialTrabajador = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(conceptoSalarialTrabajador, conceptoSalarialcategoria.ConceptoSalarial, overwriteProperty: true);

            if (conceptoSalarialcategoria.ConceptoSalarial != null)
            {
                conceptoSalarialTrabajador.WithConceptoSalarial(conceptoSalarialcategoria.ConceptoSalarial);
            }

            // Key and informed amount always come from the category, even when it leaves them
            // null.
            conceptoSalarialTrabajador.ClaveCalculo = conceptoSalarialcategoria.ClaveCalculo;
            conceptoSalarialTrabajador.ImporteInformado = conceptoSalarialcategoria.Importe;
            // The reduced amount is a percentage of the informed amount rounded to three decimals.
            // For example, 1000 at 12.5 gives 1000 * 12.5 / 100 = 125.000. A missing or
            // non-positive percentage clears it to null.
            if (porcentajeReduccionSalarios.HasValue && porcentajeReduccionSalarios.Value > 0) conceptoSalarialTrabajador.ImporteReducido = (conceptoSalarialTrabajador.ImporteInformado * porcentajeReduccionSalarios.Value/100).Redondear(3);
            else conceptoSalarialTrabajador.ImporteReducido = null;

            // When the category has no associated list, the target's existing associated concepts
            // stay as they were.
            if (conceptoSalarialcategoria.ConceptosAsociados != null)
            {
                IList<ConceptoSalarialTrabajador> conceptosAsociados = new List<ConceptoSalarialTrabajador>();

                foreach (var conceptoSalarialCategoriaClon in conceptoSalarialcategoria.ConceptosAsociados)
                {
                    // Associated concepts receive only the master concept's properties and link,
                    // with no key or amount from the category.
                    var conceptoSalarialCategoria = TrabajadorFactory.CreateConceptoSalarialTrabajador().SetDietas(conceptoSalarialCategoriaClon.ConceptoSalarial);
                    conceptoSalarialCategoria = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(conceptoSalarialCategoria, conceptoSalarialCategoriaClon.ConceptoSalarial, overwriteProperty: true);

                    if (conceptoSalarialCategoriaClon.ConceptoSalarial != null)
                    {
                        conceptoSalarialCategoria.WithConceptoSalarial(conceptoSalarialCategoriaClon.ConceptoSalarial);
                    }

                    conceptosAsociados.Add(conceptoSalarialCategoria);
                }

                // The associated list is replaced with a new list rather than appended to.
                conceptoSalarialTrabajador.ConceptosAsociados = new List<ConceptoSalarialTrabajador>(conceptosAsociados);
            }

            return conceptoSalarialTrabajador;
        }

    } 
}
