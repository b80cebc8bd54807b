/*
 * Works out payroll amounts for one calculation. It picks the IT, partial ERE/IT and
 * salarios-tramitación periods of PeriodosCalculo that overlap a date range. It totals salary and
 * variation concepts through calculators from ConceptoCalculatorFactory, each called with this
 * instance so it can read the calculation's state. It then adds those concepts, extra pays and
 * cotización tramos to Nomina. Most amounts are rounded with Redondear per concept before being
 * summed, so totals are sums of rounded values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        /// <summary>
        /// Returns the periods of PeriodosCalculo that overlap the range and carry an IT variation.
        /// When a list of types is given, only periods whose IT variation has one of those types
        /// are kept. Without a type list the result is a deferred query over a copy taken by
        /// ToList, so later changes to PeriodosCalculo do not affect it. With a type list it is a
        /// materialised list.
        /// </summary>
        internal IEnumerable<PeriodoCalculoNomina> ObtenerPeriodosIT(DateTime fechaInicio,
                                                                     DateTime fechaFin,
                                                                     IList<TipoSituacionPeriodoEnum> tipoSituacionesPeriodoIT = null)
        {
            // Each period qualifies on one of three branches. A non-alta period qualifies by
            // Variacion; a partial ERE or partial IT period qualifies by VariacionTramoParcial.
            // The four Between checks test overlap: for a range from day 1 to 31 and a period from
            // day 10 to 15, neither range end falls in the period, but the period start falls in
            // the range, so the period is included.
            IEnumerable<PeriodoCalculoNomina> periodosIT =
                PeriodosCalculo.ToList()
                               .Where(
                                   x =>
                                       ((!x.EsPeriodoDeAlta)
                                        && (fechaInicio.Between(x.FechaInicio, x.FechaFin)
                                            || fechaFin.Between(x.FechaInicio, x.FechaFin)
                                            || x.FechaInicio.Between(fechaInicio, fechaFin)
                                            || x.FechaFin.Between(fechaInicio, fechaFin))
                                        && x.Variacion != null
                                        && x.Variacion is VariacionPeriodoIT)
                                       || (x.EsPeriodoDeEREParcial
                                           && x.VariacionTramoParcial != null
                                           && x.VariacionTramoParcial is VariacionPeriodoIT
                                           && (fechaInicio.Between(x.FechaInicio, x.FechaFin)
                                               || fechaFin.Between(x.FechaInicio, x.FechaFin)
                                               || x.FechaInicio.Between(fechaInicio, fechaFin)
                                               || x.FechaFin.Between(fechaInicio, fechaFin)))
                                       || (x.EsPeriodoDeITParcial
                                           && x.VariacionTramoParcial != null
                                           && x.VariacionTramoParcial is VariacionPeriodoIT
                                           && (fechaInicio.Between(x.FechaInicio, x.FechaFin)
                                               || fechaFin.Between(x.FechaInicio, x.FechaFin)
                                               || x.FechaInicio.Between(fechaInicio, fechaFin)
                                               || x.FechaFin.Between(fechaInicio, fechaFin))));

            // A null list means no type filter. An empty list keeps nothing, because Any is then
            // false for every period.
            if (tipoSituacionesPeriodoIT != null)
            {
                IList<PeriodoCalculoNomina> periodosFiltradosPorTipo = new List<PeriodoCalculoNomina>();

                foreach (PeriodoCalculoNomina periodo in periodosIT)
                {
                    VariacionPeriodoIT variacionIt;

                    if (periodo.Variacion != null || periodo.VariacionTramoParcial != null)
                    {
                        // Periods with a Variacion or a VariacionTramoParcial are considered here,
                        // so a partial ERE or partial IT period whose Variacion is null is still
                        // checked against the type filter.
                        variacionIt = periodo.Variacion as VariacionPeriodoIT;

                        if (variacionIt == null)
                        {
                            // When Variacion is null or not an IT variation, the IT data of a partial
                            // period sits in VariacionTramoParcial, so the type is read from
                            // there; a period with neither is skipped.
                            variacionIt = periodo.VariacionTramoParcial as VariacionPeriodoIT;
                            if (variacionIt == null)
                            {
                                continue;
                            }
                        }

                        // When both Variacion and VariacionTramoParcial are IT variations, the
                        // type is taken from Variacion, because it is read first.
                        if (tipoSituacionesPeriodoIT.Any(x => x == variacionIt.Tipo))
                        {
                            periodosFiltradosPorTipo.Add(periodo);
                        }
                    }
                }

                periodosIT = periodosFiltradosPorTipo;
            }

            return periodosIT;
        }

        /// <summary>
        /// Uses the same four-way overlap test as ObtenerPeriodosIT but checks only
        /// EsSalariosTramitacion, with no variation check. The result is a deferred query over a
        /// ToList copy.
        /// </summary>
        internal IEnumerable<PeriodoCalculoNomina> ObtenerPeriodosSalariosTramitacion(DateTime fechaInicio,
                                                                                      DateTime fechaFin)
        {
            IEnumerable<PeriodoCalculoNomina> periodosST =
                PeriodosCalculo.ToList()
                               .Where(
                                   x =>
                                       x.EsSalariosTramitacion
                                       &&
                                       (fechaInicio.Between(x.FechaInicio, x.FechaFin)
                                        || fechaFin.Between(x.FechaInicio, x.FechaFin)
                                        || x.FechaInicio.Between(fechaInicio, fechaFin)
                                        || x.FechaFin.Between(fechaInicio, fechaFin)));

            return periodosST;
        }

        /// <summary>
        /// Net amount of the calculation: non-discount salary concepts, plus variation concepts,
        /// minus discount concepts. For example, concepts of 1000 and 200, variation concepts of 50
        /// and a discount of 30 give 1220.
        /// </summary>
        protected decimal CalcularImporteConceptosSalariales()
        {
            decimal importeConceptosSalariales =
                CalcularImporteConceptosSalariales(ConceptosSalariales.Where(x => !x.EsDescuentoTrabajadorOrCentro));

            // A null ConceptosVariaciones contributes zero instead of failing.
            var importeConceptosVariaciones = ConceptosVariaciones != null ? CalcularImporteConceptosAdicionales(ConceptosVariaciones) : 0;

            IEnumerable<ConceptoSalarialTrabajador> conceptosdescuento = ConceptosSalariales.Where(x => x.EsDescuentoTrabajadorOrCentro);
            decimal importeDescuentosTrabajadorOrCentro = CalcularImporteConceptosSalariales(conceptosdescuento);

            return importeConceptosSalariales + importeConceptosVariaciones - importeDescuentosTrabajadorOrCentro;
        }

        /// <summary>
        /// Sums variation concepts, looking up each calculator by the concept's code. A concept
        /// with no calculator throws InvalidOperationException, whose message is the translated
        /// label followed by the concept description, so one unsupported concept aborts the whole
        /// total.
        /// </summary>
        private decimal CalcularImporteConceptosAdicionales(IEnumerable<ConceptoSalarial> conceptos)
        {
            decimal importeConceptosVariaciones = 0;
            foreach (ConceptoSalarial concepto in conceptos)
            {
                IConceptoCalculator calculadorConcepto = ConceptoCalculatorFactory.ObtenerCalculadorPorCodigo(concepto);

                if (calculadorConcepto == null)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalculadorConceptoAdicional") + " " + concepto.Descripcion);
                }

                decimal importe = calculadorConcepto.CalcularImporte(this).Redondear();
                importeConceptosVariaciones += importe;
            }

            return importeConceptosVariaciones;
        }

        /// <summary>
        /// Sums the given worker concepts. CalcularImporteDelConcepto already rounds, so Redondear
        /// here is applied to an already rounded value.
        /// </summary>
        private decimal CalcularImporteConceptosSalariales(IEnumerable<ConceptoSalarialTrabajador> conceptos)
        {
            decimal importeConceptosSalariales = 0;

            foreach (ConceptoSalarialTrabajador concepto in conceptos)
            {
                decimal importe = CalcularImporteDelConcepto(concepto).Redondear();

                importeConceptosSalariales += importe;
            }

            return importeConceptosSalariales;
        }

        /// <summary>
        /// Taxable base for IRPF. A worker concept counts only if it is taxed, is not paid in kind
        /// and is not a company pension contribution. Discounts count negatively, so a 500 concept
        /// and a 100 discount give 400. Variation concepts are then added as one rounded total.
        /// </summary>
        private decimal CalcularImporteConceptosSalarialesQueTributanIRPF()
        {
            decimal importeConceptosSalariales = 0;

            foreach (ConceptoSalarialTrabajador concepto in ConceptosSalariales)
            {
                if (concepto.TributaIRPFTrabajadorOrCentro && !concepto.PagoEnEspecieTrabajadorOrCentro && !concepto.AportacionesEmpresaFondosPensionesTrabajadorOrCentro)
                {
                    decimal importe = CalcularImporteDelConcepto(concepto);

                    if (concepto.EsDescuentoTrabajadorOrCentro)
                    {
                        importe *= -1;
                    }

                    importeConceptosSalariales += importe.Redondear();
                }
            }

            decimal importeConceptosVariaciones = 0;
            if (ConceptosVariaciones != null)
            {
                // A variation concept is included only when TributaIRPF has a value and is true,
                // and TributaIRPFEnEspecie is null or false. A null TributaIRPF excludes the
                // concept.
                IEnumerable<ConceptoSalarial> conceptosQueTributanIPRF = ConceptosVariaciones.Where(
                    x => x.TributaIRPF.HasValue ? x.TributaIRPF.Value && ((!x.TributaIRPFEnEspecie.HasValue) || ((x.TributaIRPFEnEspecie.HasValue) && (!x.TributaIRPFEnEspecie.Value))) : false);
                importeConceptosVariaciones = CalcularImporteConceptosAdicionales(conceptosQueTributanIPRF);
            }

            return importeConceptosSalariales + importeConceptosVariaciones.Redondear();
        }

        /// <summary>
        /// Picks the calculator for the worker concept from the factory and runs it against this
        /// calculation, returning the rounded result. A null concept throws ArgumentNullException
        /// before any lookup.
        /// </summary>
        public decimal CalcularImporteDelConcepto(ConceptoSalarialTrabajador concepto)
        {
            if (concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            IConceptoCalculator calculadorConcepto = ConceptoCalculatorFactory.ObtenerCalculador(concepto);

            var result = calculadorConcepto.CalcularImporte(this);

            return result.Redondear();
        }

        /// <summary>
        /// Returns zero when there is no indemnización variation or when no calculator matches the
        /// calculation key of the finiquito concept found for conceptoNomina. Unlike
        /// CalcularImporteDelConcepto, the result is returned without rounding.
        /// </summary>
        public decimal CalcularImporteIndemnizacionByVariacion(ConceptosNominaEnum conceptoNomina)
        {
            decimal result = 0.0M;

            if (HasVariacionConceptoIndemnizacion)
            {
                IConceptoCalculator calculadorConcepto =
                    ConceptoCalculatorFactory.ObtenerCalculadorPorClaveCalculo(
                        ObtenerConceptoTrabajadorFiniquitoFromConceptosEspeciales(conceptoNomina));

                if (calculadorConcepto != null)
                {
                    result = calculadorConcepto.CalcularImporte(this);
                }
            }

            return result;
        }

        /// <summary>
        /// Follows the same pattern as CalcularImporteIndemnizacionByVariacion, gated on the exceso
        /// de vacaciones flag: zero without the flag or a calculator, and the result is not
        /// rounded.
        /// </summary>
        public decimal CalcularImporteExcesoVacacionesDisfrutadasByVariacion(ConceptosNominaEnum conceptoNomina)
        {
            decimal result = 0.0M;

            if (HasVariacionConceptoExcesoVacacionesDisfrutradas)
            {
                IConceptoCalculator calculadorConcepto =
                    ConceptoCalculatorFactory.ObtenerCalculadorPorClaveCalculo(
                        ObtenerConceptoTrabajadorFiniquitoFromConceptosEspeciales(conceptoNomina));

                if (calculadorConcepto != null)
                {
                    result = calculadorConcepto.CalcularImporte(this);
                }
            }

            return result;
        }

        /// <summary>
        /// Applies each variation to this calculation in list order. A null Variaciones list is
        /// skipped.
        /// </summary>
        private void AnyadirVariaciones()
        {
            if (Variaciones != null)
            {

                foreach (VariacionBase variacion in Variaciones)
                {
                    variacion.Aplicar(this);
                }

            }
        }

        /// <summary>
        /// Adds a payroll concept for every worker concept that is not informativo. A null from
        /// CrearConceptoNominaTrabajador means no concept is added.
        /// </summary>
        private void AnyadirConceptosSalariales()
        {
            foreach (ConceptoSalarialTrabajador cst in ConceptosSalariales)
            {
                if (!cst.ConceptoInformativoTrabajadorOrCentro)
                {
                    Concepto concepto = CrearConceptoNominaTrabajador(cst);
                    if (concepto != null)
                    {
                        Nomina.AnyadirConcepto(concepto);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a payroll concept for each variation concept, skipping the null case for both the
        /// list and the created concept.
        /// </summary>
        private void AnyadirConceptosVariaciones()
        {
            if (this.ConceptosVariaciones != null)
            {
                foreach (var concepto in ConceptosVariaciones)
                {
                    var conceptoNomina = CrearConceptoNomina(concepto);
                    if (conceptoNomina != null)
                    {
                        Nomina.AnyadirConcepto(conceptoNomina);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one concept per distributed extra pay, using the prorated amount unless a matching
        /// amount variation replaces it. Nothing is added when there is no extra-pay calculation.
        /// </summary>
        private void AnyadirPagasExtrasDistribuidas()
        {
            if (!HasCalculoPagasExtra)
            {
                return;
            }

            if (this.CalculoPagasExtra.TienePagasDistribuidas)
            {
                foreach (ImportePagaExtra importe in this.CalculoPagasExtra.PagasDistribuidas)
                {
                    decimal importeImportePagaExtra = 0.0M;

                    importeImportePagaExtra = ObtenerImportePagaExtraAplicandoVariaciones(importe, importe.ImporteProrrateado);

                    Concepto conceptoPagaExtra = CrearConceptoPagaExtra(importe.PagaExtra, importeImportePagaExtra, importe.TipoDistribucion);

                    Nomina.AnyadirConcepto(conceptoPagaExtra);
                }
            }
        }

        /// <summary>
        /// Non-distributed extra pays due in the period go to a separate receipt built by
        /// CrearReciboPagaExtra, not to Nomina's concepts, and use the full amount as the base.
        /// </summary>
        private void AnyadirPagasExtraNoDistribuidas()
        {
            if (!HasCalculoPagasExtra)
            {
                return;
            }

            if (this.CalculoPagasExtra.TienePagasNoDistribuidas)
            {
                foreach (ImportePagaExtra paga in this.CalculoPagasExtra.PagasExtraNoDistribuidaQueSeAbonanEnElPeriodo)
                {
                    // The amount is obtained before CrearReciboPagaExtra reads
                    // paga.ConceptosAsociados. When a variation matched, that list has already
                    // been cleared, so the receipt gets no associated concepts.
                    decimal importePagaExtra = ObtenerImportePagaExtraAplicandoVariaciones(paga, paga.ImporteTotal);

                    CrearReciboPagaExtra(paga.PagaExtra, importePagaExtra, paga.Dias, paga.TipoDistribucion, paga.PagaExtra.ImprimirPagaExtraEnNomina, paga.ConceptosAsociados);
                }
            }
        }

        /// <summary>
        /// Replaces the given amount with the first variation whose
        /// PagaExtra.PagaExtraCentro.Codigo equals the extra pay's code. Variations with a null
        /// PagaExtra or PagaExtraCentro are ignored. The result is always rounded. For example, 600
        /// with a matching variation of 500 becomes 500, then the salary reduction is applied.
        /// </summary>
        public decimal ObtenerImportePagaExtraAplicandoVariaciones(ImportePagaExtra importePagaExtra, decimal importe)
        {
            decimal importeImportePagaExtra = importe;

            if (this.VariacionesImportePagasExtra != null)
            {
                var variacionIncluida = this.VariacionesImportePagasExtra.FirstOrDefault(x => x.PagaExtra != null && x.PagaExtra.PagaExtraCentro != null && x.PagaExtra.PagaExtraCentro.Codigo == importePagaExtra.PagaExtra.Codigo);

                if (variacionIncluida != null)
                {

                    importeImportePagaExtra = variacionIncluida.Importe; // Reasignamos el importe que estará prorrateado o no dependiendo si se usa este método en la distribución o en las no distribuidas

                    // AplicarReduccionSalarial updates the amount through ref. The reduction is
                    // applied here only to an amount taken from a variation, not to the unmatched
                    // amount passed in.
                    this.AplicarReduccionSalarial(ref importeImportePagaExtra);

                    // Siempre cabe la posibilidad de que tengan la misma paga extra y se cree un recibo de paga, aunque tuviera una variaciòn de importe, por esto vaciamos los conceptos asociados a esta paga.
                    importePagaExtra.ConceptosAsociados.Clear();
                }
            }

            return importeImportePagaExtra.Redondear();
        }

        /// <summary>
        /// Adds RoI concepts like AnyadirConceptosSalariales, but without the informativo check,
        /// and only when TieneConceptosRoI is set.
        /// </summary>
        private void AnyadirConceptosRoI()
        {
            if (TieneConceptosRoI)
            {
                foreach (ConceptoSalarialTrabajador cst in ConceptosRoI)
                {
                    Concepto concepto = CrearConceptoNominaTrabajador(cst);
                    if (concepto != null)
                    {
                        Nomina.AnyadirConcepto(concepto);
                    }
                }
            }
        }

        /// <summary>
        /// Adds in-kind special concepts only when Nomina has no concept with the same code,
        /// compared as strings. The result therefore depends on which concepts were added to Nomina
        /// before this runs.
        /// </summary>
        private void AnyadirConceptosEspecialesPorPagoEnEspecie()
        {
            if (ConceptosEspecialesPorEspecie != null)
            {
                foreach (ConceptoSalarial concepto in ConceptosEspecialesPorEspecie)
                {
                    if (!Nomina.Conceptos.Any(x => x.Codigo == concepto.Codigo.ToString()))
                    {
                        Concepto conceptoNomina = CrearConceptoNomina(concepto);
                        if (conceptoNomina != null)
                        {
                            Nomina.AnyadirConcepto(conceptoNomina);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds cotización tramos only when AplicaBasesCotizacion holds. Periods are walked in
        /// order of FechaInicio, so tramos are appended chronologically, and null tramos are
        /// dropped.
        /// </summary>
        private void GenerarTramos()
        {
            if (AplicaBasesCotizacion())
            {
                foreach (PeriodoCalculoNomina periodo in this.PeriodosCalculo.OrderBy(x => x.FechaInicio))
                {
                    IEnumerable<Tramo> tramos = periodo.GenerarTramos(this);
                    if (tramos != null)
                    {
                        foreach (Tramo tramo in tramos)
                        {
                            if (tramo != null)
                            {
                                Nomina.AnyadirTramo(tramo);
                            }
                        }
                        // si hay que ajustar a 30 el periodo se ajusta el tramo.
                        if (periodo.AjustadoA30Dias)
                        {
                            // The 30-day adjustment runs after the period's tramos are added to
                            // Nomina. It is skipped for a period whose GenerarTramos returned
                            // null.
                            periodo.AjustarTramoA30Dias(this);
                        }
                    }
                }

                // The solidarity excess amounts all go to index 0 of Nomina.Tramos, after every
                // period has added its tramos.
                AsignarPrimerTramoExcesoBCCAdicionalSolidaridad(Nomina.Tramos, ExcesoBCCTramo1,
                        ExcesoBCCTramo2, ExcesoBCCTramo3);
            }
        }

        /// <summary>
        /// Sets the three solidarity amounts on the first tramo only and leaves the rest unchanged.
        /// A null or empty list is left as is, without error.
        /// </summary>
        public void AsignarPrimerTramoExcesoBCCAdicionalSolidaridad(IList<Tramo> tramos, decimal excesoBCCTramo1,
            decimal excesoBCCTramo2, decimal excesoBCCTramo3)
        {
            if (tramos != null && tramos.Count > 0)
            {
                tramos[0].CotizacionAdicionalSolidaridadTramo1 = excesoBCCTramo1;
                tramos[0].CotizacionAdicionalSolidaridadTramo2 = excesoBCCTramo2;
                tramos[0].CotizacionAdicionalSolidaridadTramo3 = excesoBCCTramo3;
            }
        }
    }
}
