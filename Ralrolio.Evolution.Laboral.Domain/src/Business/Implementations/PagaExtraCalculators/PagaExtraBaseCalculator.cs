using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators
{
    /// <summary>
    /// Base del calculador de prorratas de pagas extra
    /// </summary>
    internal abstract class PagaExtraBaseCalculator : IPagaExtraCalculator
    {
        /// <summary>
        /// Calcula la prorrata de un concepto salarial
        /// </summary>
        /// <param name="concepto">Concepto salarial del trabajador</param>
        /// <param name="calculoNomina">Calculo de la nómina</param>
        /// <returns>Importe de la prorrata</returns>
        protected abstract decimal CalcularProrrata(ConceptoSalarialTrabajador concepto, CalculoNominaBase calculoNomina);

        /// <summary>
        /// Calcula la prorrata a abonar de un concepto salarial
        /// </summary>
        /// <param name="concepto">Concepto salarial del trabajador</param>
        /// <param name="calculoNomina">Calculo de la nómina</param>
        /// <returns>Importe de la prorrata a abonar</returns>
        protected abstract decimal CalcularProrrataAAbonar(ConceptoSalarialTrabajador concepto, CalculoNominaBase calculoNomina);

        /// <summary>
        /// Prorratea un importe para el calculo de la nómina
        /// </summary>
        /// <param name="importe">Importe a prorratear</param>
        /// <param name="calculoNomina">Calculo de la nómina</param>
        /// <returns>Importe prorrateado</returns>
        protected abstract decimal ProrratearImporte(decimal importe, CalculoNominaBase calculoNomina);

        /// <summary>
        /// Factor de prorrateo de la paga extra
        /// </summary>
        /// <returns>Factor de prorrateo</returns>
        public abstract decimal FactorProrrateo();

        /// <summary>
        /// Paga extra asociada al calculo de la nómina
        /// </summary>
        protected PagaExtra PagaExtra { get; set; }

        /// <summary>
        /// Importe fijo para el calculo
        /// </summary>
        private ImportePagaExtraTrabajador ImporteFijo { get; set; }

        /// <summary>
        /// Distribución de la paga seleccionada
        /// </summary>
        protected DistribucionPagasExtra DistribucionPagaExtra { get; set; }

        /// <summary>
        /// Informacion asociada para el calculo de la paga
        /// </summary>
        /// <param name="importe"> Importe para el calculo</param>
        public IPagaExtraCalculator WithImporteFijo(ImportePagaExtraTrabajador importe)
        {
            ImporteFijo = importe;
            return this;
        }

        /// <summary>
        /// Obtiene si el calculador tiene un importe fijo
        /// </summary>
        public bool HasImporteFijo
        {
            get { return this.ImporteFijo != null; }
        }

        /// <summary>
        /// Clave del calculo para el importe fijo
        /// </summary>
        protected ClaveCalculo? ClaveCalculo { get; set; }

        /// <summary>
        /// Informa la clave del calculo para el importe fijo
        /// </summary>
        /// <param name="claveCalculo">Origen del calculo del importe</param>
        public IPagaExtraCalculator WithClaveCalculo(ClaveCalculo? claveCalculo)
        {
            this.ClaveCalculo = claveCalculo;
            return this;
        }

        /// <summary>
        /// Informa la distribución de la paga extra
        /// </summary>
        /// <param name="distribucionPagaExtra">Distribución de la paga extra</param>
        public IPagaExtraCalculator WithDistribucionPagaExtra(DistribucionPagasExtra distribucionPagaExtra)
        {
            this.DistribucionPagaExtra = distribucionPagaExtra;
            return this;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pagaExtra">Paga extra asociada al calculo de la nómina</param>
        internal PagaExtraBaseCalculator(PagaExtra pagaExtra)
        {
            this.PagaExtra = pagaExtra;
        }

        /// <summary>
        /// Indica si el calculador aplica para el calculo de la nomina
        /// </summary>
        /// <param name="calculoNomina">Calculo de la nómina para el cual queremos saber si aplica el calculador</param>
        /// <returns>Verdadero si aplica el calculador, Falso si no aplica</returns>
        public virtual bool Aplica(CalculoNominaBase calculoNomina)
        {
            if (calculoNomina == null)
            {
                throw new ArgumentNullException("calculoNomina");
            }
            // A bonus without a calculation date or a collection date never applies. It also does
            // not apply when a settlement is being calculated and the settlement rule already
            // covers this bonus, so the same bonus is not paid twice.
            if (!this.PagaExtra.FechaCalculo.HasValue || !this.PagaExtra.FechaCobro.HasValue || (calculoNomina.HasFiniquito && this.AplicaImporteFiniquito(calculoNomina)))
            {
                return false;
            }

            var inicioCobroPaga = this.PagaExtra.FechaCobroPeriodo(calculoNomina);
            var inicioPaga = this.PagaExtra.FechaCalculoPeriodo(calculoNomina);

            // A start date that falls inside the bonus window gives this calculator to the record
            // that owns that window. This holds even when the payroll period does not contain the
            // collection date.
            if (calculoNomina.Ficha.DatosContrato.FechaAlta.Value.Between(inicioCobroPaga, inicioPaga))
            {
                if (calculoNomina.Ficha == calculoNomina.Trabajador.GetFichaDelPeriodo(inicioCobroPaga, inicioPaga))
                {
                    return true;
                }
            }

            // From here on, the collection date must fall between the payroll start and the end of
            // the month of the payroll end.
            if (!inicioCobroPaga.Between(calculoNomina.FechaInicio, calculoNomina.FechaFin.EndOfMonth()))
            {
                return false;
            }

            // A back-pay range applies only when it has both a start and an end. With a start but
            // no end, the code falls through to the general record check below.
            if (calculoNomina.FechaInicioAtraso.HasValue)
            {
                if (calculoNomina.FechaFinAtraso.HasValue)
                {
                    if (inicioPaga.Between(calculoNomina.FechaInicioAtraso.Value, calculoNomina.FechaFinAtraso.Value))
                    {
                        if (calculoNomina.Ficha == calculoNomina.Trabajador.GetFichaDelPeriodo(inicioCobroPaga, inicioPaga))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }

            // GetFichaDelPeriodo is tried with the dates in both orders. The collection date can
            // come before or after the calculation date, depending on how the bonus is set up.
            return calculoNomina.Ficha == calculoNomina.Trabajador.GetFichaDelPeriodo(inicioCobroPaga, inicioPaga) ||
                calculoNomina.Ficha == calculoNomina.Trabajador.GetFichaDelPeriodo(inicioPaga, inicioCobroPaga);
        }

        /// <summary>
        /// Validación pago la paga extra en detrimento de las de diciembre en el caso de calculo de finiquitos
        /// </summary>
        /// <param name="calculoNomina">Calculo de la nómina</param>
        /// <returns>TRUE si aplica al calculo de la prorrata de la paga extra</returns>
        public virtual bool AplicaImporteFiniquito(CalculoNominaBase calculoNomina)
        {
            if (calculoNomina == null)
            {
                throw new ArgumentNullException("calculoNomina");
            }
            if (!this.PagaExtra.FechaCalculo.HasValue || !this.PagaExtra.FechaCobro.HasValue)
            {
                return false;
            }
            var inicioCobroPaga = this.PagaExtra.FechaCobroPeriodo(calculoNomina);
            var finCobroPaga = this.PagaExtra.FechaCobroPeriodo(calculoNomina, false);
            var inicioPaga = this.PagaExtra.FechaInicioDeLaPaga(calculoNomina, false);
            var finPaga = this.PagaExtra.FechaInicioDeLaPaga(calculoNomina);
            var fechaBaja = calculoNomina.Ficha.DatosContrato.FechaBaja;
            if (fechaBaja.HasValue)
            {
                // The bonus is excluded only when the end of employment falls after both
                // collection limits, or before both accrual limits. An end date that falls between
                // them, or no end date at all, keeps the settlement rule applicable.
                if (calculoNomina.Ficha.DatosContrato.FechaBaja > inicioCobroPaga && calculoNomina.Ficha.DatosContrato.FechaBaja > finCobroPaga ||
                    calculoNomina.Ficha.DatosContrato.FechaBaja < inicioPaga && calculoNomina.Ficha.DatosContrato.FechaBaja < finPaga)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Validación de que el calculo sea de importe y la prorrata sea distribuida
        /// </summary>
        /// <param name="calculoNomina">Calculo de la nómina</param>
        /// <returns>TRUE si aplica al calculo de la prorrata de la paga extra</returns>
        public virtual bool AplicaImporteProrrataImporteDistribuida(CalculoNominaBase calculoNomina)
        {
            if (calculoNomina == null)
            {
                throw new ArgumentNullException("calculoNomina");
            }

            if (!this.PagaExtra.FechaCalculo.HasValue)
            {
                return false;
            }

            var inicioPaga = this.PagaExtra.FechaInicioDeLaPaga(calculoNomina);
            var finPaga = this.PagaExtra.FechaFinDeLaPaga(calculoNomina);

            if (!calculoNomina.FechaInicio.Between(inicioPaga, finPaga))
            {
                // Outside the accrual period, the payroll start gets a second chance against the
                // same period moved forward one year. That happens only when the period crosses a
                // year boundary (start year lower than end year). Otherwise the check fails.
                if (inicioPaga.AddDays(1).StartOfDay().Year >= finPaga.Year || !calculoNomina.FechaInicio.Between(inicioPaga.AddYears(1), finPaga.AddYears(1)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Indica si una paga extra esta cobrada
        /// </summary>
        /// <param name="calculoNomina">Calculo de nómina</param>
        /// <param name="fechaCobro">Fecha de cobro de la paga</param>
        /// <returns>Si la paga esta cobrada o no</returns>
        protected static bool EstaCobrada(CalculoNominaBase calculoNomina, DateTime fechaCobro)
        {
            // Income-tax simulations and back-pay runs always treat the bonus as not yet
            // collected.
            if (calculoNomina.SimulacionIRPF)
            {
                return false;
            }
            if (!calculoNomina.CriterioCalculoAtraso.HasValue)
            {
                // A bonus counts as collected when any payroll of the month has a bonus receipt
                // delivered on the start of the collection day. The comparison is exact, so a
                // delivery time other than 00:00 will not match.
                return calculoNomina.NominasDelMes
                    .Where(x => x.RecibosPagaExtra != null)
                    .SelectMany(x => x.RecibosPagaExtra)
                    .ToList()
                    .Any(x => x.FechaEntrega == fechaCobro.StartOfDay());
            }
            return false;
        }

        /// <summary>
        /// Indica si la ficha actual se cobra una paga extra
        /// </summary>
        /// <param name="calculoNomina">Calculo de nómina</param>
        /// <param name="fechaCobro">Fecha de cobro de la paga</param>
        /// <returns>Si se cobra</returns>
        protected static bool EsFactibleFichaCalculoCobrarPagaExtra(CalculoNominaBase calculoNomina, DateTime fechaCobro)
        {
            bool result = true;
            if (calculoNomina.FichasDelMes.Count > 1 && !calculoNomina.SimulacionIRPF)
            {
                for (int i = 0; i < calculoNomina.FichasDelMes.Count && result; ++i)
                {
                    if (result)
                    {
                        if (i + 1 < calculoNomina.FichasDelMes.Count)
                        {
                            if (calculoNomina.FichasDelMes[i].DatosContrato.FechaBaja.HasValue)
                            {
                                if (calculoNomina.FichasDelMes[i + 1].DatosContrato.FechaAlta.HasValue)
                                {
                                    // When the following record has no end date, its window
                                    // reaches the end of the month in which it starts.
                                    if (fechaCobro.Between(calculoNomina.FichasDelMes[i + 1].DatosContrato.FechaAlta.Value,
                                       calculoNomina.FichasDelMes[i + 1].DatosContrato.FechaBaja.HasValue
                                            ? calculoNomina.FichasDelMes[i + 1].DatosContrato.FechaBaja.Value.EndOfDay()
                                            : calculoNomina.FichasDelMes[i + 1].DatosContrato.FechaAlta.Value.EndOfMonth()))
                                    {
                                        // Two records are contiguous only when the first one's end
                                        // date plus one day falls on the second one's start date.
                                        // A gap of even one day keeps the current record eligible.
                                        if (calculoNomina.FichasDelMes[i].DatosContrato.FechaBaja.Value.AddDays(1).EndOfDay() == calculoNomina.FichasDelMes[i + 1].DatosContrato.FechaAlta.Value.EndOfDay())
                                        {
                                            if (calculoNomina.Ficha != calculoNomina.FichasDelMes[i + 1])
                                            {
                                                result = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Calcula el importe pendiente de la paga extra
        /// </summary>
        /// <param name="calculoNomina">Cálculo de nomina</param>
        /// <param name="importeTotal">Importe total de la paga extra</param>
        /// <param name="fechaIncioAnticipo">Fecha de entrada de la factura[Este parametro es usado en el calculo de anticpos, donde los días de la paga se tienen que contabilizar en base a l afecha de entrada de la factura]</param>
        /// <returns>Importe y días pendientes de la paga extra</returns>
        public ImportePendientePagaExtra CalcularImportePendiente(CalculoNominaBase calculoNomina, decimal importeTotal, DateTime? fechaIncioAnticipo)
        {
            // Only prorated distribution has a pending amount. Any other distribution is treated
            // as a programming error.
            if (this.DistribucionPagaExtra != Entities.Empresas.Convenios.DistribucionPagasExtra.AbonarMesAMes)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularImportePendienteXNoPagaExtraNoDistribuida"));
            }

            // The null check guards callers. ObtenerConceptosACalcular returns an empty list
            // rather than null when no guarantees are defined.
            if (this.ObtenerConceptosACalcular(calculoNomina) == null)
            {
                return null;
            }

            decimal importe = 0;
            decimal diasEnPagaExtra = this.CalcularDiasPendienteDePago(calculoNomina, fechaIncioAnticipo);
            decimal diasPagaSegunTarifa = this.DiasPagaSegunLaTarifa(calculoNomina);
            // Pending days are the days accrued and still unpaid, scaled from the bonus period to
            // the tariff days. Example: 90 days accrued in a 360-day period with 30 tariff days
            // gives 90 * 30 / 360 = 7.5 days.
            decimal diasPendiente = (diasEnPagaExtra * diasPagaSegunTarifa / this.DiasDelPeriodoDeLaPaga(calculoNomina)).Redondear();

            // A non-positive day count, or no tariff days, resets both the amount and the days to
            // zero. This also keeps the division in the proportional branch below from dividing by
            // zero.
            if (diasPendiente <= 0 || diasPagaSegunTarifa <= 0)
            {
                importe = 0;
                diasPendiente = 0;
            }
            else if (this.PagaExtra.FormaCalculoPagaExtra == FormaCalculoPagaExtra.ImporteSegunImportesProrrateados)
            {
                // When the bonus is computed from the prorated amounts, the full total is already
                // the pending amount and is not scaled by days.
                importe = importeTotal;
            }
            else
            {
                // Proportional amount: the total divided by the tariff days, times the pending
                // days. Example: 1200 / 30 * 7.5 = 300.
                importe = importeTotal / diasPagaSegunTarifa * diasPendiente;
            }
            return new ImportePendientePagaExtra()
                {
                    PagaExtra = this.PagaExtra,
                    Importe = importe,
                    Dias = diasPendiente
                };
        }

        /// <summary>
        /// Calcula los dias pendiente de pago de una paga extra
        /// </summary>
        /// <param name="calculo">Cálculo de la nomina</param>
        /// <param name="fechaInicioAnticipo">Fecha de entrada de la factura[Este parametro es usado en el calculo de anticpos, donde los días de la paga se tienen que contabilizar en base a l afecha de entrada de la factura]</param>
        /// <returns>Días pendientes de pago</returns>
        public decimal CalcularDiasPendienteDePago(CalculoNominaBase calculo, DateTime? fechaInicioAnticipo = null)
        {
            DateTime inicioCobroPaga = this.PagaExtra.FechaCobroPeriodo(calculo);
            decimal diasEnPagaExtra = 0;

            // Days accrue only when the settlement rule applies. Otherwise the result stays 0
            // unless an advance is present.
            if (this.AplicaImporteFiniquito(calculo))
            {
                diasEnPagaExtra = this.DiasAltaDentroDeLaPaga(calculo, false);
            }
            // An advance date before the collection date replaces the settlement day count. The
            // days are then counted up to the advance date instead of the end of the bonus period.
            if (fechaInicioAnticipo != null && fechaInicioAnticipo.Value.EndOfDay() < inicioCobroPaga)
            {
                diasEnPagaExtra = this.DiasAltaDentroDeLaPaga(calculo, false, true, fechaInicioAnticipo);
            }
            return diasEnPagaExtra;
        }

        /// <summary>
        /// Calcula el importe para la nómina dada
        /// </summary>
        /// <param name="calculoNomina">Nomina para calcular la paga extra</param>
        /// <param name="esCalculoFiniquito">Si es un calculo para el finiquito del trabajador</param>
        /// <param name="esImporteAnual">Si es importe anual</param>
        /// <returns>Importe de prorrata de la paga extra</returns>
        public ImportePagaExtra CalcularImporte(CalculoNominaBase calculoNomina, bool esCalculoFiniquito = false, bool esImporteAnual = false)
        {
            var result = new ImportePagaExtra()
            {
                PagaExtra = this.PagaExtra,
                TipoDistribucion = this.DistribucionPagaExtra,
                TipoProrrateo = this.PagaExtra.TipoProrrateo,
                SeAbonaEnElPeriodo = true
            };
            IList<Concepto> conceptosAsociados = new List<Concepto>();
            decimal importePagaExtra = 0;
            decimal importeProrrata = 0;
            decimal importeProrrataAAbonar = 0;
            decimal? importeTemp;
            if (this.HasImporteFijo)
            {
                // With key P, the fixed amount already carries both the total and the prorated
                // share, and both are taken as they are.
                if (this.ClaveCalculo.HasValue && this.ClaveCalculo.Value == Entities.Trabajadores.PagasExtra.ClaveCalculo.P)
                {
                    importePagaExtra = this.ImporteFijo.ImportePagaExtra.ImporteTotal;
                    importeProrrata = this.ImporteFijo.ImportePagaExtra.ImporteProrrateado;
                }
                else
                {
                    importePagaExtra = this.ImporteFijo.ImporteTotal;
                    if (this.ImporteFijo.IsProporcional)
                    {
                        // Keys H and O turn the daily amount into a total by multiplying by the
                        // tariff days, without the rule of three for partial employment.
                        if (this.ClaveCalculo.HasValue && (this.ClaveCalculo.Value == Entities.Trabajadores.PagasExtra.ClaveCalculo.H || this.ClaveCalculo.Value == Entities.Trabajadores.PagasExtra.ClaveCalculo.O))
                        {
                            importePagaExtra = this.ImporteFijo.ImporteDiario * calculoNomina.ObtenerDiasPagaSegunLaTarifa(this.PagaExtra);
                        }
                        else
                        {
                            importePagaExtra = this.CalcularImporteTotalPaga(this.ImporteFijo.ImporteDiario, calculoNomina, true, esImporteAnual, esCalculoFiniquito);
                        }
                    }
                    // A fixed amount with no calculation key does not take the key L branch.
                    if (ClaveCalculo.HasValue && ClaveCalculo.Value == Entities.Trabajadores.PagasExtra.ClaveCalculo.L)
                    {
                        // Key L prorates a total worked out from the daily amount without
                        // deducting absence days, because descontarBajas is false.
                        var importe = this.CalcularImporteTotalPaga(this.ImporteFijo.ImporteDiario, calculoNomina, false, esImporteAnual, esCalculoFiniquito);
                        importeProrrata = this.ProrratearImporte(importe, calculoNomina);
                    }
                    else if (ImporteFijo.ImporteTotal == 0 && calculoNomina.Ficha.PagasExtra.Any(p => p.PagaExtraCentro.Id == PagaExtra.Id && p.ImporteFijoProrrata.HasValue && p.ImporteFijoProrrata.Value > 0))
                    {
                        importeProrrata = calculoNomina.Ficha.PagasExtra.FirstOrDefault(p => p.PagaExtraCentro.Id == PagaExtra.Id).ImporteFijoProrrata.Value;
                    }
                    else
                    {
                        importeProrrata = this.ProrratearImporte(ImporteFijo.ImporteTotal, calculoNomina);
                    }
                }
                // Key H is left out of the salary reduction. A null key is also left out.
                if (this.ClaveCalculo != null && this.ClaveCalculo.Value != Entities.Trabajadores.PagasExtra.ClaveCalculo.H)
                {
                    calculoNomina.AplicarReduccionSalarial(ref importePagaExtra);
                    calculoNomina.AplicarReduccionSalarial(ref importeProrrata);
                }
                // This runs after the reduction, so the seniority amount added for key A is not
                // reduced here.
                CalcularImporteFijoClaveA(calculoNomina, esCalculoFiniquito, esImporteAnual, conceptosAsociados, ref importePagaExtra, ref importeProrrata);
                // A prorate-concept variation overrides the prorated amount. It is applied here
                // and again after the percentage step below. The second application wins if the
                // percentage changed the amount.
                importeTemp = this.GetImporteProrrataByVariacionConcepto(calculoNomina);
                if (importeTemp.HasValue)
                {
                    importeProrrata = importeTemp.Value;
                }

                // For fixed amounts, the amount to pay equals the prorated amount. The two differ
                // only in the per-concept path below.
                importeProrrataAAbonar = importeProrrata;
            }
            else
            {
                var conceptosACalcular = this.ObtenerConceptosACalcular(calculoNomina);
                if (conceptosACalcular == null)
                {
                    return result;
                }
                foreach (var concepto in conceptosACalcular)
                {
                    // Each concept total is rounded before it is summed, so the bonus total is a
                    // sum of rounded values.
                    var total = CalcularTotal(concepto, calculoNomina, esImporteAnual, esCalculoFiniquito).Redondear();
                    if (AplicaImporte(concepto))
                    {
                        // Discount concepts subtract from the bonus. Discount concepts coded 200
                        // to 299 are left out of the sums, yet still listed as associated
                        // concepts.
                        importePagaExtra += concepto.ConceptoSalarialMaestro.EsDescuento.Safe() ? -1 * total : total;
                    }
                    // Associated concepts are added even when AplicaImporte excludes the concept
                    // from the sums.
                    this.AnyadirConceptosAsociadosPagaExtra(calculoNomina, conceptosAsociados, concepto, total);
                    var prorrata = CalcularProrrata(concepto, calculoNomina);
                    if (AplicaImporte(concepto))
                    {
                        importeProrrata += concepto.ConceptoSalarialMaestro.EsDescuento.Safe() ? -1 * prorrata : prorrata;
                    }
                    var prorrataAAbonar = CalcularProrrataAAbonar(concepto, calculoNomina);
                    if (AplicaImporte(concepto))
                    {
                        importeProrrataAAbonar += concepto.ConceptoSalarialMaestro.EsDescuento.Safe() ? -1 * prorrataAAbonar : prorrataAAbonar;
                    }
                }
            }

            // The percentage scales the total, the prorated amount and the amount to pay only when
            // the payroll setting asks for calculation by percentage of salaries. Example: 40 % of
            // 1000 gives 400.
            if (result.PagaExtra.PorcentajeAAplicar > 0)
            {
                if (calculoNomina.AplicaCalculoPagasExtraPorPorcentajeSegunSalarios())
                {
                    importePagaExtra = importePagaExtra * result.PagaExtra.PorcentajeAAplicar / 100;
                    importeProrrata = importeProrrata * result.PagaExtra.PorcentajeAAplicar / 100;
                    importeProrrataAAbonar = importeProrrataAAbonar * result.PagaExtra.PorcentajeAAplicar / 100;
                }
            }

            importeTemp = this.GetImporteProrrataByVariacionConcepto(calculoNomina);
            if (importeTemp.HasValue)
            {
                importeProrrata = importeTemp.Value;
            }
            decimal? importeProrrataSegunReduccion = null;

            // A fixed prorated amount on the record, after salary reduction, replaces the computed
            // prorated amount only when that amount is positive. The reduced fixed amount is kept
            // apart so it can be reapplied after the regularisation below.
            if (calculoNomina.Ficha.PagasExtra.Any(p => p.PagaExtraCentro.Id == PagaExtra.Id && p.ImporteFijoProrrata.HasValue))
            {
                decimal importeFijo = calculoNomina.Ficha.PagasExtra.FirstOrDefault(p => p.PagaExtraCentro.Id == PagaExtra.Id).ImporteFijoProrrata.Value;
                calculoNomina.AplicarReduccionSalarial(ref importeFijo);
                importeProrrataSegunReduccion = importeFijo;
                if (importeProrrata > 0)
                {
                    importeProrrata = importeFijo;
                }
            }

            // This may replace the total with the sum of prorated amounts already paid and spread
            // that sum over the associated concepts. It must run before rounding and
            // regularisation.
            this.CalcularImportePagaSegunImportesProrrateados(calculoNomina, esCalculoFiniquito, esImporteAnual, result, conceptosAsociados, ref importePagaExtra, importeProrrata, ref importeProrrataAAbonar);

            //Añadimos los importes de las pagas extra al trabajador
            result.ImporteTotal = importePagaExtra.Redondear();
            result.ImporteProrrateado = importeProrrata.Redondear();
            result.ImporteProrreateadoAAbonar = importeProrrataAAbonar.Redondear();
            result.ConceptosAsociados = conceptosAsociados;
            if (!esImporteAnual)
            {
                // Regularisation may adjust the result in place. It is skipped for yearly amounts.
                calculoNomina.RegularizarImportePendientePagaExtra(result, esCalculoFiniquito);
            }
            // This runs after regularisation on purpose: the fixed prorated amount is restored
            // unrounded, and the reduced fixed amount becomes the amount to pay, whatever
            // regularisation did.
            if (importeProrrataSegunReduccion.HasValue)
            {
                result.ImporteProrrateado = importeProrrata;
                result.ImporteProrreateadoAAbonar = importeProrrataSegunReduccion.Value;
            }
            // Days are always computed last and do not depend on any amount.
            result.Dias = this.DiasDePaga(calculoNomina, esCalculoFiniquito);

            return result;
        }

        /// <summary>
        /// Indica si debe aplicarse el importe del concepto
        /// </summary>
        /// <param name="concepto">El concepto trabajador</param>
        /// <returns>True si se debe aplicar a la nomina</returns>
        private static bool AplicaImporte(ConceptoSalarialTrabajador concepto)
        {
            // This excludes only discount concepts whose code is 200 to 299. Non-discount concepts
            // always apply.
            return !concepto.ConceptoSalarialMaestro.EsDescuento.Safe()
                || concepto.ConceptoSalarialMaestro.Codigo < 200
                || concepto.ConceptoSalarialMaestro.Codigo > 299;
        }

        /// <summary>
        /// Calcula el importe de los conceptos fijos 
        /// </summary>
        /// <param name="calculoNomina">Calculo de la nómina</param>
        /// <param name="esCalculoFiniquito">TRUE para indicar que es un calculo de finiquito. FALSO en caso contrario</param>
        /// <param name="esImporteAnual">TRUE para realizar el calculo para importe anual. FALSO en caso contrario</param>
        /// <param name="conceptosAsociados">Conceptos asociados al calculo del importe de la paga extra</param>
        /// <param name="importePagaExtra">Importe de la paga extra</param>
        /// <param name="importeProrrata">Prorrata de la paga extra</param>
        private void CalcularImporteFijoClaveA(CalculoNominaBase calculoNomina, bool esCalculoFiniquito, bool esImporteAnual, IList<Concepto> conceptosAsociados, ref decimal importePagaExtra, ref decimal importeProrrata)
        {
            // Key A adds seniority to the fixed amount. The bonus line goes in first, holding the
            // amount before seniority, and then the seniority line. This makes the associated
            // lines add up to the new total.
            if (this.ClaveCalculo.HasValue && this.ClaveCalculo.Value == Entities.Trabajadores.PagasExtra.ClaveCalculo.A)
            {
                // Only the first non-informative seniority concept is used. With none, nothing is
                // added.
                var antigüedad = calculoNomina.ConceptosSalariales.FirstOrDefault(x => !x.ConceptoInformativoTrabajadorOrCentro && x.ConceptoSalarialMaestro.Codigo == ConceptosNominaEnum.Antiguedad.GetIntValue());
                if (antigüedad != null)
                {
                    var c = NominasFactory.CrearConceptoSalarialNomina(this.PagaExtra.Codigo, this.PagaExtra.Nombre, 1, importePagaExtra, importePagaExtra, 0, false, false, TipoConceptoEnum.Remuneracion, this.DistribucionPagaExtra, null);
                    conceptosAsociados.Add(c);

                    decimal antigüedadTotal = this.CalcularTotal(antigüedad, calculoNomina, esImporteAnual, esCalculoFiniquito);
                    importePagaExtra += antigüedadTotal;

                    var d = NominasFactory.CrearConceptoSalarialNomina(antigüedad.ConceptoSalarialMaestro.Codigo.ToString(), antigüedad.ConceptoSalarialMaestro.Descripcion, 1, antigüedadTotal, antigüedadTotal, 0, antigüedad.ClaveCalculo == Entities.Trabajadores.ConceptosSalariales.ClaveCalculoConceptoSalarial.P, false, TipoConceptoEnum.Remuneracion, this.DistribucionPagaExtra, antigüedad.ClaveCalculo);
                    conceptosAsociados.Add(d);
                    var antigüedadProrrata = this.CalcularProrrata(antigüedad, calculoNomina);
                    importeProrrata += antigüedadProrrata;
                }
            }
        }

        /// <summary>
        /// Calcula los importes de las pagas extra según los importes prorrateados
        /// </summary>
        /// <param name="calculoNomina">Calculo de la nómina actual</param>
        /// <param name="esCalculoFiniquito">TRUE para indicar que es un calculo de finiquito. FALSO en caso contrario</param>
        /// <param name="esImporteAnual">TRUE para realizar el calculo para importe anual. FALSO en caso contrario</param>
        /// <param name="result">Resultado del calculo de los importes de la paga extra</param>
        /// <param name="conceptosAsociados">Conceptos asociados para el calculo de los importes de la paga extra</param>
        /// <param name="importePagaExtra">Importe de la paga extra</param>
        /// <param name="importeProrrata">Importe de la prorrata de la paga extra</param>
        /// <param name="importeProrrataAAbonar">Importe prorrata de la paga extra a abonar</param>
        private void CalcularImportePagaSegunImportesProrrateados(CalculoNominaBase calculoNomina, bool esCalculoFiniquito, bool esImporteAnual, ImportePagaExtra result, IList<Concepto> conceptosAsociados, ref decimal importePagaExtra, decimal importeProrrata, ref decimal importeProrrataAAbonar)
        {
            // This applies only to prorated distribution outside yearly amounts and outside
            // back-pay runs.
            if (result.TipoDistribucion == DistribucionPagasExtra.AbonarMesAMes && !esImporteAnual)
            {
                if (!calculoNomina.CriterioCalculoAtraso.HasValue)
                {
                    if (result.PagaExtra.FormaCalculoPagaExtra == FormaCalculoPagaExtra.ImporteSegunImportesProrrateados
                        || calculoNomina.AplicaCalculoPagasExtraSegunImporteProrrateado())
                    {
                        importePagaExtra = 0;
                        var inicioPaga = result.PagaExtra.FechaInicioDeLaPaga(calculoNomina, false);
                        var finPaga = result.PagaExtra.FechaFinDeLaPaga(calculoNomina, false, null);
                        var inicioCobroPaga = this.PagaExtra.FechaCobroPeriodo(calculoNomina);
                        var finPagaOtraFicha = this.PagaExtra.FechaInicioDeLaPaga(calculoNomina, false).AddYears(1);
                        var finPagaActual = this.PagaExtra.FechaFinDeLaPaga(calculoNomina, false, finPagaOtraFicha);
                        // For a duplicated record created by a worker start, accrual begins the
                        // day before the seniority date when that is later. This keeps days from
                        // the earlier record from being counted again.
                        if (calculoNomina.Trabajador.Fichas.Count > 1 && calculoNomina.Ficha.Numero != 1)
                        {
                            if (calculoNomina.Ficha.RazonDuplicacion.HasValue)
                            {
                                if (calculoNomina.Ficha.RazonDuplicacion.Value == RazonDuplicacionEnum.NuevaContratacion)
                                {
                                    if (inicioPaga < calculoNomina.Ficha.DatosContrato.FechaAntiguedad.Value.AddDays(-1).EndOfDay())
                                    {
                                        inicioPaga = calculoNomina.Ficha.DatosContrato.FechaAntiguedad.Value.AddDays(-1).EndOfDay();
                                    }
                                }
                            }
                        }
                        // When the payroll counts from the start date, accrual cannot begin before
                        // it.
                        if (calculoNomina.AplicaCalculoPagasExtraPorFechaAlta())
                        {
                            if (inicioPaga < calculoNomina.Ficha.DatosContrato.FechaAlta.Value.StartOfDay())
                            {
                                inicioPaga = calculoNomina.Ficha.DatosContrato.FechaAlta.Value.StartOfDay();
                            }
                        }

                        // An end of employment before the period end cuts accrual at that date.
                        if (calculoNomina.Ficha.DatosContrato.FechaBaja != null && calculoNomina.Ficha.DatosContrato.FechaBaja < finPaga)
                        {
                            finPaga = calculoNomina.Ficha.DatosContrato.FechaBaja.Value;
                        }

                        Boolean antigüedadDelFinMesAnterior = false;

                        // Verificamos si el cese se produce en el mes del cobro de la paga o en el mes de fin del periodo de la paga
                        if (esCalculoFiniquito
                          && (result.TipoProrrateo == TipoProrarrateo.Anual || result.TipoProrrateo == TipoProrarrateo.AnualMesEntero)
                          && calculoNomina.FechaInicio > finPaga
                          && calculoNomina.Ficha.DatosContrato.FechaBaja > inicioCobroPaga)
                        {
                            if (calculoNomina.Ficha.DatosContrato.FechaBaja.Value.Between(inicioCobroPaga.StartOfMonth(), inicioCobroPaga.EndOfMonth())
                               || calculoNomina.Ficha.DatosContrato.FechaBaja.Value.Between(finPagaActual.StartOfMonth(), finPagaActual.EndOfMonth()))
                            {
                                antigüedadDelFinMesAnterior = true;
                            }
                            else
                            {
                                inicioPaga = finPagaOtraFicha;
                                finPaga = calculoNomina.Ficha.DatosContrato.FechaBaja.Value.EndOfDay();
                            }
                        }

                        if (esCalculoFiniquito)
                        {
                            // Pagamos hasta la fecha del cese
                            if (result.PagaExtra.FechaCalculo.Value.Year < result.PagaExtra.FechaCobro.Value.Year)
                            {
                                if (calculoNomina.Ficha.DatosContrato.FechaBaja != null && calculoNomina.Ficha.DatosContrato.FechaBaja.Value.Between(finPagaOtraFicha, finPagaActual))
                                {
                                    if (calculoNomina.Ficha.DatosContrato.FechaBaja.Value < inicioCobroPaga && calculoNomina.Ficha.DatosContrato.FechaBaja.Value.Year == inicioCobroPaga.Year)
                                    {
                                        finPaga = calculoNomina.Ficha.DatosContrato.FechaBaja.Value.EndOfDay();
                                    }
                                    else if (calculoNomina.Ficha.DatosContrato.FechaBaja.Value > inicioCobroPaga && calculoNomina.Ficha.DatosContrato.FechaBaja.Value.Year == inicioCobroPaga.Year)
                                    {
                                        inicioPaga = finPagaOtraFicha;
                                        finPaga = calculoNomina.Ficha.DatosContrato.FechaBaja.Value.EndOfDay();
                                    }
                                }
                            }
                        }

                        // The collection date is rebuilt in the payroll year. A 29 February
                        // collection date in a non-leap year becomes the last day of that month.
                        var fechaCobroDelPeriodo = new DateTime(calculoNomina.FechaInicio.Year, result.PagaExtra.FechaCobro.Value.Month, Math.Min(result.PagaExtra.FechaCobro.Value.Day, DateTime.DaysInMonth(calculoNomina.FechaInicio.Year, result.PagaExtra.FechaCobro.Value.Month)));
                        // The sum of prorated amounts already paid is taken only in the collection
                        // month and only when this calculator applies.
                        if (this.Aplica(calculoNomina) && calculoNomina.FechaInicio.StartOfMonth() == fechaCobroDelPeriodo.StartOfMonth())
                        {
                            importePagaExtra = calculoNomina.ObtenerSumaPagasExtraImportesProrrateados(inicioPaga, finPaga, this.PagaExtra.Codigo);
                        }

                        // In the month the period ends, the current month's prorated amount is
                        // added on top, because it has not been stored yet.
                        if (!esCalculoFiniquito && finPaga.Between(calculoNomina.FechaInicio, calculoNomina.FechaFin.EndOfMonth()))
                        {
                            importePagaExtra += importeProrrata.Redondear();
                        }

                        if (esCalculoFiniquito && !esImporteAnual)
                        {
                            if (calculoNomina.Ficha.DatosContrato.FechaBaja.HasValue)
                            {
                                // For settlements, the sum plus the current prorated amount is
                                // also used when the settlement rule applies, even outside the
                                // final month.
                                if (finPaga.Between(calculoNomina.FechaInicio, calculoNomina.FechaFin.EndOfMonth()) || AplicaImporteFiniquito(calculoNomina)) // Añadida utlima condición para el caso de los finiquitos
                                {
                                    importePagaExtra = calculoNomina.ObtenerSumaPagasExtraImportesProrrateados(inicioPaga, finPaga, this.PagaExtra.Codigo);

                                    importePagaExtra += importeProrrata.Redondear();

                                    // Cese en el mes del cobro de la paga: solo se abona la prorrata
                                    if (antigüedadDelFinMesAnterior)
                                    {
                                        importePagaExtra = importeProrrata.Redondear();
                                    }
                                }
                            }
                        }

                        // The computed total is spread over the associated lines so that their
                        // accruals add up to it.
                        SetImporteConceptosAsociadosSegunImportesProrrateados(conceptosAsociados, importePagaExtra);

                        // With prorated totals, the amount to pay is the full prorated amount and
                        // no longer the share by contribution days.
                        importeProrrataAAbonar = importeProrrata;
                    }
                }
            }
        }

        /// <summary>
        /// Calcula el importe y reparte de forma proporcional el importe los conceptos asociados
        /// </summary>
        /// <param name="conceptosAsociados">Collección de los conceptos asociados</param>
        /// <param name="importePagaExtra">Importe de la paga extra</param>
        private static void SetImporteConceptosAsociadosSegunImportesProrrateados(IList<Concepto> conceptosAsociados, decimal importePagaExtra)
        {
            if (conceptosAsociados != null && conceptosAsociados.Count > 0)
            {
                // A cast that fails yields null, which would throw here. The list is expected to
                // hold only ConceptoSalarialNomina.
                var importeTotal = conceptosAsociados.Sum(x => (x as ConceptoSalarialNomina).Devengo);
                decimal importeCalculado = 0;
                // A total of zero or less leaves the lines untouched. This avoids a division by
                // zero, and negative totals are not redistributed.
                if (importeTotal > 0)
                {
                    foreach (ConceptoSalarialNomina conceptoSalarialNomina in conceptosAsociados)
                    {
                        conceptoSalarialNomina.Devengo = (importePagaExtra / importeTotal * conceptoSalarialNomina.Devengo).Redondear();
                        conceptoSalarialNomina.Importe = conceptoSalarialNomina.Devengo;
                        importeCalculado += conceptoSalarialNomina.Devengo;
                        // The rounding remainder goes to the last line only. Example: 100 split
                        // over three equal lines gives 33.33 + 33.33 + 33.34.
                        if (importePagaExtra - importeCalculado != 0)
                        {
                            // IndexOf finds the first equal element. If an earlier element equals
                            // the last one, the remainder may never be placed.
                            if (conceptosAsociados.IndexOf(conceptoSalarialNomina) == conceptosAsociados.Count - 1)
                            {
                                conceptoSalarialNomina.Devengo += importePagaExtra - importeCalculado;
                                conceptoSalarialNomina.Importe = conceptoSalarialNomina.Devengo;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calcula los días de paga de una paga extra en una nómina del mes
        /// </summary>
        /// <param name="calculoNomina">Calculo de la nómina para el cual queremos calcular los dias de la paga</param>
        /// <param name="esCalculoFiniquito">TRUE para indicar que el calculo es de un finiquito ordinario. FALSO en caso contrario</param>
        /// <returns>Dias de la paga</returns>
        private decimal DiasDePaga(CalculoNominaBase calculoNomina, bool esCalculoFiniquito = false)
        {
            if (calculoNomina.Variaciones != null && calculoNomina.Variaciones.Count > 0)
            {
                // A days-of-bonus variation for this month and this bonus replaces the computed
                // days entirely, and no absence days are deducted from it.
                var existeVariacion = calculoNomina.Variaciones.OfType<VariacionDiaYHora>().Where(x => x.Mes == calculoNomina.FechaInicio.Month
                    && x.Anyo == calculoNomina.FechaInicio.Year && x.Tipo == TipoDiaYHoraEnum.DiasPagaExtra && x.PagaExtra != null
                    && x.PagaExtra.Codigo == this.PagaExtra.Codigo).FirstOrDefault();

                if (existeVariacion != null)
                {
                    return existeVariacion.TotalDias;
                }
            }
            var dias = this.AplicarReglaDeTresDiasDePaga(calculoNomina, false, false, esCalculoFiniquito);
            var diasADescontar = this.DiasDePagaADescontar(calculoNomina, esCalculoFiniquito);

            // Days = days by the rule of three, minus absence days scaled to the tariff.
            return (dias - diasADescontar).Redondear();
        }

        /// <summary>
        /// Calcula los días de paga a descontar por una paga extra en una nómina del mes
        /// </summary>
        /// <param name="calculoNomina">Calculo de la nómina para el cual queremos calcular los dias de la paga</param>
        /// <param name="esCalculoFiniquito">TRUE para indicar que el calculo es de un finiquito ordinario. FALSO en caso contrario</param>
        /// <returns>Dias de la paga</returns>
        private decimal DiasDePagaADescontar(CalculoNominaBase calculoNomina, bool esCalculoFiniquito)
        {
            var diasDescontadosPorFicha = this.DiasDescuentoPagaExtraFicha(calculoNomina, esCalculoFiniquito);
            var diasDescontadosEnElPeriodo = this.DiasDescontadosEnElPeriodo(calculoNomina, esCalculoFiniquito);
            var diasDescontados = diasDescontadosPorFicha + diasDescontadosEnElPeriodo;
            var diasPagaSegunLaTarifa = this.DiasPagaSegunLaTarifa(calculoNomina);

            // Absence days are scaled from the bonus period to the tariff days. Example: 15
            // absence days * 30 / 360 = 1.25 days.
            return ((diasDescontados) * diasPagaSegunLaTarifa) / DiasDelPeriodoDeLaPaga(calculoNomina, esCalculoFiniquito);
        }

        /// <summary>
        /// Calcular el total para dos conceptos salariales y una fecha (Dia completo si hay 30 días)
        /// </summary>
        /// <param name="concepto">El concepto salarial a calcular</param>
        /// <param name="calculoNomina">El calculo de nomina que nos facilita todos los importes necesarios</param>
        /// <param name="descontarBajas">True para descontar las bajas en el importe</param>
        /// <param name="esImporteAnual">Indica si se calcula el importe para una nómina anual</param>
        /// <param name="esCalculoFiniquito">Indica si se calcula el importe de la paga extra de un finiquito</param>
        /// <returns>El importe total a cobrar de los proporcionales a la nómina</returns>
        protected decimal CalcularImporteTotalPaga(ConceptoSalarialTrabajador concepto, CalculoNominaBase calculoNomina, bool descontarBajas, bool esImporteAnual = false, bool esCalculoFiniquito = false)
        {
            int diasDiarios = 30;
            decimal importeDiario = 0;
            IConceptoCalculator calculo = ConceptoCalculatorFactory.ObtenerCalculador(concepto);
            if (calculoNomina.CriterioCalculoAtraso.HasValue)
            {
                // In automatic back-pay runs, agreement concepts listed among the included or
                // excluded concepts add nothing.
                if (calculoNomina.CriterioCalculoAtraso.Value != CriterioDeCalculoEnum.AtrasoManual && calculoNomina.ConceptosIncluidosExcluidos.Any(x => x.IsCuentaConvenio() && x.Codigo == concepto.ConceptoSalarialMaestro.Codigo))
                {
                    return 0;
                }
            }

            // With a configured number of months, the daily amount is the average of previous
            // months. This happens only when absences are deducted, that is, outside the prorated
            // calculation.
            if (concepto.ConceptoSalarialMaestro.NumMesesCalculoPagasExtraVacaciones.HasValue && descontarBajas)
            {
                var importeCalculadorTemp = new ImporteDiarioMediaMesesAnterioresCalculator(concepto);
                importeDiario = importeCalculadorTemp.CalcularImporte(calculoNomina);
            }
            else
            {
                if (concepto.HasClaveDiaria)
                {
                    importeDiario = calculo.CalcularImporteConceptoPagasFiniquitos(calculoNomina, null, false, false, true);
                }
                else
                {
                    // Concepts without a daily key get their daily amount from a 30-day month.
                    importeDiario = calculo.CalcularImporteConceptoPagasFiniquitos(calculoNomina, diasDiarios, false, false, true);
                }
            }

            return this.CalcularImporteTotalPaga(importeDiario, calculoNomina, descontarBajas, esImporteAnual, esCalculoFiniquito);
        }

        /// <summary>
        /// Calcular el total en base al importe diario y el calculo de la nómina
        /// </summary>
        /// <param name="importeDiario">Importe diario para el calculo</param>
        /// <param name="calculoNomina">Calculo de la nómina actual</param>
        /// <param name="descontarBajas">Indica si es necesario descontar los días de baja</param>
        /// <param name="esImporteAnual">Indica si es un calculo para importe anual</param>
        /// <param name="esCalculoFiniquito">Indica si se calcula el importe de la paga extra de un finiquito</param>
        /// <returns>Importe total de la paga</returns>
        private decimal CalcularImporteTotalPaga(decimal importeDiario, CalculoNominaBase calculoNomina, bool descontarBajas, bool esImporteAnual = false, bool esCalculoFiniquito = false)
        {
            if (calculoNomina == null)
            {
                throw new ArgumentNullException("calculoNomina");
            }
            // Not deducting absences means this is the prorated calculation, which changes the
            // period used by the rule of three.
            bool esCalculoProrrateo = !descontarBajas;
            decimal dias = 0;
            if (esImporteAnual)
            {
                dias = this.DiasPagaSegunLaTarifa(calculoNomina);
            }
            else
            {
                dias = this.AplicarReglaDeTresDiasDePaga(calculoNomina, esCalculoProrrateo, esImporteAnual, esCalculoFiniquito);
            }
            decimal importeANotificar = importeDiario * dias;
            if (!esImporteAnual)
            {
                if (calculoNomina.Variaciones != null && calculoNomina.Variaciones.Count > 0)
                {
                    // This filter checks PagaExtra for null, like the one in DiasDePaga.
                    // A days variation without a bonus is skipped.
                    var existeVariacion = calculoNomina.Variaciones.OfType<VariacionDiaYHora>().Where(x => x.Mes == calculoNomina.FechaInicio.Month
                                && x.Anyo == calculoNomina.FechaInicio.Year && x.Tipo == TipoDiaYHoraEnum.DiasPagaExtra && x.PagaExtra != null
                                && x.PagaExtra.Codigo == this.PagaExtra.Codigo).FirstOrDefault();
                    if (existeVariacion != null)
                    {
                        // A days variation fixes the amount and skips the absence deduction.
                        importeANotificar = importeDiario * existeVariacion.TotalDias;
                        return importeANotificar;
                    }
                }
            }

            if (!descontarBajas || esImporteAnual)
            {
                return importeANotificar;
            }
            var diasADescontar = DiasDePagaADescontar(calculoNomina, esCalculoFiniquito);

            // Example: daily 40 with 30 days, minus 1.25 absence days, gives 1200 - 50 = 1150.
            return importeANotificar - (importeDiario * diasADescontar);
        }

        /// <summary>
        /// Obtiene la suma de días parciales descontados por antigüedad según el proyecto del trabajador. En caso de no tener proyecto, se calculan por el centro
        ///  Si el periodo es mensual y el empleado ha estado de baja todos los días del periodo del cálculo, no se le han de aplicar esos días de descuento
        /// </summary>
        /// <param name="calculoNomina">Cálculo de nómina en curso</param>
        /// <param name="esProrrata">TRUE para indicar que es un calculo de prorrata(Distribución prorrateada)</param>
        /// <returns>Dias descontados</returns>
        protected decimal DiasDescontadosEnElPeriodo(CalculoNominaBase calculoNomina, bool esProrrata = false)
        {
            decimal diasDescontados = 0;
            // Each absence type adds its days only when the bonus is set to deduct that type. The
            // incapacity types also need benefit calculations to be present.
            if (this.AplicaDescuentoDeDiasEnElPeriodo(calculoNomina, esProrrata))
            {
                if (this.PagaExtra.DescontarAbsentismo)
                {
                    diasDescontados += calculoNomina.DiasCotizadosBaseMinimaAbsentismo;
                }
                if (this.PagaExtra.DescontarHuelga)
                {
                    diasDescontados += calculoNomina.DiasHuelga;
                }
                if (this.PagaExtra.DescontarInactividad)
                {
                    diasDescontados += calculoNomina.DiasInactividad;
                }
                if (this.PagaExtra.DescontarPermisoNoRetribuido)
                {
                    diasDescontados += calculoNomina.DiasCotizadosBaseMinimaPermisoNoRetribuido;
                }
                if (this.PagaExtra.DescontarAsuntosPropios)
                {
                    diasDescontados += calculoNomina.DiasAsuntosPropios;
                }
                if (PagaExtra.DescontarSancion)
                {
                    diasDescontados += calculoNomina.DiasSancion;
                }
                if (PagaExtra.DescontarEre)
                {
                    diasDescontados += calculoNomina.DiasEreCotizados;
                }
                if (PagaExtra.DescontarEnfermedad && calculoNomina.CalculoPrestacionesIT != null)
                {
                    diasDescontados += calculoNomina.CalculoPrestacionesIT.DiasADescontarPorEnfermedad(this.PagaExtra);
                }
                if (PagaExtra.DescontarAccidente && calculoNomina.CalculoPrestacionesIT != null)
                {
                    diasDescontados += calculoNomina.CalculoPrestacionesIT.DiasADescontarPorAccidenteLaboral(this.PagaExtra);
                }
                if (PagaExtra.DescontarMaternidadPaternidad && calculoNomina.CalculoPrestacionesIT != null)
                {
                    diasDescontados += calculoNomina.CalculoPrestacionesIT.DiasADescontarPorMaternidadPaternidad(this.PagaExtra);
                }
                if (PagaExtra.DescontarRiesgoEmbarazo && calculoNomina.CalculoPrestacionesIT != null)
                {
                    diasDescontados += calculoNomina.CalculoPrestacionesIT.DiasADescontarPorRiesgoEmbarazo(this.PagaExtra);
                }
            }

            return diasDescontados;
        }

        /// <summary>
        /// Indica si aplica el descuento de dias de IT y AD para la paga extra
        /// </summary>
        /// <param name="calculo">Cálculo de nómina</param>
        /// <param name="esProrrata">TRUE para indicar que es un calculo de prorrata</param>
        /// <returns>TRUE si se descuentan los días en el periodo</returns>
        private bool AplicaDescuentoDeDiasEnElPeriodo(CalculoNominaBase calculo, bool esProrrata = true)
        {
            DateTime inicioPaga = this.PagaExtra.FechaInicioDeLaPaga(calculo, esProrrata);
            DateTime finPaga = this.PagaExtra.FechaFinDeLaPaga(calculo, esProrrata);
            // With esProrrata or month-by-month distribution the result is always true. The final
            // clause is covered by the plain esProrrata clause before it, so it never changes the
            // result.
            return this.DistribucionPagaExtra == DistribucionPagasExtra.AbonarMesAMes || esProrrata ||
                calculo.FechaInicio.Between(inicioPaga, finPaga) ||
                (esProrrata && calculo.DiasCotizadosAlta == 0);
        }

        /// <summary>
        /// Calcula los dias de paga cuando hay días de alta/baja de la ficha actual dentro del periodo de la paga
        /// </summary>
        /// <param name="calculoNomina">Cálculo de la nómina</param>
        /// <param name="esCalculoProrrateo">TRUE para indicar que es un calculo de prorrata</param>
        /// <param name="esImporteAnual">TRUE para indicar que es un calculo de importe anual</param>
        /// <param name="esCalculoFiniquito">TRUE si el calculo es de finiquito</param>
        /// <returns>Dias de la paga</returns>
        protected decimal AplicarReglaDeTresDiasDePaga(CalculoNominaBase calculoNomina, bool esCalculoProrrateo, bool esImporteAnual = false, bool esCalculoFiniquito = false)
        {
            // Full employment across the period gives the full tariff days, except for settlements
            // and for calculation by working-day distribution, which always go through the rule of
            // three.
            if (esImporteAnual || (this.AltaTodoElPeriodoDeLaPaga(calculoNomina, esCalculoProrrateo) && !esCalculoFiniquito && !calculoNomina.AplicaParticularidad(ParticularidadesEnum.CalculoImporteMensualPorDistribucionJornada)))
            {
                return this.DiasPagaSegunLaTarifa(calculoNomina);
            }
            decimal diasPagaSegunLaTarifa = this.DiasPagaSegunLaTarifa(calculoNomina);
            decimal diasAltaDentroDeLaPaga = this.DiasAltaDentroDeLaPaga(calculoNomina, esCalculoProrrateo, esCalculoFiniquito);
            decimal diasDelPeriodoDeLaPaga = this.DiasDelPeriodoDeLaPaga(calculoNomina, esCalculoProrrateo || esCalculoFiniquito);
            // Example: 30 tariff days * 90 days employed / 360 period days = 7.5 days.
            decimal dias = diasPagaSegunLaTarifa * diasAltaDentroDeLaPaga / diasDelPeriodoDeLaPaga;
            return dias;
        }

        /// <summary>
        /// Calcula los días de alta dentro del periodo de la paga extra
        /// </summary>
        /// <param name="calculoNomina">Cálculo de la nómina</param>
        /// <param name="esCalculoProrrateo">TRUE para indicar que es un calculo de prorrata</param>
        /// <param name="esCalculoFiniquito">TRUE si el calculo es de finiquito</param>
        /// <param name="fechaInicioAnticipo">Fecha de entrada de la factura[Este parametro es usado en el calculo de anticpos, donde los días de la paga se tienen que contabilizar en base a l afecha de entrada de la factura]</param>
        /// <returns>Días de alta</returns>
        protected decimal DiasAltaDentroDeLaPaga(CalculoNominaBase calculoNomina, bool esCalculoProrrateo, bool esCalculoFiniquito = false, DateTime? fechaInicioAnticipo = null)
        {
            if (calculoNomina.Ficha == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("CalculoSinFichaActiva"));
            }
            if (calculoNomina.Ficha.DatosContrato == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("FichaSinDatosContrato"));
            }
            if (calculoNomina.Ficha.DatosContrato.FechaAlta == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ContratoSinFechaAlta"));
            }
            if (calculoNomina.Ficha.DatosContrato.FechaAntiguedad == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ContratoSinFechaAntiguedad"));
            }
            // Accrual counts from the seniority date unless the payroll counts from the start
            // date.
            DateTime fechaAlta = calculoNomina.Ficha.DatosContrato.FechaAntiguedad.Value.StartOfDay();
            if (calculoNomina.AplicaCalculoPagasExtraPorFechaAlta())
            {
                fechaAlta = calculoNomina.Ficha.DatosContrato.FechaAlta.Value.StartOfDay();
            }
            DateTime inicioPaga = this.PagaExtra.FechaInicioDeLaPaga(calculoNomina, esCalculoProrrateo);
            DateTime finPaga = this.PagaExtra.FechaFinDeLaPaga(calculoNomina, esCalculoProrrateo);
            DateTime inicioCobroPaga = this.PagaExtra.FechaCobroPeriodo(calculoNomina);
            var finPagaOtraFicha = this.PagaExtra.FechaInicioDeLaPaga(calculoNomina, false).AddYears(1);
            var finPagaActual = this.PagaExtra.FechaFinDeLaPaga(calculoNomina, false, finPagaOtraFicha);

            // An advance closes the window at the advance date.
            if (fechaInicioAnticipo != null)
            {
                finPaga = fechaInicioAnticipo.Value.EndOfDay();
            }
            // In a settlement where collection comes on or after the period end, and the end of
            // employment falls after the start of the next period, yearly bonuses accrue from the
            // next period up to the end date. The period start is kept when the end of employment
            // falls in the collection month but before collection.
            if (calculoNomina.Ficha.DatosContrato.FechaBaja != null && esCalculoFiniquito && inicioCobroPaga >= finPaga)
            {
                if (finPagaOtraFicha < calculoNomina.Ficha.DatosContrato.FechaBaja.Value)
                {
                    if (this.PagaExtra.TipoProrrateo == TipoProrarrateo.Anual || this.PagaExtra.TipoProrrateo == TipoProrarrateo.AnualMesEntero)
                    {
                        bool mantenerFechasOriginales = esCalculoFiniquito && inicioCobroPaga.Month == calculoNomina.Ficha.DatosContrato.FechaBaja.Value.Month && inicioCobroPaga.Year == calculoNomina.Ficha.DatosContrato.FechaBaja.Value.Year && inicioCobroPaga > calculoNomina.Ficha.DatosContrato.FechaBaja.Value;
                        if (!mantenerFechasOriginales && inicioCobroPaga.Year == finPaga.Year)
                        {
                            inicioPaga = finPagaOtraFicha;
                        }
                        finPaga = calculoNomina.Ficha.DatosContrato.FechaBaja.Value.EndOfDay();
                    }
                }
            }

            if (esCalculoFiniquito)
            {
                if (PagaExtra.FechaCalculo.Value.Year < PagaExtra.FechaCobro.Value.Year)
                {
                    if (calculoNomina.Ficha.DatosContrato.FechaBaja != null && calculoNomina.Ficha.DatosContrato.FechaBaja.Value.Between(finPagaOtraFicha, finPagaActual))
                    {
                        if (calculoNomina.Ficha.DatosContrato.FechaBaja.Value < inicioCobroPaga
                            && calculoNomina.Ficha.DatosContrato.FechaBaja.Value.Year == inicioCobroPaga.Year)
                        {
                            finPaga = calculoNomina.Ficha.DatosContrato.FechaBaja.Value.EndOfDay();
                        }
                        else if (calculoNomina.Ficha.DatosContrato.FechaBaja.Value > inicioCobroPaga
                             && calculoNomina.Ficha.DatosContrato.FechaBaja.Value.Year == inicioCobroPaga.Year)
                        {
                            inicioPaga = finPagaOtraFicha;
                            finPaga = calculoNomina.Ficha.DatosContrato.FechaBaja.Value.EndOfDay();
                        }
                    }
                }
            }

            //Corregimos la fecha de pago hasta final de mes si el pago es menor a enero
            if (inicioCobroPaga < finPagaOtraFicha.AddDays(1)
                && ((inicioCobroPaga.Month < finPagaOtraFicha.AddDays(1).Month && finPagaOtraFicha.AddDays(1).Between(calculoNomina.FechaInicio, calculoNomina.FechaFin)) ||
                (esCalculoFiniquito && inicioCobroPaga < finPagaOtraFicha.AddDays(1) && calculoNomina.FechaInicio.Between(finPagaOtraFicha.AddDays(1), calculoNomina.FechaFin))))
            {
                inicioPaga = finPagaOtraFicha;
                if (calculoNomina.Ficha.DatosContrato.FechaBaja != null && calculoNomina.Ficha.DatosContrato.FechaBaja.Value.Between(calculoNomina.FechaInicio, calculoNomina.FechaFin))
                {
                    finPaga = calculoNomina.Ficha.DatosContrato.FechaBaja.Value.EndOfDay();
                }
            }
            // Calculo para cuando cobran pagas de Junio,Julio y agosto para los que ya cesaron en estos meses
            if (esCalculoFiniquito && inicioCobroPaga > finPaga && fechaAlta > finPaga)
            {
                if (fechaAlta > finPagaOtraFicha)
                {
                    inicioPaga = fechaAlta.AddDays(-1).EndOfDay();
                }
                else if (fechaAlta < finPagaOtraFicha)
                {
                    inicioPaga = finPagaOtraFicha;
                }
            }
            if (calculoNomina.Ficha.DatosContrato.FechaBaja.HasValue)
            {
                if (calculoNomina.Ficha.DatosContrato.FechaBaja.Value < finPaga
                    || (esCalculoFiniquito && inicioCobroPaga > finPaga && finPagaOtraFicha < calculoNomina.Ficha.DatosContrato.FechaBaja.Value
                        && (this.PagaExtra.TipoProrrateo == TipoProrarrateo.Anual || this.PagaExtra.TipoProrrateo == TipoProrarrateo.AnualMesEntero)))
                {
                    finPaga = calculoNomina.Ficha.DatosContrato.FechaBaja.Value.EndOfDay();
                }
            }

            decimal result = 0;

            decimal diasDelPeriodoDeLaPaga = this.DiasDelPeriodoDeLaPaga(calculoNomina, esCalculoProrrateo || esCalculoFiniquito);
            // The prorated calculation always counts the whole period, whatever the start or end
            // dates.
            if (esCalculoProrrateo)
            {
                return diasDelPeriodoDeLaPaga;
            }

            // If calculation method for nómina is with attending to worked hours per working day of the worker, it will add the actual days the employee has worked according to their daily distribution of working hours
            diasDelPeriodoDeLaPaga = DiasDelPeriodoDeLaPagaPorDistribucionJornada(calculoNomina, inicioPaga, finPaga, diasDelPeriodoDeLaPaga);

            // A start after the window end gives zero days.
            if (fechaAlta > finPaga)
            {
                result = 0;
            }
            else if (fechaAlta > inicioPaga.AddDays(1).StartOfDay())
            {
                bool esCobradaEnDiasAnteriores;
                if ((this.PagaExtra.TipoProrrateo == TipoProrarrateo.Semestral || this.PagaExtra.TipoProrrateo == TipoProrarrateo.SemestralMesEntero || this.PagaExtra.TipoProrrateo == TipoProrarrateo.Trimestral || this.PagaExtra.TipoProrrateo == TipoProrarrateo.TrimestralMesEntero) && this.PagaExtra.FechaCalculo.Value.Year < this.PagaExtra.FechaCobro.Value.Year)
                {
                    esCobradaEnDiasAnteriores = true;
                }
                else
                {
                    esCobradaEnDiasAnteriores = false;
                }
                if (esCobradaEnDiasAnteriores && esCalculoFiniquito)
                {
                    fechaAlta = finPagaOtraFicha.AddDays(1).StartOfDay();
                }

                result = this.DiasDesdeElAlta(calculoNomina, fechaAlta, finPaga);
            }
            else if (calculoNomina.Ficha.DatosContrato.FechaBaja != null)
            {
                result = this.DiasDesdeElAlta(calculoNomina, inicioPaga.AddDays(1).StartOfDay(), finPaga);
            }
            else
            {
                result = diasDelPeriodoDeLaPaga;
            }

            // The absolute value guards against an inverted window giving a negative count.
            return Math.Abs(result);
        }

        /// <summary>
        /// Calcula los dias del periodo de la paga en función de la distribución de la jornada del trabajador
        /// </summary>
        /// <param name="calculoNomina">Cálculo de la nómina</param>
        /// <param name="inicioPaga">Inicio de la paga extra</param>
        /// <param name="finPaga">Fin de la paga extra</param>
        /// <param name="diasDelPeriodoDeLaPaga">Días del periodo de la paga extra en el calculo de la prorrateada</param>
        /// <returns>Dias del periodo de la paga extra de la jornada del trabajador</returns>
        private static decimal DiasDelPeriodoDeLaPagaPorDistribucionJornada(CalculoNominaBase calculoNomina, DateTime inicioPaga, DateTime finPaga, decimal diasDelPeriodoDeLaPaga)
        {
            if (calculoNomina.AplicaParticularidad(ParticularidadesEnum.CalculoImporteMensualPorDistribucionJornada))
            {
                // Days are counted from the working calendar and split at the year boundary, so
                // each year's distribution is used.
                diasDelPeriodoDeLaPaga = calculoNomina.ObtenerDiasConDistribucionJornada(inicioPaga, inicioPaga.EndOfYear());
                if (inicioPaga.Year != finPaga.Year)
                {
                    diasDelPeriodoDeLaPaga += calculoNomina.ObtenerDiasConDistribucionJornada(finPaga.StartOfYear(), finPaga);
                }

                if (calculoNomina.AplicaParticularidad(ParticularidadesEnum.AbonarProporcionDiasDescansoSemanal))
                {
                    // Example: 250 working days plus 40 % for weekly rest gives 250 + 100 = 350
                    // days.
                    decimal diasDescanso = (new decimal(0.4) * diasDelPeriodoDeLaPaga).Redondear();
                    diasDelPeriodoDeLaPaga += diasDescanso;
                }
            }
            return diasDelPeriodoDeLaPaga;
        }

        /// <summary>
        /// Calcula los días desde la fecha de alta hasta la fecha fin de paga
        /// </summary>
        /// <param name="calculo">Cálculo de la nómina</param>
        /// <param name="fechaAlta">Fecha de alta</param>
        /// <param name="finPaga">Fecha fin de paga</param>
        /// <returns>Días desde el alta hasta el final de la paga</returns>
        protected virtual decimal DiasDesdeElAlta(CalculoNominaBase calculo, DateTime fechaAlta, DateTime finPaga)
        {
            if (calculo.AplicaParticularidad(ParticularidadesEnum.CalculoImporteMensualPorDistribucionJornada))
            {
                return DiasDelPeriodoDeLaPagaPorDistribucionJornada(calculo, fechaAlta, finPaga, 0);
            }

            // Daily payroll counts calendar days. Monthly payroll counts 30-day months plus the
            // days left over.
            if (calculo.TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
            {
                return fechaAlta.TotalDays(finPaga);
            }
            else
            {
                var fechaTemp = fechaAlta;
                var mesesCompletos = 0;
                // The loop steps forward month by month until it reaches the end. Whole months are
                // counted only while the next step stays before the end.
                do
                {
                    fechaTemp = fechaTemp.AddMonths(1);
                    if (fechaTemp < finPaga)
                    {
                        mesesCompletos++;
                    }
                }
                while (fechaTemp < finPaga);
                var tempPaga = fechaTemp.AddMonths(-1);

                var diasTempPaga = tempPaga.StartOfDay() > finPaga.EndOfDay() ? finPaga.StartOfDay().TotalDays(tempPaga.EndOfDay()) : tempPaga.StartOfDay().TotalDays(finPaga.EndOfDay());
                if (diasTempPaga > 0)
                {
                    // Full-month bonus types round any leftover days up to one more whole month.
                    if (this.PagaExtra.TipoProrrateo == TipoProrarrateo.AnualMesEntero ||
                        this.PagaExtra.TipoProrrateo == TipoProrarrateo.SemestralMesEntero ||
                        this.PagaExtra.TipoProrrateo == TipoProrarrateo.TrimestralMesEntero)
                    {
                        diasTempPaga = 0;
                        mesesCompletos++;
                    }
                }
                // A complete February counts as 30. Leftover days in any other month are capped at
                // 30.
                if (tempPaga.Month == 2 && diasTempPaga == tempPaga.StartOfMonth().TotalDays(tempPaga.EndOfMonth()))
                {
                    diasTempPaga = 30;
                }
                else if (tempPaga.Month != 2 && diasTempPaga > 30)
                {
                    diasTempPaga = 30;
                }

                // Example: 2 whole months plus 10 leftover days gives 70 days.
                return (mesesCompletos * 30) + diasTempPaga;
            }
        }

        /// <summary>
        /// Dias de paga segun la tarifa y el tipo de calculo de nómina
        /// </summary>
        /// <param name="calculo">Calculo de la nómina</param>
        /// <returns>Días de la paga según la tarifa</returns>
        public decimal DiasPagaSegunLaTarifa(CalculoNominaBase calculo)
        {
            return calculo.ObtenerDiasPagaSegunLaTarifa(this.PagaExtra);
        }

        /// <summary>
        /// Indica si el trabajador ha estado de alta todos los días de la paga extra actual
        /// </summary>
        /// <param name="calculoNomina">Calculo de la nómina</param>
        /// <param name="esCalculoProrrateo">TRUE para indicar que es un calculo de prorrata</param>
        /// <returns>Si ha estado de alta todo el periodo</returns>
        protected bool AltaTodoElPeriodoDeLaPaga(CalculoNominaBase calculoNomina, bool esCalculoProrrateo)
        {
            DateTime inicioPaga = this.PagaExtra.FechaInicioDeLaPaga(calculoNomina, esCalculoProrrateo);
            DateTime finPaga = this.PagaExtra.FechaFinDeLaPaga(calculoNomina, esCalculoProrrateo);
            // Missing contract data or a missing seniority date is treated as employment for the
            // whole period.
            if (calculoNomina.Ficha.DatosContrato == null)
            {
                return true;
            }
            if (calculoNomina.Ficha.DatosContrato.FechaAntiguedad == null)
            {
                return true;
            }
            DateTime fechaAlta = calculoNomina.Ficha.DatosContrato.FechaAntiguedad.Value;
            if (calculoNomina.AplicaCalculoPagasExtraPorFechaAlta())
            {
                fechaAlta = calculoNomina.Ficha.DatosContrato.FechaAlta.Value;
            }
            // Employment for the whole period requires a start before the period start and no end
            // of employment before the period end.
            if (fechaAlta < inicioPaga)
            {
                if (calculoNomina.Ficha.DatosContrato.FechaBaja == null)
                {
                    return true;
                }
                else if (calculoNomina.Ficha.DatosContrato.FechaBaja != null && calculoNomina.Ficha.DatosContrato.FechaBaja.Value.EndOfDay() < finPaga)
                {
                    return false;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Obtiene los días cotizados para el calculo de la paga extra
        /// </summary>
        /// <param name="calculoNomina">Calculo de la nómina</param>
        /// <param name="esProrrata">TRUE para indicar que es un calculo de prorrata</param>
        /// <returns>Dias cotizados de la paga extra</returns>
        public decimal ObtenerDiasCotizadosParaLaPaga(CalculoNominaBase calculoNomina, bool esProrrata = false)
        {
            var diasCotizadosCalc = calculoNomina.DiasActivosPagaExtra;
            if (this.DistribucionPagaExtra == DistribucionPagasExtra.AbonarMesAMes)
            {
                decimal diasCot;
                if (calculoNomina.HasDiasPagaExtra(this.PagaExtra, out diasCot))
                {
                    diasCotizadosCalc = diasCot;
                }
            }

            var diasDescontados = this.DiasDescontadosEnElPeriodo(calculoNomina, esProrrata);

            if (calculoNomina.TipoCalculoNomina == TipoCalculoNominaEnum.Mensual)
            {
                // In a monthly payroll, a whole February of absence deducts the actual
                // contribution days, so a 28-day month is not set against 30 days.
                if (diasDescontados == DateTime.DaysInMonth(calculoNomina.FechaInicio.Year, calculoNomina.FechaInicio.Month)) // Caso raiz 113803, trabajador rd, de baja entera en febrero
                {
                    if (calculoNomina.FechaInicio.Month == 2)
                    {
                        diasDescontados = diasCotizadosCalc;
                    }
                }
            }

            var diasCotizadosPaga = diasCotizadosCalc - diasDescontados;

            // The day count never goes below zero.
            diasCotizadosPaga = diasCotizadosPaga < 0 ? 0 : diasCotizadosPaga;

            return diasCotizadosPaga;
        }

        /// <summary>
        /// Prorratear el importe para abonar ese mes en base a los días cotizados ese mes
        /// </summary>
        /// <param name="importe">Importe diario</param>
        /// <param name="calculoNomina">Calculo de la nómina actual</param>
        /// <returns>Importe conforme los días cotizados ese mes</returns>
        protected virtual decimal ProrratearImporteAAbonar(decimal importe, CalculoNominaBase calculoNomina)
        {
            var diasPeriodoPaga = this.DiasDelPeriodoDeLaPaga(calculoNomina, true);
            var diasCotizadosPagaImporteAnual = this.ObtenerDiasCotizadosParaLaPaga(calculoNomina, false);
            // Example: 1200 / 360 * 30 days contributed = 100.
            return importe / diasPeriodoPaga * diasCotizadosPagaImporteAnual;
        }

        /// <summary>
        /// Calcular el total para dos conceptos salariales y una fecha (Dia completo si hay 30 días)
        /// </summary>
        /// <param name="concepto">El concepto salarial a calcular</param>
        /// <param name="calculoNomina">El calculo de nomina que nos facilita todos los importes necesarios</param>
        /// <param name="esImporteAnual">Indica si se calcula el importe para una nómina anual</param>
        /// <param name="esCalculoFiniquito">Indica si se calcula el importe de la paga extra de un finiquito</param>
        /// <returns>El importe total a cobrar de los proporcionales a la nómina</returns>
        protected decimal CalcularTotal(ConceptoSalarialTrabajador concepto, CalculoNominaBase calculoNomina, bool esImporteAnual = false, bool esCalculoFiniquito = false)
        {
            return this.CalcularImporteTotalPaga(concepto, calculoNomina, true, esImporteAnual, esCalculoFiniquito);
        }

        /// <summary>
        /// Días a descontar de la paga extra cuando hay pagas adelantadas por cambio de ficha.
        /// </summary>
        /// <param name="calculo">Cálculo de la nómina</param>
        /// <param name="esCalculoFiniquito">TRUE si el calculo es de finiquito</param>
        /// <returns>Días</returns>
        private decimal DiasDescuentoPagaExtraFicha(CalculoNominaBase calculo, bool esCalculoFiniquito = false)
        {
            decimal dias = 0;
            DateTime fechaInicio = this.PagaExtra.FechaInicioDeLaPaga(calculo, false).AddDays(1).StartOfDay();
            DateTime finPaga = this.PagaExtra.FechaFinDeLaPaga(calculo, false);
            DateTime inicioCobroPaga = this.PagaExtra.FechaCobroPeriodo(calculo, false);
            DateTime fechaFinMesAnterior = calculo.FechaInicio.AddDays(-1).EndOfDay();
            // Once both collection and the period end have passed, absences are looked for in the
            // following period.
            if (inicioCobroPaga < fechaFinMesAnterior && finPaga < fechaFinMesAnterior)
            {
                fechaInicio = fechaInicio.AddYears(1);
            }

            if (esCalculoFiniquito && inicioCobroPaga > fechaFinMesAnterior)
            {
                // Settlements in the collection year, two or more years after the period end, move
                // yearly bonuses forward one more year.
                if (inicioCobroPaga.Month < calculo.FechaFin.Month && (inicioCobroPaga.Year - finPaga.Year >= 2))
                {
                    if (this.PagaExtra.TipoProrrateo == TipoProrarrateo.Anual || this.PagaExtra.TipoProrrateo == TipoProrarrateo.AnualMesEntero)
                    {
                        fechaInicio = fechaInicio.AddYears(1);
                    }
                }
            }
            // Outside settlements, bonuses that cross a year count absences up to the period end
            // and not up to the end of the previous month.
            if (!esCalculoFiniquito && this.PagaExtra.FechaCalculo.Value.Year < this.PagaExtra.FechaCobro.Value.Year)
            {
                fechaFinMesAnterior = finPaga;
            }

            // Suponemos que un trabajador ha estado enfermo/accidendado durante todo un periodo y al final causa alta en la empresa, tendríamos que descontado la ficha 2
            // para la prorrata. Ese periodo tendria que incluir la ficha 2 y no la ficha 1. Para ello hacemos finPaga  hasta 1 año mas
            if (esCalculoFiniquito && calculo.FechaFin > finPaga)
            {
                if (this.PagaExtra.TipoProrrateo == TipoProrarrateo.Anual || this.PagaExtra.TipoProrrateo == TipoProrarrateo.AnualMesEntero)
                {
                    if (calculo.FechaInicio.Between(fechaInicio.AddYears(1), fechaFinMesAnterior.AddYears(1)))
                    {
                        return 0;
                    }
                }
            }

            var fechaAlta = calculo.Ficha.DatosContrato.FechaAntiguedad;
            if (fechaAlta == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ContratoSinFechaAntiguedad"));
            }

            DateTime fechaAltaInicioPaga = fechaAlta.Value.StartOfDay();
            if (calculo.AplicaCalculoPagasExtraPorFechaAlta())
            {
                fechaAltaInicioPaga = calculo.Ficha.DatosContrato.FechaAlta.Value.StartOfDay();
            }
            // Absences before the start date or seniority date are never counted.
            if (fechaAltaInicioPaga > fechaInicio)
            {
                fechaInicio = fechaAltaInicioPaga;
            }

            foreach (Ficha ficha in calculo.Trabajador.GetFichasDelPeriodo(fechaInicio, fechaFinMesAnterior))
            {
                dias += ficha.DiasDescontadosPagasExtra(this.PagaExtra, fechaInicio, fechaFinMesAnterior);
            }
            return dias;
        }

        /// <summary>
        /// Obtiene los días del periodo de la paga extra, si el periodo de cálculo de nomina es mensual toma el periodo del mes
        /// </summary>
        /// <param name="calculo">Calculo de la nómina</param>
        /// <param name="esCalculoProrrateo">TRUE para indicar que es el calculo de la prorrata</param>
        /// <param name="esEmbargo">TRUE para indicar que es el calculo de un embargo</param>
        /// <returns>Días del periodo de la paga extra</returns>
        public virtual decimal DiasDelPeriodoDeLaPaga(CalculoNominaBase calculo, bool esCalculoProrrateo = false, bool esEmbargo = false)
        {
            if (calculo.TipoCalculoNomina == TipoCalculoNominaEnum.Mensual || esEmbargo)
            {
                return this.FactorProrrateo();
            }
            DateTime inicio = this.PagaExtra.FechaInicioDeLaPaga(calculo, esCalculoProrrateo);
            DateTime fin = this.PagaExtra.FechaFinDeLaPaga(calculo, esCalculoProrrateo);
            return inicio.TotalDays(fin);
        }

        /// <summary>
        /// Obtiene los conceptos a calcular para el calculo de la paga extra
        /// </summary>
        /// <param name="calculoNomina">Cálculo de Nómina</param>
        /// <returns>Lista de los conceptos</returns>
        protected IList<ConceptoSalarialTrabajador> ObtenerConceptosACalcular(CalculoNominaBase calculoNomina)
        {
            var conceptosACalcular = new List<ConceptoSalarialTrabajador>();
            if (calculoNomina == null)
            {
                throw new NoSePuedeCalcularLaProrrataDeLasPagasExtraException(ResourceProviderFactory.TranslateLabel("CalculoNominaNoNull"));
            }

            ConceptosPagasGarantias conceptosIncluidos = this.ObtenerConceptosPagasGarantia(calculoNomina);

            // With no guarantees defined the list comes back empty, not null.
            if (conceptosIncluidos == null)
            {
                return conceptosACalcular;
            }
            // Back-pay runs add further concepts to this list.
            IList<ConceptoSalarialTrabajador> conceptosCalculados = conceptosIncluidos.ObtenerConceptosACalcular(calculoNomina, TipoGarantiaEnum.PagaExtra).ToList();
            this.AnyadirConceptosNoIncluidosCalculoAtraso(calculoNomina, conceptosCalculados, conceptosIncluidos);

            return conceptosCalculados;
        }

        /// <summary>
        /// Añadir conceptos que se cobran pero que el usuario no ha marcado como pagas extra
        /// </summary>
        /// <param name="calculoNomina">Calculo de la nómina</param>
        /// <param name="conceptosACalcular">Colección de los conceptos asociados al calculo de la nómina</param>
        /// <param name="conceptosIncluidos">Colección de los conceptos incluidos al calculo de la nómina</param>
        private void AnyadirConceptosNoIncluidosCalculoAtraso(CalculoNominaBase calculoNomina, IList<ConceptoSalarialTrabajador> conceptosACalcular, ConceptosPagasGarantias conceptosIncluidos)
        {
            if (calculoNomina.CriterioCalculoAtraso.HasValue)
            {
                // Only the first payroll for this record and these dates is used. Its concepts
                // that are not already being calculated enter with key W, flagged as excluded from
                // salary reduction.
                var nominaActual = calculoNomina.RepositoryFactory.GetAllMatching<Nomina>(NominaSpecification.GetNominasByDateAndFicha(calculoNomina.Ficha, calculoNomina.FechaInicio, calculoNomina.FechaFin)).FirstOrDefault();
                if (nominaActual != null && nominaActual.ConceptosSalariales != null)
                {
                    var conceptosNominaNoIncluidos = nominaActual.ConceptosSalariales.Where(x => !conceptosACalcular.Any(y => y.ConceptoSalarialMaestro.Codigo.ToString() == x.Codigo)).ToList();
                    foreach (var item in conceptosIncluidos.ObtenerConceptosACalcular(conceptosNominaNoIncluidos, TipoGarantiaEnum.PagaExtra).ToList())
                    {
                        // A concept with a deduction and no accrual becomes a discount.
                        var importeConcepto = item.Devengo > 0 ? item.Devengo : item.Deduccion;
                        var conceptoMaestro = calculoNomina.ObtenerConceptoSalarialPorCodigo(item.Codigo.ToInt32());
                        if (conceptoMaestro != null)
                        {
                            var conceptoNominaTrabajador = TrabajadorFactory.CreateConceptoSalarialTrabajador(conceptoMaestro
                                , ClaveCalculoConceptoSalarial.W, importeConcepto, null, null);
                            conceptoNominaTrabajador.ExcluidoReduccionSalarialTrabajador = true;
                            conceptoNominaTrabajador.EsDescuentoTrabajador = item.Deduccion > 0;
                            conceptosACalcular.Add(conceptoNominaTrabajador);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calcula el importe de los conceptos asociados a las pagas extra
        /// </summary>
        /// <param name="calculoNomina">Calculo de la nómina</param>
        /// <returns>Garantias asociadas a la paga extra</returns>
        private ConceptosPagasGarantias ObtenerConceptosPagasGarantia(CalculoNominaBase calculoNomina)
        {
            if (this.PagaExtra == null)
            {
                throw new ArgumentNullException("pagaExtra");
            }

            // Only daily and monthly payroll have guarantees. Any other type throws.
            if (calculoNomina.TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
            {
                if (this.PagaExtra.PagasTarifasDiarias == null)
                {
                    throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("PagaExtraXNoDefinidaPagasGarantiasTarifasDiarias"), this.PagaExtra.Nombre));
                }

                return this.PagaExtra.PagasTarifasDiarias;
            }
            else if (calculoNomina.TipoCalculoNomina == TipoCalculoNominaEnum.Mensual)
            {
                if (this.PagaExtra.PagasTarifasMensuales == null)
                {
                    throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("PagaExtraXNoDefinidasPagasGarantiasTarifasMenusales"), this.PagaExtra.Nombre));
                }

                return this.PagaExtra.PagasTarifasMensuales;
            }
            else
            {
                throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("ParaExtraXNoDefinidasPagasGarantiasTarifa"), this.PagaExtra.Nombre));
            }
        }

        /// <summary>
        /// Obtiene el importe del concepto prorrata cuando hay una variación.
        /// Si el importe solicitado es 0 se calculará el importe con el proporcional de la paga y a jornada completa
        /// </summary>
        /// <param name="calculoNomina">Calculo de la nómina</param>
        /// <returns>Importe</returns>
        protected decimal? GetImporteProrrataByVariacionConcepto(CalculoNominaBase calculoNomina)
        {
            decimal? importeProrrata = null;
            if (calculoNomina.HasConceptosSalarialesEspeciales)
            {
                VariacionConceptoSalarialTrabajador variacion = null;
                try
                {
                    // Variations are matched to the bonus on the second and third digits of the
                    // code. A failure while matching is reported as a variation without an
                    // association.
                    variacion = calculoNomina.ConceptosSalarialesEspeciales.FirstOrDefault(x => x.Tipo == TipoConceptoSalarialEnum.Concepto
                                                                                                                    && x.Concepto.IsConceptoProrrata
                                                                                                                    && x.Concepto.Codigo.ToString().SubstringSafe(1, 2) == this.PagaExtra.Codigo.ToString().SubstringSafe(1, 2));
                }
                catch
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("VariacionesConceptosSalarialesSinAsociacion"));
                }
                if (variacion != null)
                {
                    var importeVariacion = variacion.Importe;
                    var importeReducido = variacion.ImporteReducido;
                    if (calculoNomina.CriterioCalculoAtraso.HasValue)
                    {
                        if (calculoNomina.CriterioCalculoAtraso.Value == CriterioDeCalculoEnum.IncrementoDelImporteDelConceptoPorPorcentajeDeLaFichaDelTrabajador)
                        {
                            ConceptoSalarial conceptoIncluidoExcluido = calculoNomina.ConceptosIncluidosExcluidos
                                .Where(x => x.IsConceptoProrrata && x.Codigo.ToString().SubstringSafe(1, 2) == this.PagaExtra.Codigo.ToString().SubstringSafe(1, 2) && !x.IsExcluded())
                                  .FirstOrDefault();
                            if (conceptoIncluidoExcluido != null)
                            {
                                decimal? porcentajeIncremento = conceptoIncluidoExcluido.GetPorcentajeIncremento();
                                if (porcentajeIncremento.HasValue && porcentajeIncremento.Value > 0)
                                {
                                    // Example: 100 with a 10 % increase gives 110. With a 50 %
                                    // salary reduction it then becomes 110 * 100 / 50 = 220, so
                                    // the reduction applied later is undone beforehand.
                                    importeVariacion = (importeVariacion * (1 + (porcentajeIncremento.Value / 100))).Redondear();
                                    if (calculoNomina.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.HasValue
                                        && calculoNomina.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.GetValueOrDefault() > 0)
                                    {
                                        importeVariacion = (importeVariacion * (100 / calculoNomina.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.Value)).Redondear();
                                    }
                                }
                            }
                        }
                    }
                    var calculador = ConceptoCalculatorFactory.ObtenerCalculador(TrabajadorFactory.CreateConceptoSalarialTrabajador(
                        variacion.Concepto, variacion.Clave, importeVariacion, importeReducido, variacion.Formula));
                    if (calculador != null)
                    {
                        importeProrrata = calculador.CalcularImporte(calculoNomina);
                    }
                    if (calculoNomina.CriterioCalculoAtraso.HasValue)
                    {
                        if (calculoNomina.CriterioCalculoAtraso.Value == CriterioDeCalculoEnum.IncrementoDelImporteDelConceptoPorPorcentajeSobreImportesCalculados)
                        {
                            ConceptoSalarial conceptoIncluidoExcluido = calculoNomina.ConceptosIncluidosExcluidos
                                .Where(x => x.IsConceptoProrrata && x.Codigo.ToString().SubstringSafe(1, 2) == this.PagaExtra.Codigo.ToString().SubstringSafe(1, 2) && !x.IsExcluded())
                                  .FirstOrDefault();
                            if (conceptoIncluidoExcluido != null)
                            {
                                decimal? porcentajeIncremento = conceptoIncluidoExcluido.GetPorcentajeIncremento();
                                if (porcentajeIncremento.HasValue && porcentajeIncremento.Value > 0)
                                {
                                    // Here the increase is applied after the calculator, to the
                                    // computed amount.
                                    importeProrrata = (importeProrrata.Safe() * (1 + (porcentajeIncremento.Value / 100))).Redondear();
                                }
                            }
                        }
                    }
                }
            }
            return importeProrrata;
        }

        /// <summary>
        /// Calcula el importe de los conceptos asociados a la paga extra
        /// </summary>
        /// <param name="calculoNomina">Calculo de la nómina</param>
        /// <param name="conceptosAsociados">Colección de los conceptos asociados</param>
        /// <param name="concepto">Concepto trabajador salarial asociado</param>
        /// <param name="total">Importe total paga extra</param>
        private void AnyadirConceptosAsociadosPagaExtra(CalculoNominaBase calculoNomina, IList<Concepto> conceptosAsociados, ConceptoSalarialTrabajador concepto, decimal total)
        {
            Concepto c = NominasFactory.CrearConceptoSalarialNomina(concepto.ConceptoSalarialMaestro.Codigo.ToString(), concepto.ConceptoSalarialMaestro.Descripcion, 1, total, total, 0, concepto.ClaveCalculo == Entities.Trabajadores.ConceptosSalariales.ClaveCalculoConceptoSalarial.P, false, TipoConceptoEnum.Remuneracion, this.DistribucionPagaExtra, concepto.ClaveCalculo);
            // Negative totals become other discounts only under net adjustment and for net-type
            // concepts. Positive totals of discount concepts become discounts.
            if (total < 0 && calculoNomina.AplicaAjusteImporteNeto())
            {
                if (concepto.BrutoNetoTrabajador.HasValue && (concepto.BrutoNetoTrabajador.Value == Entities.Trabajadores.ConceptosSalariales.BrutoNetoTrabajador.ND || concepto.BrutoNetoTrabajador.Value == Entities.Trabajadores.ConceptosSalariales.BrutoNetoTrabajador.NH || concepto.BrutoNetoTrabajador.Value == Entities.Trabajadores.ConceptosSalariales.BrutoNetoTrabajador.NM))
                {
                    c.ConvertirEnOtrosDescuentos(calculoNomina);
                }
            }
            else if (total > 0 && concepto.EsDescuentoTrabajadorOrCentro)
            {
                c = c.ConvertirEnDescuento();
            }
            conceptosAsociados.Add(c);

            ConceptoSalarial conceptosSalarialAsociado = null;
            // Payment in kind and liquid kind also add a line under a fixed code. For discount
            // concepts that line carries the amount with a negative sign.
            if (concepto.PagoEnEspecieTrabajadorOrCentro)
            {
                conceptosSalarialAsociado = calculoNomina.ObtenerConceptoSalarialPorCodigo(291);
            }
            else if (concepto.EspeciesLiquidasTrabajadorOrCentro)
            {
                conceptosSalarialAsociado = calculoNomina.ObtenerConceptoSalarialPorCodigo(54);
            }
            if (conceptosSalarialAsociado != null)
            {
                decimal importe = concepto.EsDescuentoTrabajadorOrCentro ? -1 * total : total;
                var conceptoNomina = NominasFactory.CrearConceptoSalarialNomina(conceptosSalarialAsociado.Codigo.ToString(), conceptosSalarialAsociado.Descripcion, 1, total, 0
                    , importe, concepto.ClaveCalculo == Entities.Trabajadores.ConceptosSalariales.ClaveCalculoConceptoSalarial.P, false, TipoConceptoEnum.Remuneracion, this.DistribucionPagaExtra, concepto.ClaveCalculo);
                conceptosAsociados.Add(conceptoNomina);
            }
        }
    }
}
