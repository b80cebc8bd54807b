/*
 * Rebuilds the salary concepts, variation concepts and extra-pay settings for an arrears
 * calculation. The main method takes the included concepts first, then copies extra-pay settings
 * from the worker record that covers the arrears accrual month. It then reloads the concepts from
 * the source that the arrears criterion selects. Last, it removes excluded concepts and runs the
 * collective-agreement-account and absorption treatments. All steps read and write the shared
 * ConceptosSalariales, ConceptosVariaciones and PagasExtra state. Separately from the criterion,
 * any positive BrutoCotizableAtraso is added as a base-salary concept.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        #region Reemplazar Conceptos Salariales
        /// <summary>
        /// Does nothing criterion-based when CriterioCalculoAtraso is null or AtrasoManual, but the
        /// BrutoCotizableAtraso step at the end still runs in every case.
        /// </summary>
        private void ReemplazarConceptosSalarialesPorCriterioCalculoAtraso()
        {
            if (CriterioCalculoAtraso != null)
            {
                if (CriterioCalculoAtraso.Value != CriterioDeCalculoEnum.AtrasoManual)
                {
                    Ficha ficha = null;
                    IList<ConceptoSalarialTrabajador> conceptosSalarialesTrabajador = null;

                    // Included concepts replace both ConceptosSalariales and ConceptosVariaciones
                    // before the criterion switch, so the switch works on the already narrowed
                    // lists.
                    if (ConceptosIncluidosExcluidos.Any(x => x.IsIncluded()))
                    {
                        var conceptosIncluidos = ConceptosIncluidosExcluidos.Where(x => x.IsIncluded()).ToList();

                        ConceptosSalariales = ObtenerConceptosIncluidos(conceptosIncluidos);
                        ConceptosVariaciones = ObtenerConceptosVariacionesIncluidos(conceptosIncluidos);

                        // With this flag set, each concept missing from the included list is
                        // marked excluded and each included one is unmarked. The exclusion step
                        // after the switch then strips the marked concepts.
                        if (AbonarConceptosSalarialesNoExistentesConAnterioridad)
                            foreach (var con in ConceptosIncluidosExcluidos)
                            {
                                var noEsta = !conceptosIncluidos.Any(x => x.Codigo == con.Codigo);
                                con.SetExcluir(noEsta);                                
                            }
                    }

                    if (PagasExtra != null)
                    {
                        // PeriodoDevengoAtraso must have a value. The worker record is looked up
                        // for the whole calendar month containing it, from the first day to the
                        // last.
                        ficha = Trabajador.GetFichaDelPeriodo(PeriodoDevengoAtraso.Value.StartOfMonth(), PeriodoDevengoAtraso.Value.EndOfMonth());

                        foreach (var paga in PagasExtra)
                        {
                            // Matches by extra-pay centre code and takes the first hit. Pays with
                            // no match on the period record keep their current settings.
                            var pagaExtraTrabajador = ficha.PagasExtra.Where(x => x.PagaExtraCentro.Codigo == paga.PagaExtraCentro.Codigo).FirstOrDefault();

                            if (pagaExtraTrabajador != null)
                            {
                                paga.ImporteFijo = pagaExtraTrabajador.ImporteFijo;
                                paga.ImporteFijoProrrata = pagaExtraTrabajador.ImporteFijoProrrata;
                                paga.WithClaveCalculo(pagaExtraTrabajador.ClaveCalculo);
                                paga.DistribucionPagasExtra = pagaExtraTrabajador.DistribucionPagasExtra;
                            }
                        }
                    }

                    switch (CriterioCalculoAtraso.Value)
                    {
                        case CriterioDeCalculoEnum.ComparacionDeCalculosConFichaDelTrabajador:
                            // Takes the concepts, seniority data and reduction percentage from the
                            // worker record of the arrears period, not from the current Ficha.
                            ficha = Trabajador.GetFichaDelPeriodo(PeriodoDevengoAtraso.Value.StartOfMonth(), PeriodoDevengoAtraso.Value.EndOfMonth());
                            conceptosSalarialesTrabajador = ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador;
                            ReemplazarConceptosSalariales(conceptosSalarialesTrabajador, ficha.DatosAntiguedad
                                , ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios, false);
                            break;
                        case CriterioDeCalculoEnum.ComparacionDeCalculosPorCategoriaDelTrabajador:
                            ficha = Trabajador.GetFichaDelPeriodo(PeriodoDevengoAtraso.Value.StartOfMonth(), PeriodoDevengoAtraso.Value.EndOfMonth());
                            decimal? porcentajeReduccionSalario = null;
                            Categoria categoria = null;

                            // The category comes from the arrears-period record. When the current
                            // record has a different category code, a same-coded category is
                            // looked for among the current agreement's categories instead.
                            if (ficha.DatosIdentificacion.CategoriaConvenio != null)
                            {
                                categoria = ficha.DatosIdentificacion.CategoriaConvenio;

                                if (Ficha.DatosIdentificacion.CategoriaConvenio != null &&
                                    Ficha.DatosIdentificacion.CategoriaConvenio.Codigo != categoria.Codigo)
                                {
                                    // The search keeps only categories with the same year and the
                                    // same start month as the period category, the current
                                    // category's code and a different Id, and takes the latest
                                    // FechaInicio. If none is found, the code below falls back to
                                    // the period category.
                                    categoria = Ficha.DatosIdentificacion.ConvenioColectivo.Categorias.Where(x => x.Anyo == ficha.DatosIdentificacion.CategoriaConvenio.Anyo &&
                                    x.FechaInicio.Month == ficha.DatosIdentificacion.CategoriaConvenio.FechaInicio.Month &&
                                        x.Codigo == Ficha.DatosIdentificacion.CategoriaConvenio.Codigo && x.Id != ficha.DatosIdentificacion.CategoriaConvenio.Id).OrderByDescending(x => x.FechaInicio).FirstOrDefault();
                                }

                                // The reduction percentage is set only when the period record has
                                // a category. Otherwise it stays null, and no replacement happens
                                // because categoria is also null.
                                porcentajeReduccionSalario = ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios;

                                if (categoria == null)
                                {
                                    categoria = ficha.DatosIdentificacion.CategoriaConvenio;
                                }
                            }

                            if (categoria != null)
                            {
                                ReemplazarConceptosSalariales(categoria.ConceptosSalariales, categoria.DatosAntiguedad, porcentajeReduccionSalario);
                            }
                            break;
                        case CriterioDeCalculoEnum.IncrementoDelImporteDelConceptoPorPorcentajeDeLaFichaDelTrabajador:
                            // Unlike the comparison criteria, this one reads the current Ficha
                            // rather than the record of the arrears period.
                            conceptosSalarialesTrabajador = Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador;
                            ReemplazarConceptosSalariales(conceptosSalarialesTrabajador, Ficha.DatosAntiguedad
                                , Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios, true);
                            break;
                        case CriterioDeCalculoEnum.IncrementoDelImporteDelConceptoPorPorcentajeSobreImportesCalculados:
                            // Only payrolls of the month whose FechaInicio equals this
                            // calculation's FechaInicio are used. Regular concepts and extra-pay
                            // receipt concepts are replaced in separate calls, with different
                            // flags.
                            var conceptos = NominasDelMes.Where(x => x.FechaInicio == FechaInicio).SelectMany(x => x.ConceptosSalariales).ToList();
                            var conceptosPaga = NominasDelMes.Where(x => x.FechaInicio == FechaInicio).SelectMany(x => x.RecibosPagaExtra).SelectMany(x => x.ConceptosSalariales).ToList();
                            ReemplazarConceptosSalariales(conceptos, Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios, false);
                            ReemplazarConceptosSalariales(conceptosPaga, Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios, true);
                            // Runs after the concept replacement and rewrites the worker's
                            // extra-pay fixed amounts from the amounts calculated in the same
                            // payrolls.
                            ReemplazarImporteProrrata();
                            // Applies only when nothing was replaced and those payrolls have zero
                            // contributed days. The worker concept with master code 2 is then
                            // added with key W and amount 0.001, copying its characteristics, so
                            // the list is no longer empty.
                            if (ConceptosSalariales != null && conceptosSalariales.Count == 0 && NominasDelMes.Where(x => x.FechaInicio == FechaInicio).Sum(x => x.DiasCotizadosAlta) == 0)
                            {
                                var prorratalbase = Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.FirstOrDefault(x => x.ConceptoSalarialMaestro.Codigo == 2);

                                if (prorratalbase != null)
                                {
                                    var conce = TrabajadorFactory.CreateConceptoSalarialTrabajador(prorratalbase.ConceptoSalarialMaestro, ClaveCalculoConceptoSalarial.W, 0.001m, null, null)
                                        .CopiarCaracteristicas(prorratalbase, false);

                                    ConceptosSalariales.Add(conce);
                                }
                            }
                            break;
                        default: break;
                    }

                    // Runs after the switch so that exclusions, including those marked when
                    // AbonarConceptosSalarialesNoExistentesConAnterioridad is set, apply to
                    // whatever the criterion loaded.
                    if (ConceptosIncluidosExcluidos.Any(x => x.IsExcluded()))
                    {
                        ConceptosSalariales = EliminarConceptosExcluidos(ConceptosIncluidosExcluidos.Where(x => x.IsExcluded()).ToList());
                        ConceptosVariaciones = EliminarConceptosVariacionesExcluidor(ConceptosIncluidosExcluidos.Where(x => x.IsExcluded()).ToList());
                    }

                    // Both treatments are called even when their filtered lists are empty.
                    TratamientoConceptosCtaConvenio(ConceptosIncluidosExcluidos.Where(x => x.IsCuentaConvenio()).ToList());
                    TratamientoConceptosAbsorcion(ConceptosIncluidosExcluidos.Where(x => x.IsAbsorcion()).ToList());
                }
            }

            if (BrutoCotizableAtraso > 0)
            {
                // The concept is looked up by the SalarioBase code. When it is not found, the
                // arrears gross amount is not added.
                var conceptoSalarial = ObtenerConceptoSalarialPorCodigo(ConceptosNominaEnum.SalarioBase.GetIntValue());

                if (conceptoSalarial != null)
                {
                    var conceptoSalarialTrabajador = TrabajadorFactory.CreateConceptoSalarialTrabajador(conceptoSalarial, ClaveCalculoConceptoSalarial.W, BrutoCotizableAtraso, null, null);
                    ConceptosSalariales.Add(conceptoSalarialTrabajador);
                }
            }
        }

        /// <summary>
        /// For each extra-pay amount in this month's payrolls, the matching worker pay gets key K
        /// and new fixed amounts. A pay qualifies only with a non-excluded concept of the same code
        /// and a positive increase percentage.
        /// </summary>
        private void ReemplazarImporteProrrata()
        {
            var prorratas = NominasDelMes.Where(x => x.FechaInicio == FechaInicio).SelectMany(x => x.DatosCalculoNomina.ImportesPagaExtra).ToList();

            if (prorratas != null)
            {
                foreach (var importeProrrataSeleccionada in prorratas)
                {
                    // The concept code is compared as text with the string code of the extra-pay
                    // amount.
                    var prorrataAplicada = ConceptosIncluidosExcluidos.Where(x => x.Codigo.ToString() == importeProrrataSeleccionada.Codigo && x.IsExcluded() == false).FirstOrDefault();

                    if (prorrataAplicada != null)
                    {
                        PagaExtraTrabajador pagaTrabajador = Ficha.PagasExtra.Where(x => x.PagaExtraCentro.Codigo == importeProrrataSeleccionada.Codigo).FirstOrDefault();

                        if (pagaTrabajador != null)
                        {
                            decimal? importeProrrata = null;
                            decimal? importeMensualizado = null;
                            var porcentajeIncremento = prorrataAplicada.GetPorcentajeIncremento();

                            if (porcentajeIncremento != null && porcentajeIncremento > 0)
                            {
                                // Both amounts are raised by the percentage and rounded. For
                                // example, 100 prorated at a 5% increase gives 100 × 1.05 = 105.
                                importeProrrata = (importeProrrataSeleccionada.ImporteProrrateado * (1 + porcentajeIncremento.Value / 100)).Redondear();
                                importeMensualizado = (importeProrrataSeleccionada.ImporteTotal * (1 + porcentajeIncremento.Value / 100)).Redondear();

                                if (Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios != null && Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios > 0)
                                {
                                    // A positive reduction percentage scales the amounts back up
                                    // to 100%. For example, 105 with a 50% reduction gives 105 ×
                                    // (100 / 50) = 210.
                                    importeProrrata = (importeProrrata.Value * (100 / Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.Value)).Redondear();
                                    importeMensualizado = (importeMensualizado.Value * (100 / Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.Value)).Redondear();
                                }

                                pagaTrabajador.WithClaveCalculo(ClaveCalculo.K);
                                pagaTrabajador.ImporteFijo = importeMensualizado;
                                pagaTrabajador.ImporteFijoProrrata = importeProrrata;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a copy of ConceptosVariaciones, or an empty list when it is null, with every
        /// entry sharing a code with any excluded concept removed. Duplicates of one code all go.
        /// </summary>
        private IList<ConceptoSalarial> EliminarConceptosVariacionesExcluidor(List<ConceptoSalarial> conceptosExcluidos)
        {
            List<ConceptoSalarial> conceptosACalcular = ConceptosVariaciones != null ? ConceptosVariaciones.ToList() : new List<ConceptoSalarial>();
            conceptosExcluidos.ForEach(x => conceptosACalcular.RemoveAll(y => y.Codigo == x.Codigo));
            return conceptosACalcular;
        }

        /// <summary>
        /// Works on a copy of ConceptosSalariales, which must be non-null, and matches on the
        /// master concept code. Every worker concept with an excluded code is removed.
        /// </summary>
        private IList<ConceptoSalarialTrabajador> EliminarConceptosExcluidos(List<ConceptoSalarial> conceptosExcluidos)
        {
            List<ConceptoSalarialTrabajador> conceptosACalcular = ConceptosSalariales.ToList();
            conceptosExcluidos.ForEach(x => conceptosACalcular.RemoveAll(y => y.ConceptoSalarialMaestro.Codigo == x.Codigo));
            return conceptosACalcular;
        }
        #endregion Reemplazar Conceptos Salariales
    }
}
