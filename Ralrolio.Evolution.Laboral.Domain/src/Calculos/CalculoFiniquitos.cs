/*
 * Computes the settlement owed when an employment contract ends, on top of a payroll calculation
 * object that it reads from and partly writes to. CalcularImportes runs once per instance. It
 * counts days in service and holidays taken, builds the annual salary and the indemnity
 * calculator, and lists the unpaid extra payments. Most public amounts are then derived lazily and
 * cached in nullable fields. Stored settlement data on DatosBaja, once it exists, replaces several
 * computed values. Unused holiday days are spread month by month from the day after the leaving
 * date, which gives the normalised contribution amounts and the Vacaciones segments.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Realiza el cálculo del finiquito para un contrato de trabajo.
    /// </summary>
    public class CalculoFiniquitos
    {
        #region FIELDS

        /// <summary>
        /// Lazily filled caches for the holiday counts, where null means not yet computed. The day
        /// counts are filled in pairs by the two CalcularDiasAlta methods, and the annual
        /// entitlements are filled by their own getters.
        /// </summary>
        private decimal? diasAltaPeriodo;
        private decimal? diasAltaEjercicioAnteriorEnPeriodoVacaciones;
        private decimal? vacacionesDisfrutadas;
        private decimal? vacacionesDisfrutadasEjercicioAnterior;
        private int? diasVacacionesAnuales;
        private int? diasVacacionesAnualesEjercicioAnterior;
        /// <summary>
        /// List built by CalcularPagasExtraNoDistribuidaPendientesPago. The public getter returns
        /// it only when no stored settlement payments exist.
        /// </summary>
        private IList<ImportePendientePagaExtra> pagasExtrasNoDistribuidasPendientePago;
        /// <summary>
        /// Payroll concept for unused holidays. It is created on the first read of
        /// ConceptoVacacionesNoDisfrutadas or by UpdateConceptoVacacionesNoDisfrutadas.
        /// </summary>
        private ConceptoSalarialNomina conceptoVacacionesNoDisfrutadas;

        /// <summary>
        /// Caches for derived amounts, each null until its getter first runs. The public setters
        /// let callers force a value, and ReCalcularImporteIndemnizacion clears only the two
        /// indemnity amounts.
        /// </summary>
        private decimal? salarioBrutoAnualConPagasExtra;
        private int? mesesTrabajadosTotales;
        private decimal? importeNoTributable;
        private decimal? importeIndemnizacionTributable;
        private decimal? importeExcesoVacacionesDisfrutadas;
        private decimal? vacacionesNoDisfrutadas;

        /// <summary>
        /// Last results of the three normalised holiday getters. Each getter recomputes on every
        /// read and overwrites its field.
        /// </summary>
        private decimal importeVacacionesNormalizadoCC;
        private decimal importeVacacionesNormalizadoCCSinPPE;
        private decimal importeVacacionesNormalizadoCP;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Payroll calculation of the leaving period. Almost every amount here reads from it, and
        /// several getters and methods write totals back to it.
        /// </summary>
        public CalculoNominaBase CalculoNomina { get; set; }

        /// <summary>
        /// Taken from the payroll's Ficha in the constructor. Indemnity settings and stored
        /// settlement data are written into its DatosBaja.
        /// </summary>
        public DatosContrato DatosContrato { get; private set; }

        public DatosBaja DatosBaja
        {
            get
            {
                return this.DatosContrato.DatosBaja;
            }
        }

        /// <summary>
        /// Centre calendar for the year of the payroll's end date. It is null without a payroll or
        /// centre, and the getter throws when the centre has no calendar for that year.
        /// </summary>
        private DatosCalendario Calendario
        {
            get
            {
                if (this.CalculoNomina == null)
                {
                    return null;
                }

                if (this.CalculoNomina.Centro == null)
                {
                    return null;
                }

                // The first calendar whose year matches is used.
                var calendario = this.CalculoNomina.Centro.DatosCalendarios.Where(c => c.Ejercicio == this.CalculoNomina.FechaFin.Year).FirstOrDefault();

                if (calendario == null)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularFiniquitoXNoConfigCalendarioCentro"));
                }

                return calendario;
            }
        }

        /// <summary>
        /// Same lookup for the year before. GetPeriodoVacaciones reads its limit date when the
        /// contract has none, so a missing previous-year calendar stops the holiday count with an
        /// exception.
        /// </summary>
        private DatosCalendario CalendarioEjercicioAnterior
        {
            get
            {
                if (this.CalculoNomina == null)
                {
                    return null;
                }

                if (this.CalculoNomina.Centro == null)
                {
                    return null;
                }

                var calendario = this.CalculoNomina.Centro.DatosCalendarios.Where(c => c.Ejercicio == this.CalculoNomina.FechaFin.Year - 1).FirstOrDefault();

                if (calendario == null)
                {
                    throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("NoCalcularFiniquitoXNoConfigCalendarioXCentro"), this.CalculoNomina.FechaFin.Year - 1));
                }

                return calendario;
            }
        }

        /// <summary>
        /// Set by CalcularImportes and cleared by ReCalcularImporteIndemnizacion. GenerarTramos
        /// refuses to run while it is false.
        /// </summary>
        private bool Calculada { get; set; }

        /// <summary>
        /// Only salary concepts marked as affecting the indemnity feed the annual salary. A new
        /// filtered list is built on every read, and it is empty without a payroll.
        /// </summary>
        private IList<ConceptoSalarialTrabajador> Conceptos
        {
            get
            {
                if (this.CalculoNomina == null)
                {
                    return new List<ConceptoSalarialTrabajador>();
                }

                return
                    this.CalculoNomina.ConceptosSalariales.Where(x => x.AfectaIndemnizacionTrabajadorOrCentro)
                    .ToList();
            }
        }

        /// <summary>
        /// Can return null when the payroll has no extra payments list, so the callers check for
        /// null.
        /// </summary>
        private IList<PagaExtraTrabajador> PagasExtra
        {
            get
            {
                if (this.CalculoNomina == null)
                {
                    return new List<PagaExtraTrabajador>();
                }

                return this.CalculoNomina.PagasExtra;
            }
        }

        /// <summary>
        /// True only for a strictly positive taxable indemnity, so zero or a negative amount counts
        /// as none.
        /// </summary>
        public bool HasIndemnizacionTributable
        {
            get
            {
                return this.ImporteIndemnizacionTributable > decimal.Zero;
            }
        }

        /// <summary>
        /// Created by CalcularImporteIndemnizacion. While it is null, the day, month, year and
        /// maximum properties below return zero.
        /// </summary>
        public ICalculoIndemnizacion CalculoIndemnizacion { get; private set; }

        /// <summary>
        /// Both dates are written by GetPeriodoVacaciones. They hold the window of whichever year,
        /// current or previous, was computed last.
        /// </summary>
        public DateTime FechaInicioVacaciones { get; set; }

        public DateTime FechaFinalVacaciones { get; set; }

        /// <summary>
        /// Master concept passed to the constructor, from which the payroll concept for unused
        /// holidays is built.
        /// </summary>
        private ConceptoSalarial ConceptoMaestroVacacionesNoDisfrutadas { get; set; }

        /// <summary>
        /// Concepto conceptoVacacionesNoDisfrutadas nomina que se creará con los datos de la maestra asociada a
        /// un centro de trabajo y según el tipo nómina.
        /// </summary>
        /// <returns>Concepto salarial según el cálculo del tipo de nómina.</returns>
        public ConceptoSalarialNomina ConceptoVacacionesNoDisfrutadas
        {
            get
            {
                // Built once and then reused. Call UpdateConceptoVacacionesNoDisfrutadas to
                // rebuild it after the payroll changes.
                if (this.conceptoVacacionesNoDisfrutadas == null)
                {
                    this.UpdateConceptoVacacionesNoDisfrutadas();
                }                
               
                return this.conceptoVacacionesNoDisfrutadas;
            }
        }

        public void UpdateConceptoVacacionesNoDisfrutadas()
        {
            // The as cast leaves the field null when the payroll creates a concept of another
            // type. ImporteVacacionesNoDisfrutadas then counts no concept amount.
            this.conceptoVacacionesNoDisfrutadas = this.CalculoNomina.CrearConceptoNomina(this.ConceptoMaestroVacacionesNoDisfrutadas) as ConceptoSalarialNomina;
        }

        /// <summary>
        /// Master concept for missing notice. When it is null, ConceptoFaltaPreaviso returns null.
        /// </summary>
        private ConceptoSalarial ConceptoMaestroFaltaPreaviso { get; set; }

        public ConceptoSalarialNomina ConceptoFaltaPreaviso
        {
            get
            {
                // A new concept is calculated on every read, using the calculator chosen from the
                // master concept's code.
                if (this.ConceptoMaestroFaltaPreaviso != null)
                {
                    var calculator = ConceptoCalculatorFactory.ObtenerCalculadorPorCodigo(this.ConceptoMaestroFaltaPreaviso);
                    return calculator.CrearConcepto(this.CalculoNomina) as ConceptoSalarialNomina;
                }

                return null;
            }
        }

        public ConceptoSalarialNomina ConceptoExcesoVacacionesDisfrutadas
        {
            get
            {
                // Only a payroll with an excess-holiday variation gets this concept. The worker
                // concept is taken from the special settlement concepts, and its calculator is
                // chosen by calculation key.
                if (this.CalculoNomina.HasVariacionConceptoExcesoVacacionesDisfrutradas)
                {
                    // Returns null when the worker has no such concept, even when the variation is
                    // present.
                    var contExcesoVacacionesDisfrutadasTrabajador = this.CalculoNomina.ObtenerConceptoTrabajadorFiniquitoFromConceptosEspeciales(ConceptosNominaEnum.ExcesoVacacionesDisfrutadas);
                    if (contExcesoVacacionesDisfrutadasTrabajador != null)
                    {
                        var calculator = ConceptoCalculatorFactory.ObtenerCalculadorPorClaveCalculo(contExcesoVacacionesDisfrutadasTrabajador);
                        return calculator.CrearConcepto(this.CalculoNomina) as ConceptoSalarialNomina;
                    }

                    return null;
                }

                return null;
            }
        }

        public decimal VacacionesDisfrutadas
        {
            get
            {
                // VacacionesDisfrutadas and DiasAltaPeriodo are filled together, so reading either
                // one also computes the other.
                if (this.vacacionesDisfrutadas.HasValue)
                {
                    return this.vacacionesDisfrutadas.Value;
                }

                this.CalcularDiasAltaYVacacionesDisfrutadasEnElPeriodo();

                return this.vacacionesDisfrutadas.Value;
            }
        }

        public decimal VacacionesDisfrutadasEjercicioAnterior
        {
            get
            {
                // Previous-year values are filled as a pair by
                // CalcularDiasAltaYVacacionesDisfrutadasEjercicioAnterior. That method also moves
                // the public holiday window dates to the previous year.
                if (this.vacacionesDisfrutadasEjercicioAnterior.HasValue)
                {
                    return this.vacacionesDisfrutadasEjercicioAnterior.Value;
                }

                this.CalcularDiasAltaYVacacionesDisfrutadasEjercicioAnterior();

                return this.vacacionesDisfrutadasEjercicioAnterior.Value;
            }
        }

        public decimal DiasAltaPeriodo
        {
            get
            {
                if (this.diasAltaPeriodo.HasValue)
                {
                    return this.diasAltaPeriodo.Value;
                }

                this.CalcularDiasAltaYVacacionesDisfrutadasEnElPeriodo();

                return this.diasAltaPeriodo.Value;
            }
        }

        public decimal DiasAltaEjercicioAnteriorEnPeriodoVacaciones
        {
            get
            {
                if (this.diasAltaEjercicioAnteriorEnPeriodoVacaciones.HasValue)
                {
                    return this.diasAltaEjercicioAnteriorEnPeriodoVacaciones.Value;
                }

                this.CalcularDiasAltaYVacacionesDisfrutadasEjercicioAnterior();

                return this.diasAltaEjercicioAnteriorEnPeriodoVacaciones.Value;
            }
        }

        public int DiasVacacionesAnuales
        {
            get
            {
                if (this.diasVacacionesAnuales.HasValue)
                {
                    return this.diasVacacionesAnuales.Value;
                }

                // Entitlement for the year of the payroll's start date, cached after the first
                // read.
                this.diasVacacionesAnuales = this.CalculoNomina.GetDiasVacacionesAnuales(this.CalculoNomina.FechaInicio.Year);

                return this.diasVacacionesAnuales.Value;
            }
        }

        public int DiasVacacionesAnualesEjercicioAnterior
        {
            get
            {
                if (this.diasVacacionesAnualesEjercicioAnterior.HasValue)
                {
                    return this.diasVacacionesAnualesEjercicioAnterior.Value;
                }

                // Entitlement for the year before the payroll's start date. It is read only when
                // previous-year pending holidays are included.
                this.diasVacacionesAnualesEjercicioAnterior = this.CalculoNomina.GetDiasVacacionesAnuales(this.CalculoNomina.FechaInicio.Year - 1);

                return this.diasVacacionesAnualesEjercicioAnterior.Value;
            }
        }

        /// <summary>
        /// Annual amount per salary concept that affects the indemnity, rebuilt by
        /// CalcularSalarioBrutoAnualConPagasExtra.
        /// </summary>
        public IDictionary<ConceptoSalarialTrabajador, decimal> ConceptosFiniquito { get; private set; }

        /// <summary>
        /// Annual amount per centre extra payment, keyed by PagaExtraCentro and rebuilt by the same
        /// method.
        /// </summary>
        public Dictionary<PagaExtra, decimal> PagasExtraIndemnizacion { get; private set; }

        public decimal SalarioBrutoAnualConPagasExtra
        {
            get
            {
                // No calcular de nuevo si el objeto DatosFiniquito ya recupera el valor almacenado en BD.
                if (this.DatosBaja != null && this.DatosBaja.DatosFiniquito != null)
                {
                    return this.DatosBaja.DatosFiniquito.SalarioBrutoAnualConPagasExtra;
                }

                // The sum is cached on first read and nothing here clears it. It must therefore
                // first be read after CalcularSalarioBrutoAnualConPagasExtra has filled both
                // dictionaries. For example, 20000 from concepts plus 3000 from extra payments
                // gives 23000. A missing dictionary adds nothing.
                if (!this.salarioBrutoAnualConPagasExtra.HasValue)
                {
                    this.salarioBrutoAnualConPagasExtra = 0;
                    if (this.ConceptosFiniquito != null)
                    {
                        this.salarioBrutoAnualConPagasExtra +=
                            this.ConceptosFiniquito.Sum(x => x.Value);
                    }
                    if (this.PagasExtraIndemnizacion != null)
                    {
                        this.salarioBrutoAnualConPagasExtra +=
                            this.PagasExtraIndemnizacion.Sum(x => x.Value);
                    }

                    return this.salarioBrutoAnualConPagasExtra.Value;
                }

                return this.salarioBrutoAnualConPagasExtra.Value;
            }
        }

        /// <summary>
        /// Número de días trabajos entre las fechas de alta-baja
        /// </summary>
        public int DiasTrabajadosTotales
        {
            get
            {
                if (this.CalculoIndemnizacion == null)
                {
                    return 0;
                }

                return this.CalculoIndemnizacion.DiasTrabajadosTotales;
            }
        }

        /// <summary>
        /// Returns only the months left over after whole years. Segments with 8 and 7 months give
        /// 15, which is one year and 3 months, so this returns 3. The value is cached, so a read
        /// before CalculoIndemnizacion exists fixes it at zero. The setter overrides it.
        /// </summary>
        public int MesesTrabajadosTotales
        {
            get
            {
                if (!this.mesesTrabajadosTotales.HasValue)
                {
                    if (this.CalculoIndemnizacion == null)
                    {
                        this.mesesTrabajadosTotales = 0;
                    }
                    else
                    {
                        int meses = this.CalcularTotalMeses();
                        this.mesesTrabajadosTotales = meses;
                    }
                }

                return this.mesesTrabajadosTotales.Value;
            }
            set
            {
                this.mesesTrabajadosTotales = value;
            }
        }

        /// <summary>
        /// Adds up years and months across all indemnity segments and carries every 12 months into
        /// a year, then returns the remaining months. CalcularTotalAnyos does the same sum and
        /// returns the years instead.
        /// </summary>
        private int CalcularTotalMeses()
        {
            var totalAnyos = 0;
            var totalMeses = 0;

            foreach (var importeIndemnizacion in this.CalculoIndemnizacion.Importes)
            {
                totalAnyos += importeIndemnizacion.Anyos;
                totalMeses += importeIndemnizacion.Meses;
            }

            // Loops rather than dividing, so any number of surplus months is carried. For example,
            // 27 months becomes 2 more years and 3 months.
            while (totalMeses >= 12)
            {
                totalAnyos++;
                totalMeses = totalMeses - 12;
            }

            return totalMeses;
        }

        private int CalcularTotalAnyos()
        {
            var totalAnyos = 0;
            var totalMeses = 0;

            foreach (var importeIndemnizacion in this.CalculoIndemnizacion.Importes)
            {
                totalAnyos += importeIndemnizacion.Anyos;
                totalMeses += importeIndemnizacion.Meses;
            }

            while (totalMeses >= 12)
            {
                totalAnyos++;
                totalMeses = totalMeses - 12;
            }

            return totalAnyos;
        }

        /// <summary>
        /// Whole years, including those carried from months, recomputed on every read. For example,
        /// 2 years plus 15 months gives 3.
        /// </summary>
        public int AnosTrabajadosTotales
        {
            get
            {
                if (this.CalculoIndemnizacion == null)
                {
                    return 0;
                }

                return this.CalcularTotalAnyos();
            }
        }

        public decimal DiasTotales
        {
            get
            {
                if (this.CalculoIndemnizacion == null)
                {
                    return decimal.Zero;
                }

                // Total indemnity days summed over all segments.
                return this.CalculoIndemnizacion.Importes.Sum(x => x.Dias);
            }
        }

        public decimal ImporteMaximoIndemnizacion
        {
            get
            {
                if (this.CalculoIndemnizacion == null)
                {
                    return decimal.Zero;
                }

                return this.CalculoIndemnizacion.ImporteMaximoIndeminizacion;
            }
        }

        public decimal ImporteNoTributable
        {
            get
            {
                // A payroll variation for the indemnity concept replaces the calculated amount.
                // Otherwise the segments' non-taxable parts are summed, and without a calculator
                // the amount is zero. The result stays cached until ReCalcularImporteIndemnizacion
                // clears it or the setter writes it.
                if (!this.importeNoTributable.HasValue)
                {
                    if (this.CalculoIndemnizacion == null)
                    {
                        this.importeNoTributable = decimal.Zero;
                    }

                    if (this.CalculoNomina.HasVariacionConceptoIndemnizacion)
                    {
                        this.importeNoTributable = this.CalculoNomina.CalcularImporteIndemnizacionByVariacion(ConceptosNominaEnum.IndemnizacionFiniquito);
                    }
                    else if (this.CalculoIndemnizacion != null)
                    {
                        importeNoTributable = CalculoIndemnizacion.Importes.Sum(x => x.ImporteNoTributable);
                    }
                }

                return this.importeNoTributable.Value;
            }
            set
            {
                importeNoTributable = value;
            }
        }

        public decimal ImporteIndemnizacionTributable
        {
            get
            {
                // Same order as the non-taxable amount. It uses the variation for other
                // indemnities, or else the segments' taxable parts.
                if (!this.importeIndemnizacionTributable.HasValue)
                {
                    if (this.CalculoIndemnizacion == null)
                    {
                        this.importeIndemnizacionTributable = decimal.Zero;
                    }

                    if (this.CalculoNomina.HasVariacionConceptoIndemnizacionTributable)
                    {
                        importeIndemnizacionTributable = this.CalculoNomina.CalcularImporteIndemnizacionByVariacion(ConceptosNominaEnum.OtrasIndemnizaciones);
                    }
                    else if (this.CalculoIndemnizacion != null)
                    {
                        importeIndemnizacionTributable = this.CalculoIndemnizacion.Importes.Sum(x => x.ImporteTributable);
                    }
                }

                return this.importeIndemnizacionTributable.Value;
            }
            set
            {
                importeIndemnizacionTributable = value;
            }
        }

        public decimal ImporteExcesoVacacionesDisfrutadas
        {
            get
            {
                if (!this.importeExcesoVacacionesDisfrutadas.HasValue)
                {
                    // The variation amount is negated so it lowers the taxable total. A variation
                    // of 150 gives -150 in ImporteIRPF.
                    if (this.CalculoNomina.HasVariacionConceptoExcesoVacacionesDisfrutradas)
                    {
                        importeExcesoVacacionesDisfrutadas = -1 * this.CalculoNomina.CalcularImporteExcesoVacacionesDisfrutadasByVariacion(ConceptosNominaEnum.ExcesoVacacionesDisfrutadas);
                    }
                    else
                    {
                        // Si no tiene variación incluída no se incluye dentro del cálculo del finiquito.
                        this.importeExcesoVacacionesDisfrutadas = decimal.Zero;
                    }
                }

                return this.importeExcesoVacacionesDisfrutadas.Value;
            }
            set
            {
                importeExcesoVacacionesDisfrutadas = value;
            }
        }

        public decimal ImporteFaltaPreaviso
        {
            get
            {
                // No stored missing-notice amount means zero. When the worker is the party who
                // failed to give notice, the amount is negated so it subtracts. Otherwise it is
                // added as it is.
                if (!this.DatosBaja.ImporteFaltaPreaviso.HasValue)
                {
                    return decimal.Zero;
                }

                return !this.DatosBaja.EsTrabajadorFaltaPreaviso ? this.DatosBaja.ImporteFaltaPreaviso.Value : decimal.MinusOne * this.DatosBaja.ImporteFaltaPreaviso.Value;
            }
        }

        public IList<ImportePendientePagaExtra> PagasExtrasNoDistribuidasPendientePago
        {
            get
            {
                // Stored settlement payments take precedence. A new list is built from them on
                // each read, so changes to the returned list or its items do not reach the stored
                // entries. Without them the calculated list is returned, which can be null before
                // CalcularImportes.
                if (this.DatosBaja.DatosFiniquito != null && this.DatosBaja.DatosFiniquito.PagasExtrasPendientes != null)
                {
                    var pagasExtraPend = new List<ImportePendientePagaExtra>();
                    foreach (var pagaFinLoaded in this.DatosBaja.DatosFiniquito.PagasExtrasPendientes)
                    {
                        var importePendiente = new ImportePendientePagaExtra()
                        {
                            PagaExtra = pagaFinLoaded.PagaExtra,
                            Importe = pagaFinLoaded.Importe,
                            Dias = pagaFinLoaded.Dias
                        };

                        pagasExtraPend.Add(importePendiente);
                    }

                    return pagasExtraPend;
                }
                return this.pagasExtrasNoDistribuidasPendientePago;
            }
            set
            {
                this.pagasExtrasNoDistribuidasPendientePago = value;
            }
        }

        public decimal VacacionesNoDisfrutadas
        {
            get
            {
                // Returns the cached result, which the setter can also fix.
                if (this.vacacionesNoDisfrutadas.HasValue)
                {
                    return this.vacacionesNoDisfrutadas.Value;
                }

                // A variation with unused holiday days replaces the calculation entirely.
                if (this.CalculoNomina.VariacionDiasVacacionesNoDisfrutadas != null)
                {
                    this.vacacionesNoDisfrutadas = this.CalculoNomina.VariacionDiasVacacionesNoDisfrutadas.TotalDias;
                }
                else
                {
                    // Número de días totales del periodo y sin disfrutar.
                    var diasTotales =
                        CalculoNomina.FechaInicio.StartOfYear().StartOfDay().TotalDays(
                            CalculoNomina.FechaInicio.EndOfYear().EndOfDay());

                    // Accrued days are the year's entitlement prorated by days in service since
                    // the window start, minus the days taken. If TotalDays yields 365 for the
                    // year, an entitlement of 30 with 146 days in service and 5 taken gives 30 /
                    // 365 * 146 - 5 = 7.
                    this.vacacionesNoDisfrutadas = (decimal)this.DiasVacacionesAnuales / (decimal)diasTotales *
                                              this.DiasAltaPeriodo - this.VacacionesDisfrutadas;

                    // When this flag is set, the previous year's accrual minus its days taken is
                    // added. It is computed the same way over that year's length and window.
                    if (DatosBaja.CalcularVacacionesPtesEjercicioAnterior)
                    {
                        var diasTotalesEjercicioAnterior = CalculoNomina.FechaInicio.StartOfYear().StartOfDay().AddYears(-1).TotalDays(
                                CalculoNomina.FechaInicio.EndOfYear().EndOfDay().AddYears(-1));

                        this.vacacionesNoDisfrutadas += (decimal)this.DiasVacacionesAnualesEjercicioAnterior / (decimal)diasTotalesEjercicioAnterior *
                                                  this.DiasAltaEjercicioAnteriorEnPeriodoVacaciones - this.VacacionesDisfrutadasEjercicioAnterior;
                    }
                }

                // A negative balance, where more days were taken than accrued, becomes zero. A
                // settlement flagged to skip unused holidays also gives zero. The result is then
                // rounded and cached.
                if ((this.vacacionesNoDisfrutadas < 0) || this.DatosBaja.NoCalcularVacacionesNoDisfrutadas)
                {
                    this.vacacionesNoDisfrutadas = decimal.Zero;
                }

                this.vacacionesNoDisfrutadas = this.vacacionesNoDisfrutadas.Value.Redondear();

                return this.vacacionesNoDisfrutadas.Value;
            }
            set
            {
                this.vacacionesNoDisfrutadas = value;
            }
        }

        public decimal ImporteTotalPagasExtraPendientes
        {
            get
            {
                // Zero when no pending list exists yet.
                if (this.PagasExtrasNoDistribuidasPendientePago == null)
                {
                    return decimal.Zero;
                }

                return this.PagasExtrasNoDistribuidasPendientePago.Sum(x => x.Importe);
            }
        }

        public decimal ImporteVacacionesNoDisfrutadas
        {
            get
            {
                // Without stored settlement data the amount is computed. The concept's daily
                // amount is multiplied by the rounded unused days, but only when the concept
                // exists with a positive quantity. The daily extra-payment share times the same
                // days, rounded, is added to it. A daily amount of 40 and a share of 5 over 7 days
                // give 280 + 35 = 315.
                if (!this.HasImporteVacacionesNoDisfrutadas)
                {
                    var importeDiarioConceptoVacaciones = this.ConceptoVacacionesNoDisfrutadas != null
                                                              && this.ConceptoVacacionesNoDisfrutadas.Cantidad > 0
                                                              ? this.ConceptoVacacionesNoDisfrutadas.Importe
                                                                * this.VacacionesNoDisfrutadas.Redondear()
                                                              : decimal.Zero;

                    var importeDiarioPagasExtraVacacionesNoDisfrutadas = (this.ImporteDiarioProporcionalPagasExtraVacacionesNoDisfrutadas * this.VacacionesNoDisfrutadas.Redondear()).Redondear();

                    return importeDiarioConceptoVacaciones + importeDiarioPagasExtraVacacionesNoDisfrutadas;
                }
                else
                {
                    return this.DatosBaja.DatosFiniquito.ImporteVacacionesNoDisfrutadas;
                }
            }
        }

        /// <summary>
        /// Daily share of the annual extra payments, accumulated and rounded in
        /// CalcularSalarioBrutoAnualConPagasExtra.
        /// </summary>
        public decimal ImporteDiarioProporcionalPagasExtraVacacionesNoDisfrutadas { get; set; }

        /// <summary>
        /// Also tells whether stored settlement data exists, which several getters use to return
        /// stored values instead of computing.
        /// </summary>
        public bool HasImporteVacacionesNoDisfrutadas
        {
            get
            {
                return this.DatosBaja != null && this.DatosBaja.DatosFiniquito != null;
            }
        }

        public decimal ImporteIRPF
        {
            get
            {
                // The taxable base adds pending extra payments, unused holidays, the taxable
                // indemnity and the negative excess-holiday amount. The missing-notice amount is
                // included only when the company lacks notice. The non-taxable indemnity is left
                // out.
                return this.ImporteTotalPagasExtraPendientes +
                       this.ImporteVacacionesNoDisfrutadas +
                       this.ImporteIndemnizacionTributable +
                       (this.DatosBaja.EsEmpresaFaltaPreaviso
                            ? this.ImporteFaltaPreaviso
                            : decimal.Zero) +
                       this.ImporteExcesoVacacionesDisfrutadas;
            }
        }

        public decimal ImporteIRPFSinPagasExtrasPendiente
        {
            get
            {
                // Same base without the pending extra payments.
                return
                    this.ImporteVacacionesNoDisfrutadas +
                       this.ImporteIndemnizacionTributable +
                       (this.DatosBaja.EsEmpresaFaltaPreaviso
                            ? this.ImporteFaltaPreaviso
                            : decimal.Zero) +
                       this.ImporteExcesoVacacionesDisfrutadas;
            }
        }

        /// <summary>
        /// Significa el el aproximado a la retención que finalmente le practicará el pagador de las mismas,
        /// ya que éste toma como base la totalidad del IRPF de la actual empresa y no sólo de las compensaciones por fin de contrato de trabajo.
        /// </summary>
        /// <returns>Importe de retencion IRPF</returns>
        public decimal DescuentoIRPF
        {
            get
            {
                // No tax data on the employee file means no withholding.
                if (this.CalculoNomina.Ficha.DatosIrpf == null)
                {
                    return decimal.Zero;
                }

                // Applies the file's percentage to the taxable base. For example, 15 percent of
                // 2000 gives 300, so ImporteTotalFiniquito is 1700.
                return (this.CalculoNomina.Ficha.DatosIrpf.PorcentajeAplicado / new decimal(100)) * this.ImporteIRPF;
            }
        }

        public decimal ImporteTotalFiniquito
        {
            get
            {
                // Net taxable settlement after the estimated withholding. The non-taxable
                // indemnity is not part of it.
                return this.ImporteIRPF - this.DescuentoIRPF;
            }
        }

        public decimal ImporteTotalIndeminizacion
        {
            get
            {
                // Full indemnity, taxable plus non-taxable.
                return this.ImporteIndemnizacionTributable + this.ImporteNoTributable;
            }
        }

        public decimal ImporteVacacionesNormalizadoCC
        {
            get
            {
                // Each read resets the three excess tranche totals on the payroll and accumulates
                // them again. GenerarTramos relies on this getter having been read before it
                // assigns those totals.
                decimal importe = decimal.Zero;

                this.CalculoNomina.ExcesoBCCVacacionesTramo1 = 0.0m;
                this.CalculoNomina.ExcesoBCCVacacionesTramo2 = 0.0m;
                this.CalculoNomina.ExcesoBCCVacacionesTramo3 = 0.0m;

                // Unused days rounded up give both the divisor for the daily amount and the length
                // of the period. Zero days leave the daily amount at zero, and no month is
                // processed.
                var dNumUnidadTiempoCalculadas = this.VacacionesNoDisfrutadas.RedondearCeiling();
                // The daily amount includes the PPE quota, which has to be set beforehand through
                // CuotaPPEVacacionesNoDisfrutadas.
                var importeDiario = dNumUnidadTiempoCalculadas > 0 ? 
                    (this.ImporteVacacionesNoDisfrutadas + this.CuotaPPEVacacionesNoDisfrutadas) / dNumUnidadTiempoCalculadas : decimal.Zero;

                // The period starts the day after the leaving date and lasts one day per rounded
                // unused day. For example, 10 days after leaving on the 25th of a 31-day month run
                // from the 26th to the 4th of the next month.
                var fechaInicio = DatosContrato.FechaBaja.Value.AddDays(1d).StartOfDay();
                var fechaFin = fechaInicio.AddDays((int)dNumUnidadTiempoCalculadas - 1).EndOfDay();

                DateTime minFecha = fechaInicio;
                // The first slice ends at month end or at the period end, whichever comes first.
                // In the example above it runs from the 26th to the 31st.
                DateTime maxFecha = fechaInicio.EndOfMonth();
                var diasCalculados = dNumUnidadTiempoCalculadas;
                if (maxFecha >= fechaFin)
                {
                    maxFecha = fechaFin;
                }

                // Los empleados de hogar y MAR se calcula con el día natural
                if (this.CalculoNomina.EsCalculoRegimenEmpleadosHogar ||
                    this.CalculoNomina.EsCalculoRegimenMarZonaGrupo)
                {
                    // One pass is made per calendar-month slice, and the loop stops when the next
                    // slice would start after the period end. With zero days the period end falls
                    // before the start, so the loop never runs. In these two regimes, the monthly
                    // base derived from the amount serves as both minimum and maximum.
                    while (maxFecha <= fechaFin && minFecha < maxFecha)
                    {
                        diasCalculados = minFecha.TotalDays(maxFecha);
                        // The amount uses natural days. The 30-day adjustment below changes only
                        // the days passed to the base lookups, not this amount.
                        decimal importeCalculado = importeDiario * diasCalculados;

                        // Aplicar la norma de ajuste en el cálculo de los días. 
                        // A 30 si el mes tiene 31 días +
                        // A 30 si el mes tiene 30 días y el calendario laboral es a 30 días +
                        // A 30 si el es mes de febrero del calendario laboral a 30 días
                        if (CalculoNomina.AplicaNormaAjusteA30Dias && 
                            DateTime.DaysInMonth(minFecha.Year, minFecha.Month) == DiasCalculoNominaHelper.ObtenerNumDiasNaturalesEntreFechas(minFecha, maxFecha))
                        {
                            diasCalculados = new decimal(30);
                        }

                        // Obtener la BCC según las reglas PR004.
                        decimal baseCC = this.CalculoNomina.ObtenerBaseCotizacionMensual(
                                                                          importeCalculado, diasCalculados);
                        decimal baseCCMinMax = baseCC;

                        // The excess over the base for the solidarity surcharge is split into
                        // three tranche amounts, which are added to the payroll totals.
                        var imporTramos = this.CalculoNomina.CalcularTramosExcesoBCCAdicionalSolidaridad(importeCalculado, baseCCMinMax);
                        this.CalculoNomina.ExcesoBCCVacacionesTramo1 += imporTramos[0];
                        this.CalculoNomina.ExcesoBCCVacacionesTramo2 += imporTramos[1];
                        this.CalculoNomina.ExcesoBCCVacacionesTramo3 += imporTramos[2];

                        // Normalizar el importe de acuerdo a la BCC mínima y la BCC máxima.
                        importeCalculado = this.CalculoNomina.Normalizar(importeCalculado, baseCC, baseCCMinMax);

                        importe += importeCalculado;

                        // The next slice starts on the first day of the following month, and the
                        // last slice is cut at the period end. In the example, the second slice
                        // runs from the 1st to the 4th.
                        minFecha = maxFecha.AddDays(1).StartOfDay();
                        maxFecha = minFecha.EndOfMonth();
                        if (maxFecha >= fechaFin)
                        {
                            maxFecha = fechaFin;
                        }
                    }
                }
                else
                {
                    // General regimes normalise against the payroll's minimum and maximum holiday
                    // bases for the slice's days.
                    while (maxFecha <= fechaFin && minFecha < maxFecha)
                    {
                        diasCalculados = minFecha.TotalDays(maxFecha);
                        decimal importeCalculado = importeDiario * diasCalculados;

                        // Aplicar la norma de ajuste en el cálculo de los días. 
                        // A 30 si el mes tiene 31 días +
                        // A 30 si el mes tiene 30 días y el calendario laboral es a 30 días +
                        // A 30 si el es mes de febrero del calendario laboral a 30 días
                        if (CalculoNomina.AplicaNormaAjusteA30Dias && 
                            DateTime.DaysInMonth(minFecha.Year, minFecha.Month) == DiasCalculoNominaHelper.ObtenerNumDiasNaturalesEntreFechas(minFecha, maxFecha))
                        {
                            diasCalculados = new decimal(30);
                        }

                        // Recuperar la BCC mínima calculada.
                        decimal minBaseCC = this.CalculoNomina.ObtenerMinimoMesCalculadoCCVacaciones(diasCalculados);

                        // Recuperar la BCC máxima posible.
                        decimal maxBaseCC = this.CalculoNomina.ObtenerMaximoMesCalculadoCCVacaciones(diasCalculados);

                        // Tranches are measured on the amount before normalisation, against the
                        // maximum base.
                        var imporTramos = this.CalculoNomina.CalcularTramosExcesoBCCAdicionalSolidaridad(importeCalculado, maxBaseCC);

                        this.CalculoNomina.ExcesoBCCVacacionesTramo1 += imporTramos[0];
                        this.CalculoNomina.ExcesoBCCVacacionesTramo2 += imporTramos[1];
                        this.CalculoNomina.ExcesoBCCVacacionesTramo3 += imporTramos[2];

                        // Normalizar el importe de acuerdo a la BCC mínima y la BCC máxima.
                        importeCalculado = this.CalculoNomina.Normalizar(importeCalculado, minBaseCC, maxBaseCC);

                        importe += importeCalculado;

                        minFecha = maxFecha.AddDays(1).StartOfDay();
                        maxFecha = minFecha.EndOfMonth();
                        if (maxFecha >= fechaFin)
                        {
                            maxFecha = fechaFin;
                        }
                    }
                }

                // Stored for reference only, since the value is recomputed on the next read.
                this.importeVacacionesNormalizadoCC = importe;
                return this.importeVacacionesNormalizadoCC;
            }
        }

        public decimal ImporteVacacionesNormalizadoCCSinPPE
        {
            get
            {
                decimal importe = decimal.Zero;

                // Same monthly slicing as ImporteVacacionesNormalizadoCC, but without the PPE
                // quota and without touching the excess tranche totals.
                var dNumUnidadTiempoCalculadas = this.VacacionesNoDisfrutadas.RedondearCeiling();
                var importeDiario = dNumUnidadTiempoCalculadas > 0 ? 
                    this.ImporteVacacionesNoDisfrutadas / dNumUnidadTiempoCalculadas : decimal.Zero;

                var fechaInicio = DatosContrato.FechaBaja.Value.AddDays(1d).StartOfDay();
                var fechaFin = fechaInicio.AddDays((int)dNumUnidadTiempoCalculadas - 1).EndOfDay();

                DateTime minFecha = fechaInicio;
                DateTime maxFecha = fechaInicio.EndOfMonth();
                var diasCalculados = dNumUnidadTiempoCalculadas;
                if (maxFecha >= fechaFin)
                {
                    maxFecha = fechaFin;
                }

                // Los empleados de hogar y MAR se calcula con el día natural
                if (this.CalculoNomina.EsCalculoRegimenEmpleadosHogar ||
                    this.CalculoNomina.EsCalculoRegimenMarZonaGrupo)
                {
                    while (maxFecha <= fechaFin && minFecha < maxFecha)
                    {
                        diasCalculados = minFecha.TotalDays(maxFecha);
                        decimal importeCalculado = importeDiario * diasCalculados;

                        // Aplicar la norma de ajuste en el cálculo de los días. 
                        // A 30 si el mes tiene 31 días +
                        // A 30 si el mes tiene 30 días y el calendario laboral es a 30 días +
                        // A 30 si el es mes de febrero del calendario laboral a 30 días
                        if (CalculoNomina.AplicaNormaAjusteA30Dias && 
                            DateTime.DaysInMonth(minFecha.Year, minFecha.Month) == DiasCalculoNominaHelper.ObtenerNumDiasNaturalesEntreFechas(minFecha, maxFecha))
                        {
                            diasCalculados = new decimal(30);
                        }

                        // Obtener la BCC según las reglas PR004.
                        decimal baseCC = this.CalculoNomina.ObtenerBaseCotizacionMensual(
                                                                          importeCalculado, diasCalculados);
                        decimal baseCCMinMax = baseCC;

                        // Normalizar el importe de acuerdo a la BCC mínima y la BCC máxima.
                        importeCalculado = this.CalculoNomina.Normalizar(importeCalculado, baseCC, baseCCMinMax);

                        importe += importeCalculado;

                        minFecha = maxFecha.AddDays(1).StartOfDay();
                        maxFecha = minFecha.EndOfMonth();
                        if (maxFecha >= fechaFin)
                        {
                            maxFecha = fechaFin;
                        }
                    }
                }
                else
                {
                    while (maxFecha <= fechaFin && minFecha < maxFecha)
                    {
                        diasCalculados = minFecha.TotalDays(maxFecha);
                        decimal importeCalculado = importeDiario * diasCalculados;

                        // Aplicar la norma de ajuste en el cálculo de los días. 
                        // A 30 si el mes tiene 31 días +
                        // A 30 si el mes tiene 30 días y el calendario laboral es a 30 días +
                        // A 30 si el es mes de febrero del calendario laboral a 30 días
                        if (CalculoNomina.AplicaNormaAjusteA30Dias && 
                            DateTime.DaysInMonth(minFecha.Year, minFecha.Month) == DiasCalculoNominaHelper.ObtenerNumDiasNaturalesEntreFechas(minFecha, maxFecha))
                        {
                            diasCalculados = new decimal(30);
                        }

                        // Recuperar la BCC mínima calculada.
                        decimal minBaseCC = this.CalculoNomina.ObtenerMinimoMesCalculadoCCVacaciones(diasCalculados);

                        // Recuperar la BCC máxima posible.
                        decimal maxBaseCC = this.CalculoNomina.ObtenerMaximoMesCalculadoCCVacaciones(diasCalculados);

                        // Normalizar el importe de acuerdo a la BCC mínima y la BCC máxima.
                        importeCalculado = this.CalculoNomina.Normalizar(importeCalculado, minBaseCC, maxBaseCC);

                        importe += importeCalculado;

                        minFecha = maxFecha.AddDays(1).StartOfDay();
                        maxFecha = minFecha.EndOfMonth();
                        if (maxFecha >= fechaFin)
                        {
                            maxFecha = fechaFin;
                        }
                    }
                }

                this.importeVacacionesNormalizadoCCSinPPE = importe;
                return this.importeVacacionesNormalizadoCCSinPPE;
            }
        }


        /// <summary>
        /// Contendrá la cuota PPE del importe vacaciones no disfrutadas.
        /// </summary>
        public decimal CuotaPPEVacacionesNoDisfrutadas { get; set; }


        public decimal ImporteVacacionesNormalizadoCP
        {
            get
            {
                decimal importe = decimal.Zero;

                // Professional contingencies amount. It uses the same daily amount with the PPE
                // quota and the same slicing, but the general regimes apply the professional base
                // bounds. The minimum of those bounds also takes the month's day count from the
                // employee file.
                var dNumUnidadTiempoCalculadas = this.VacacionesNoDisfrutadas.RedondearCeiling();
                var importeDiario = dNumUnidadTiempoCalculadas > 0 ? 
                    (this.ImporteVacacionesNoDisfrutadas + this.CuotaPPEVacacionesNoDisfrutadas) / dNumUnidadTiempoCalculadas : decimal.Zero;

                var fechaInicio = DatosContrato.FechaBaja.Value.AddDays(1d).StartOfDay();
                var fechaFin = fechaInicio.AddDays((int)dNumUnidadTiempoCalculadas - 1).EndOfDay();

                DateTime minFecha = fechaInicio;
                DateTime maxFecha = fechaInicio.EndOfMonth();
                var diasCalculados = dNumUnidadTiempoCalculadas;
                if (maxFecha >= fechaFin)
                {
                    maxFecha = fechaFin;
                }

                // Los empleados de hogar y MAR se calcula con el día natural
                if (this.CalculoNomina.EsCalculoRegimenEmpleadosHogar ||
                    this.CalculoNomina.EsCalculoRegimenMarZonaGrupo)
                {
                    while (maxFecha <= fechaFin && minFecha < maxFecha)
                    {
                        diasCalculados = minFecha.TotalDays(maxFecha);
                        decimal importeCalculado = importeDiario * diasCalculados;

                        // Aplicar la norma de ajuste en el cálculo de los días. 
                        // A 30 si el mes tiene 31 días +
                        // A 30 si el mes tiene 30 días y el calendario laboral es a 30 días +
                        // A 30 si el es mes de febrero del calendario laboral a 30 días
                        if (CalculoNomina.AplicaNormaAjusteA30Dias && 
                            DateTime.DaysInMonth(minFecha.Year, minFecha.Month) == DiasCalculoNominaHelper.ObtenerNumDiasNaturalesEntreFechas(minFecha, maxFecha))
                        {
                            diasCalculados = new decimal(30);
                        }

                        // Obtener la BCC según las reglas PR004.
                        decimal baseCP = this.CalculoNomina.ObtenerBaseCotizacionMensual(importeCalculado, diasCalculados);
                        decimal baseCPMinMax = baseCP;

                        // Normalizar el importe de acuerdo a la BCC mínima y la BCC máxima.
                        importeCalculado = this.CalculoNomina.Normalizar(importeCalculado, baseCP, baseCPMinMax);

                        importe += importeCalculado;

                        minFecha = maxFecha.AddDays(1).StartOfDay();
                        maxFecha = minFecha.EndOfMonth();
                        if (maxFecha >= fechaFin)
                        {
                            maxFecha = fechaFin;
                        }
                    }
                }
                else
                {
                    while (maxFecha <= fechaFin && minFecha < maxFecha)
                    {
                        diasCalculados = minFecha.TotalDays(maxFecha);
                        decimal importeCalculado = importeDiario * diasCalculados;

                        // Aplicar la norma de ajuste en el cálculo de los días. 
                        // A 30 si el mes tiene 31 días +
                        // A 30 si el mes tiene 30 días y el calendario laboral es a 30 días +
                        // A 30 si el es mes de febrero del calendario laboral a 30 días
                        if (CalculoNomina.AplicaNormaAjusteA30Dias && 
                            DateTime.DaysInMonth(minFecha.Year, minFecha.Month) == DiasCalculoNominaHelper.ObtenerNumDiasNaturalesEntreFechas(minFecha, maxFecha))
                        {
                            diasCalculados = new decimal(30);
                        }

                        // Recuperar la BCC mínima calculada.
                        decimal minBaseCP = this.CalculoNomina.ObtenerMinimoMesCalculadoCPVacaciones(diasCalculados,
                            this.CalculoNomina.Ficha.ObtenerDiasDelMes(minFecha, this.CalculoNomina.TipoCalculoNomina, true));

                        // Recuperar la BCC máxima posible.
                        decimal maxBaseCP = this.CalculoNomina.ObtenerMaximoMesCalculadoCPVacaciones(diasCalculados);

                        // Normalizar el importe de acuerdo a la BCC mínima y la BCC máxima.
                        importeCalculado = this.CalculoNomina.Normalizar(importeCalculado, minBaseCP, maxBaseCP);

                        importe += importeCalculado;

                        minFecha = maxFecha.AddDays(1).StartOfDay();
                        maxFecha = minFecha.EndOfMonth();
                        if (maxFecha >= fechaFin)
                        {
                            maxFecha = fechaFin;
                        }
                    }
                }

                this.importeVacacionesNormalizadoCP = importe;
                return this.importeVacacionesNormalizadoCP;
            }
        }
        #endregion

        #region General Methods

        /// <summary>
        /// Builds one Vacaciones segment per calendar month covered by the unused holiday days
        /// after the leaving date. Each segment carries its share of the normalised common and
        /// professional contingency amounts.
        /// </summary>
        public IEnumerable<Tramo> GenerarTramos()
        {
            // Requires CalcularImportes to have run, and a leaving date to anchor the period.
            if (!this.Calculada)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoGenerarTramosFiniquitoXNoCalculado"));
            }
            
            if (!this.DatosContrato.FechaBaja.HasValue)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoGenerarTramosXNoFechaBaja"));
            }

            IList<Tramo> tramos = new List<Tramo>();
            // Less than one unused day yields an empty list.
            if (this.VacacionesNoDisfrutadas == decimal.Zero ||this.VacacionesNoDisfrutadas < decimal.One)
            {
                return tramos;
            }

            var dNumUnidadTiempoCalculadas = this.VacacionesNoDisfrutadas.RedondearCeiling();
            // Reading ImporteVacacionesNormalizadoCC here also refills the excess tranche totals
            // that are assigned at the end. The normalised totals are turned back into daily
            // amounts so each month gets its proportional share.
            var importeDiarioCC = dNumUnidadTiempoCalculadas > 0 ? this.ImporteVacacionesNormalizadoCC / dNumUnidadTiempoCalculadas : decimal.Zero;
            // The professional daily amount comes from ImporteVacacionesNormalizadoCP, which
            // includes the PPE quota.
            var importeDiarioCP = dNumUnidadTiempoCalculadas > 0 ? this.ImporteVacacionesNormalizadoCP / dNumUnidadTiempoCalculadas : decimal.Zero;

            var fechaInicio = this.DatosContrato.FechaBaja.Value.AddDays(1d).StartOfDay();
            var fechaFin = fechaInicio.AddDays((int)dNumUnidadTiempoCalculadas - 1).EndOfDay();

            DateTime minFecha = fechaInicio;
            DateTime maxFecha = fechaInicio.EndOfMonth();
            var diasCalculados = dNumUnidadTiempoCalculadas;
            if (maxFecha >= fechaFin)
            {
                maxFecha = fechaFin;
            }

            // Los empleados de hogar y MAR se calcula con el día natural
            if (this.CalculoNomina.EsCalculoRegimenEmpleadosHogar ||
                this.CalculoNomina.EsCalculoRegimenMarZonaGrupo)
            {
                // Each month slice's common and professional amounts are normalised again against
                // the bases for its days, in the same way as in the getters.
                while (maxFecha <= fechaFin && minFecha < maxFecha)
                {
                    diasCalculados = minFecha.TotalDays(maxFecha);
                    decimal importeCalculadoCC = importeDiarioCC * diasCalculados;
                    decimal importeCalculadoCP = importeDiarioCP * diasCalculados;

                    // Aplicar la norma de ajuste en el cálculo de los días. 
                    // A 30 si el mes tiene 31 días +
                    // A 30 si el mes tiene 30 días y el calendario laboral es a 30 días +
                    // A 30 si el es mes de febrero del calendario laboral a 30 días
                    if (CalculoNomina.AplicaNormaAjusteA30Dias && 
                        DateTime.DaysInMonth(minFecha.Year, minFecha.Month) == DiasCalculoNominaHelper.ObtenerNumDiasNaturalesEntreFechas(minFecha, maxFecha))
                    {
                        diasCalculados = new decimal(30);
                    }

                    // Obtener la BCC según las reglas PR004.
                    decimal baseCC = this.CalculoNomina.ObtenerBaseCotizacionMensual(
                                                                      importeCalculadoCC, diasCalculados);
                    decimal baseCCMinMax = baseCC;

                    // Normalizar el importe de acuerdo a la BCC mínima y la BCC máxima.
                    importeCalculadoCC = this.CalculoNomina.Normalizar(importeCalculadoCC, baseCC, baseCCMinMax);

                    // Obtener la BCC según las reglas PR004.
                    decimal baseCP = this.CalculoNomina.ObtenerBaseCotizacionMensual(
                        importeCalculadoCP, diasCalculados);
                    decimal baseCPMinMax = baseCP;

                    // Normalizar el importe de acuerdo a la BCC mínima y la BCC máxima.
                    importeCalculadoCP = this.CalculoNomina.Normalizar(importeCalculadoCP, baseCP, baseCPMinMax);

                    // When a contingency does not apply, the segment is still created, with a zero
                    // amount for that contingency.
                    if (!this.CalculoNomina.AplicaContingenciasComunes())
                    {
                        importeCalculadoCC = decimal.Zero;
                    }

                    if (!this.CalculoNomina.AplicaContingenciasProfesionalesTramo())
                    {
                        importeCalculadoCP = decimal.Zero;
                    }

                    // The segment carries the slice dates, its natural days, the adjusted days,
                    // liquidation type L13 and the payroll period.
                    var tramo = TramosFactory.CrearTramo(this.CalculoNomina.Centro, minFecha, maxFecha, minFecha.TotalDays(maxFecha),
                        diasCalculados, importeCalculadoCC, importeCalculadoCP, null, null, null, TipoLiquidacionEnum.L13,
                        TipoTramoEnum.Vacaciones, this.CalculoNomina.FechaInicio, this.CalculoNomina.FechaFin);

                    tramos.Add(tramo);

                    minFecha = maxFecha.AddDays(1).StartOfDay();
                    maxFecha = minFecha.EndOfMonth();
                    if (maxFecha >= fechaFin)
                    {
                        maxFecha = fechaFin;
                    }
                }
            }
            else
            {
                // General regimes normalise the common amount against the common holiday bounds.
                // The professional amount is normalised against the professional bounds, whose
                // minimum also uses the month's day count from the employee file.
                while (maxFecha <= fechaFin && minFecha < maxFecha)
                {
                    diasCalculados = minFecha.TotalDays(maxFecha);
                    decimal importeCalculadoCC = importeDiarioCC * diasCalculados;
                    decimal importeCalculadoCP = importeDiarioCP * diasCalculados;

                    // Aplicar la norma de ajuste en el cálculo de los días. 
                    // A 30 si el mes tiene 31 días +
                    // A 30 si el mes tiene 30 días y el calendario laboral es a 30 días +
                    // A 30 si el es mes de febrero del calendario laboral a 30 días
                    if (CalculoNomina.AplicaNormaAjusteA30Dias && 
                        DateTime.DaysInMonth(minFecha.Year, minFecha.Month) == DiasCalculoNominaHelper.ObtenerNumDiasNaturalesEntreFechas(minFecha, maxFecha))
                    {
                        diasCalculados = new decimal(30);
                    }

                    // Recuperar la BCC mínima calculada.
                    decimal minBaseCC = this.CalculoNomina.ObtenerMinimoMesCalculadoCCVacaciones(diasCalculados);

                    // Recuperar la BCC máxima posible.
                    decimal maxBaseCC = this.CalculoNomina.ObtenerMaximoMesCalculadoCCVacaciones(diasCalculados);

                    // Normalizar el importe de acuerdo a la BCC mínima y la BCC máxima.
                    importeCalculadoCC = this.CalculoNomina.Normalizar(importeCalculadoCC, minBaseCC, maxBaseCC);

                    // Recuperar la BCC mínima calculada.
                    decimal minBaseCP = this.CalculoNomina.ObtenerMinimoMesCalculadoCPVacaciones(diasCalculados,
                        this.CalculoNomina.Ficha.ObtenerDiasDelMes(minFecha, this.CalculoNomina.TipoCalculoNomina, true));

                    // Recuperar la BCC máxima posible.
                    decimal maxBaseCP = this.CalculoNomina.ObtenerMaximoMesCalculadoCPVacaciones(diasCalculados);

                    // Normalizar el importe de acuerdo a la BCC mínima y la BCC máxima.
                    importeCalculadoCP = this.CalculoNomina.Normalizar(importeCalculadoCP, minBaseCP, maxBaseCP);

                    if (!this.CalculoNomina.AplicaContingenciasComunes())
                    {
                        importeCalculadoCC = decimal.Zero;
                    }

                    if (!this.CalculoNomina.AplicaContingenciasProfesionalesTramo())
                    {
                        importeCalculadoCP = decimal.Zero;
                    }

                    var tramo = TramosFactory.CrearTramo(this.CalculoNomina.Centro, minFecha, maxFecha, minFecha.TotalDays(maxFecha),
                        diasCalculados, importeCalculadoCC, importeCalculadoCP, null, null, null, TipoLiquidacionEnum.L13,
                        TipoTramoEnum.Vacaciones, this.CalculoNomina.FechaInicio, this.CalculoNomina.FechaFin);

                    tramos.Add(tramo);

                    minFecha = maxFecha.AddDays(1).StartOfDay();
                    maxFecha = minFecha.EndOfMonth();
                    if (maxFecha >= fechaFin)
                    {
                        maxFecha = fechaFin;
                    }
                }
            }

            // The three accumulated excess tranche totals are assigned to the segment list through
            // the payroll helper.
            this.CalculoNomina.AsignarPrimerTramoExcesoBCCAdicionalSolidaridad(tramos,
                this.CalculoNomina.ExcesoBCCVacacionesTramo1,
                this.CalculoNomina.ExcesoBCCVacacionesTramo2,
                this.CalculoNomina.ExcesoBCCVacacionesTramo3);

            return tramos;
        }

        /// <summary> 
        /// Recalcula los importes del finiquitos según la base seleccionada y los nuevos importes brutos anuales.
        /// </summary>        
        public CalculoFiniquitos ReCalcularImporteIndemnizacion(FechasCalculoParaIndemnizacion? fechaCalculoParaIndemnizacion,
            int? importeMaximoIndemnizacion, FormasCalculoIndemnizacion? formaCalculoIndeminizacion,
            DiasPorAnyo? diasXAnyo, int? numDiasXAnyo, decimal? porcentajeXAnyoTrabajado, decimal salarioBrutoAnualConPagasExtra, decimal importeVacacionesNoDisfrutadas, int? mesesTrabajados = null)
        {
            // Writes the caller's indemnity settings onto the contract's leaving data, so the new
            // calculator created in CalcularImporteIndemnizacion uses them.
            this.DatosContrato.DatosBaja.FechaCalculoParaIndemnizacion = fechaCalculoParaIndemnizacion;
            this.DatosContrato.DatosBaja.ImporteMaximoIndemnizacion = importeMaximoIndemnizacion;
            this.DatosContrato.DatosBaja.FormaCalculoIndemnizacion = formaCalculoIndeminizacion;
            this.DatosContrato.DatosBaja.SelDiasPorAnyo = diasXAnyo;
            this.DatosContrato.DatosBaja.NumDiasPorAnyo = numDiasXAnyo;
            this.DatosContrato.DatosBaja.PorcentajePorAnyoTrabajado = porcentajeXAnyoTrabajado;

            // Once settlement data exists, SalarioBrutoAnualConPagasExtra and
            // ImporteVacacionesNoDisfrutadas return the values stored below instead of computing
            // them. The caller's salary therefore becomes the base of the new indemnity.
            if (this.DatosContrato.DatosBaja.DatosFiniquito == null)
            {
                this.DatosContrato.DatosBaja.DatosFiniquito = TrabajadorFactory.CreateDatosFiniquito();
            }

            this.DatosContrato.DatosBaja.DatosFiniquito.SalarioBrutoAnualConPagasExtra = salarioBrutoAnualConPagasExtra;
            this.DatosContrato.DatosBaja.DatosFiniquito.ImporteVacacionesNoDisfrutadas = importeVacacionesNoDisfrutadas;

            // Forzar el recálculo de los importes no tributables y tributables
            this.importeIndemnizacionTributable = null;
            this.importeNoTributable = null;

            // Permitir el recálculo de los importes de los datos el finiquito.
            this.Calculada = false;
            // The months figure given by the caller is passed on to the recalculation.
            this.CalcularImportes(mesesTrabajados);

            return this;
        }

        /// <summary> 
        /// Recalcula los importes del finiquitos según la base seleccionada y los nuevos importes brutos anuales.
        /// </summary>        
        public void RecalcularImporteFiniquito(decimal importeVacacionesNoDisfrutadas)
        {
            // Only stores the unused holiday amount, creating the settlement data first when it is
            // missing. Nothing is recomputed.
            if (this.DatosBaja.DatosFiniquito == null)
            {
                this.DatosContrato.DatosBaja.DatosFiniquito = TrabajadorFactory.CreateDatosFiniquito();
            }

            this.DatosContrato.DatosBaja.DatosFiniquito.ImporteVacacionesNoDisfrutadas = importeVacacionesNoDisfrutadas;
        }

        /// <summary> 
        /// Recalcula los importes del finiquitos según la base seleccionada y los nuevos importes brutos anuales.
        /// </summary>        
        public void RecalcularImporteFiniquito(int idPaga, decimal importe)
        {
            // The computed holiday amount is read before the settlement data is created.
            // Afterwards the property would return the stored value instead of computing it.
            if (this.DatosBaja.DatosFiniquito == null)
            {
                decimal vacNoDisfrutadas = this.ImporteVacacionesNoDisfrutadas;
                this.DatosContrato.DatosBaja.DatosFiniquito = TrabajadorFactory.CreateDatosFiniquito();
                this.DatosContrato.DatosBaja.DatosFiniquito.ImporteVacacionesNoDisfrutadas = vacNoDisfrutadas;
            }

            // añadir pagas extra pendientes
            if (this.DatosBaja.DatosFiniquito.PagasExtrasPendientes == null)
            {
                // The first edit copies the calculated pending payments into stored entries. Later
                // reads of PagasExtrasNoDistribuidasPendientePago then come from this stored list.
                this.DatosBaja.DatosFiniquito.PagasExtrasPendientes = new List<PagaExtraFiniquito>();
                foreach (var item in this.pagasExtrasNoDistribuidasPendientePago)
                {
                    PagaExtra paga = item.PagaExtra;
                    PagaExtraFiniquito pagaFin = new PagaExtraFiniquito()
                    {
                        PagaExtra = paga,
                        Importe = item.Importe,
                        Dias = item.Dias
                    };

                    this.DatosBaja.DatosFiniquito.PagasExtrasPendientes.Add(pagaFin);
                }
            }

            // buscar entre las pendientes
            PagaExtraFiniquito pagaFiniquito =
                this.DatosBaja.DatosFiniquito.PagasExtrasPendientes.FirstOrDefault(x => x.PagaExtra != null && x.PagaExtra.Id == idPaga);
            // Only an existing pending payment with that id is changed. An unknown id leaves
            // everything as it is.
            if (pagaFiniquito != null)
            {
                pagaFiniquito.Importe = importe;
            }
        }

        public Nomina GetNominaCalculada()
        {
            return this.CalculoNomina.Nomina;
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Requires the payroll calculation. The contract data is read from its Ficha at once, so
        /// the Ficha must already be set.
        /// </summary>
        internal CalculoFiniquitos(CalculoNominaBase calculoNomina,
            ConceptoSalarial conceptoVacaciones, ConceptoSalarial conceptoFaltaPreaviso)
        {
            if (calculoNomina == null)
            {
                throw new ArgumentNullException("calculoNomina");
            }

            this.CalculoNomina = calculoNomina;
            this.DatosContrato = this.CalculoNomina.Ficha.DatosContrato;

            this.ConceptoMaestroVacacionesNoDisfrutadas = conceptoVacaciones;
            this.ConceptoMaestroFaltaPreaviso = conceptoFaltaPreaviso;
        }

        /// <summary>
        /// Runs the three steps once, in order: holiday counts, indemnity, then pending extra
        /// payments. Later calls return at once until ReCalcularImporteIndemnizacion resets the
        /// flag. The optional months value is passed on to the indemnity calculator.
        /// </summary>
        internal CalculoFiniquitos CalcularImportes(int? mesesTrabajadosTotales = null)
        {
            // No volver a calcular importes
            if (this.Calculada)
            {
                return this;
            }

            if (this.CalculoNomina == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularFiniquitoSinCalculoNominaPeriodoFiniquito"));
            }

            // Holiday counts run first because they fix the holiday window dates.
            this.CalcularDiasAltaYVacacionesDisfrutadasEnElPeriodo();
            this.CalcularImporteIndemnizacion(mesesTrabajadosTotales);
            this.CalcularPagasExtraNoDistribuidaPendientesPago();

            this.Calculada = true;
            return this;
        }

        /// <summary>
        /// Fills the holidays taken within the current window, and the days in service from the
        /// window start to the end of the leaving day. Skipped when both are already cached.
        /// </summary>
        private void CalcularDiasAltaYVacacionesDisfrutadasEnElPeriodo()
        {
            if (this.vacacionesDisfrutadas.HasValue && this.diasAltaPeriodo.HasValue)
            {
                return;
            }

            // Obtener el inicio y fin de las vacaciones según el calendario laboral del centro.
            this.GetPeriodoVacaciones();

            // Número de días totales
            this.vacacionesDisfrutadas =
                this.CalculoNomina.ObtenerSumaDeVacacionesDisfrutadas(this.FechaInicioVacaciones,
                                                                      this.FechaFinalVacaciones);

            this.diasAltaPeriodo =
                this.CalculoNomina.ObtenerSumaDiasAltaPeriodoVacaciones(this.FechaInicioVacaciones,
                                                                        this.CalculoNomina.Ficha.DatosContrato.FechaBaja.Value.EndOfDay());
        }

        /// <summary>
        /// Same counts for the previous-year window. Here the days in service run to the window end
        /// rather than to the leaving date.
        /// </summary>
        private void CalcularDiasAltaYVacacionesDisfrutadasEjercicioAnterior()
        {
            if (this.vacacionesDisfrutadasEjercicioAnterior.HasValue && this.diasAltaEjercicioAnteriorEnPeriodoVacaciones.HasValue)
            {
                return;
            }

            // Obtener el inicio y fin de las vacaciones según el calendario laboral del centro.
            this.GetPeriodoVacaciones(true);

            // Número de días totales
            this.vacacionesDisfrutadasEjercicioAnterior =
                this.CalculoNomina.ObtenerSumaDeVacacionesDisfrutadas(this.FechaInicioVacaciones,
                                                                      this.FechaFinalVacaciones);

            // Obtener los días de alta entre las fechas de vacaciones.
            this.diasAltaEjercicioAnteriorEnPeriodoVacaciones =
                this.CalculoNomina.ObtenerSumaDiasAltaPeriodoVacaciones(this.FechaInicioVacaciones,
                                                                        this.FechaFinalVacaciones.EndOfDay());
        }

        /// <summary>
        /// Recupera el desde-hasta del periodo de vacaciones. Si el calendario laboral del centro de trabajo tiene configurado
        /// la fecha tope de disfrute, ese valor prima sobre el configurado en el calendario laboral.
        /// </summary>
        private void GetPeriodoVacaciones(bool ejercicioAnterior = false)
        {
            // A limit date on the contract wins over the previous-year calendar.
            DateTime? fechaTopeDisfrute = null;
            if (this.CalculoNomina.Ficha.DatosContrato.FechaTopeDisfruteVacaciones.HasValue)
            {
                fechaTopeDisfrute = this.CalculoNomina.Ficha.DatosContrato.FechaTopeDisfruteVacaciones.Value.EndOfDay();
            }

            // Because && short-circuits, the previous-year calendar is read only when the contract
            // has no limit date. If that calendar has none either, the count stops with an
            // exception.
            if (!fechaTopeDisfrute.HasValue &&
                this.CalendarioEjercicioAnterior.FechaTopeDisfruteVacaciones == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigFechaTopeVacaciones"));
            }

            if (!fechaTopeDisfrute.HasValue &&
                this.CalendarioEjercicioAnterior.FechaTopeDisfruteVacaciones.HasValue)
            {
                fechaTopeDisfrute = this.CalendarioEjercicioAnterior.FechaTopeDisfruteVacaciones.Value.EndOfDay();
            }

            var ejercicio = ejercicioAnterior ? -1 : 0;
            // The window ends on the limit's month and day in the payroll start year, or the year
            // before that. It starts the following day one year earlier. A limit on the last day
            // of January in year Y gives the first of February of Y-1 through the last of January
            // of Y.
            this.FechaFinalVacaciones = new DateTime(this.CalculoNomina.FechaInicio.Year + ejercicio, fechaTopeDisfrute.Value.Month,
                                                    fechaTopeDisfrute.Value.Day).EndOfDay();
            this.FechaInicioVacaciones = this.FechaFinalVacaciones.AddYears(-1).AddDays(1).StartOfDay();

            // The start moves forward to the hiring date when the indemnity counts from hiring,
            // and otherwise to the seniority date, if the window starts earlier. A missing
            // seniority date leaves the start unchanged, because comparing with null is false.
            if (this.DatosBaja.FechaCalculoParaIndemnizacion != null &&
                this.DatosBaja.FechaCalculoParaIndemnizacion.Value == FechasCalculoParaIndemnizacion.DesdeFechaAlta)
            {
                if (this.FechaInicioVacaciones < this.CalculoNomina.Ficha.DatosContrato.FechaAlta.Value)
                {
                    this.FechaInicioVacaciones = this.CalculoNomina.Ficha.DatosContrato.FechaAlta.Value;
                }
            }
            else
            {
                if (this.FechaInicioVacaciones < this.CalculoNomina.Ficha.DatosContrato.FechaAntiguedad)
                {
                    this.FechaInicioVacaciones = this.CalculoNomina.Ficha.DatosContrato.FechaAntiguedad.Value;
                }
            }
        }

        /// <summary>
        /// Lists the extra payments paid in their own period that are still owed at leaving, with
        /// their days and amounts.
        /// </summary>
        private void CalcularPagasExtraNoDistribuidaPendientesPago()
        {
            if (this.PagasExtra == null)
            {
                return;
            }

            var pagasNoDistribuidas = this.PagasExtra.Where(x => x.DistribucionPagasExtraTrabajadorOrCentro ==
                DistribucionPagasExtra.AbonarEnSuPeriodo);

            // These checks run after the query is defined but before it is enumerated.
            if (this.CalculoNomina.Ficha.DatosContrato == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularImporteXNoInfoContrato"));
            }

            if (!this.CalculoNomina.Ficha.DatosContrato.FechaBaja.HasValue)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularImportePagasExtraXNoFechaBaja"));
            }

            // The list is reused and cleared, so repeated runs do not duplicate entries.
            if (this.PagasExtrasNoDistribuidasPendientePago == null)
            {
                this.PagasExtrasNoDistribuidasPendientePago = new List<ImportePendientePagaExtra>();
            }
            else
            {
                this.PagasExtrasNoDistribuidasPendientePago.Clear();
            }

            foreach (var ptr in pagasNoDistribuidas)
            {
                // Definir el proceso de cálculo de la paga
                IPagaExtraCalculator calculator = PagaExtraCalculatorFactory.ObtenerCalculador(ptr.PagaExtraCentro);
                calculator.WithDistribucionPagaExtra(ptr.DistribucionPagasExtraTrabajadorOrCentro);

                // Calcular la paga
                if (calculator.AplicaImporteFiniquito(this.CalculoNomina))
                {
                    ImportePagaExtra importePendiente = null;
                    ImportePendientePagaExtra pend = null;
                    // A payment with its own calculation key is calculated by the payment itself.
                    // Any other is calculated by the centre payment's calculator.
                    if (ptr.ClaveCalculo.HasValue)
                    {
                        importePendiente = ptr.CalcularImporte(this.CalculoNomina, true, false);
                    }
                    else
                    {
                        importePendiente = calculator.CalcularImporte(this.CalculoNomina, true, false);
                    }

                    // Zero or negative amounts are left out of the pending list.
                    pend = new ImportePendientePagaExtra(ptr.PagaExtraCentro, 
                        importePendiente.Dias, importePendiente.ImporteTotal);

                    // añadir solo si tiene importe 
                    if (pend.Importe > decimal.Zero)
                    {
                        this.PagasExtrasNoDistribuidasPendientePago.Add(pend);
                    }
                }
            }

            // Monthly-distributed payments are added only when the payroll applies a
            // regularisation for a change of distribution.
            if (this.CalculoNomina.AplicaRegularizacionPagasExtrasPorCambioDistribucion())
            {
                this.AnyadirPagasExtrasDistribuidasConImportePendientePorCambioDeCalculo();
            }
        }

        /// <summary>
        /// Adds monthly-distributed payments to the same pending list, when the finiquito amount
        /// applies and the calculation reports them as regularised.
        /// </summary>
        private void AnyadirPagasExtrasDistribuidasConImportePendientePorCambioDeCalculo()
        {
            if (this.PagasExtra == null)
            {
                return;
            }

            var pagasDistribuidas = this.PagasExtra.Where(x => x.DistribucionPagasExtraTrabajadorOrCentro ==
                DistribucionPagasExtra.AbonarMesAMes);

            if (this.CalculoNomina.Ficha.DatosContrato == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularImporteXNoInfoContrato"));
            }

            if (!this.CalculoNomina.Ficha.DatosContrato.FechaBaja.HasValue)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularImportePagasExtraXNoFechaBaja"));
            }

            foreach (var ptr in pagasDistribuidas)
            {
                // Definir el proceso de cálculo de la paga
                IPagaExtraCalculator calculator = PagaExtraCalculatorFactory.ObtenerCalculador(ptr.PagaExtraCentro)
                    .WithDistribucionPagaExtra(ptr.DistribucionPagasExtraTrabajadorOrCentro);

                if (calculator.AplicaImporteFiniquito(this.CalculoNomina))
                {
                    ImportePagaExtra importePendiente = null;
                    ImportePendientePagaExtra pend = null;
                    
                    if (ptr.ClaveCalculo.HasValue)
                    {
                        importePendiente = ptr.CalcularImporte(this.CalculoNomina, true, false);
                    }
                    else
                    {
                        importePendiente = calculator.CalcularImporte(this.CalculoNomina, true, false);
                    }
                    
                    // Only payments that the calculation marks as regularised are added.
                    if (importePendiente.PagaRegularizada)
                    {
                        pend = new ImportePendientePagaExtra(ptr.PagaExtraCentro, 
                            importePendiente.Dias, importePendiente.ImporteTotal);

                        // añadir solo si tiene importe 
                        if (pend.Importe > decimal.Zero)
                        {
                            this.PagasExtrasNoDistribuidasPendientePago.Add(pend);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calcula el importe de indemnización aplicando los dias y regla seleccionada al salario bruto.
        /// </summary>
        public void CalcularImporteIndemnizacion(int? mesesTrabajadosTotales = null)
        {
            // The annual salary is built first because the calculator's Calcular receives
            // SalarioBrutoAnualConPagasExtra.
            this.CalcularSalarioBrutoAnualConPagasExtra();

            // Generar el importe de indemnización con los días según la fecha de baja.
            this.CalculoIndemnizacion = CalculoIndemnizacionFactory.ObternerCalculoIndemnizacion(this.DatosContrato);

            // A non-null months value from the caller is handed to the calculator, which decides
            // how to use it.
            this.CalculoIndemnizacion.MesesTrabajadosTotales = mesesTrabajadosTotales;
            // Null for contracts that are not fixed-discontinuous.
            this.CalculoIndemnizacion.DiasActivosFijosDiscontinuos = this.ObtenerDiasActivosCotratoFijosDiscontinuos();

            this.CalculoIndemnizacion.Calcular(this.SalarioBrutoAnualConPagasExtra);
        }

        /// <summary>
        /// For fixed-discontinuous contracts, counts active days from hiring to leaving. When the
        /// indemnity is counted from seniority, it sums the days of each contract file in that span
        /// instead. Any other contract returns null.
        /// </summary>
        private decimal? ObtenerDiasActivosCotratoFijosDiscontinuos()
        {
            decimal? diasActivos = null;
            if (this.DatosContrato.IsFijoDiscontinuo)
            {
                // The default count runs from the start of the hiring day to the end of the
                // leaving day.
                diasActivos = this.DatosContrato.FechaAlta.Value.StartOfDay().TotalDays(
                    this.DatosContrato.FechaBaja.Value.EndOfDay());

                if (this.DatosContrato.DatosBaja.FechaCalculoParaIndemnizacion != null &&
                    this.DatosContrato.DatosBaja.FechaCalculoParaIndemnizacion.Value == FechasCalculoParaIndemnizacion.DesdeFechaAntiguedad)
                {
                    // Restarts at zero and sums per contract file instead.
                    diasActivos = 0;

                    // Files are taken in order of their number.
                    var fichas = this.CalculoNomina.Trabajador.GetFichasDelPeriodo(
                        this.DatosContrato.FechaAntiguedad.Value.StartOfDay(), this.DatosContrato.FechaBaja.Value.EndOfDay());
                    if (fichas != null)
                    {
                        var nuevaAntiguedad = false;
                        foreach (var ficha in fichas.OrderBy(x => x.Numero))
                        {
                            // A file that does not contain the seniority date counts from its own
                            // seniority date the first time, and later ones from their hiring
                            // date. A file that contains it counts from its seniority date and
                            // makes later files use hiring dates.
                            if (!this.DatosContrato.FechaAntiguedad.Value.Between(ficha.DatosContrato.FechaAlta.Value,
                                                                                  ficha.DatosContrato.FechaBaja.Value))
                            {
                                // En la primera ficha se cuentan los días desde la fecha de antigüedad
                                if (!nuevaAntiguedad)
                                {
                                    diasActivos += ficha.DatosContrato.FechaAntiguedad.Value.StartOfDay().TotalDays(
                                        ficha.DatosContrato.FechaBaja.Value.EndOfDay());
                                    nuevaAntiguedad = true;
                                }
                                else
                                {
                                    diasActivos += ficha.DatosContrato.FechaAlta.Value.StartOfDay().TotalDays(
                                        ficha.DatosContrato.FechaBaja.Value.EndOfDay());
                                }

                                continue;
                            }

                            diasActivos += ficha.DatosContrato.FechaAntiguedad.Value.StartOfDay().TotalDays(
                                ficha.DatosContrato.FechaBaja.Value.EndOfDay());

                            nuevaAntiguedad = true;
                        }
                    }
                }
            }

            return diasActivos;
        }

        private void CalcularSalarioBrutoAnualConPagasExtra()
        {
            // The spread-payment and prorated-payment totals are reset before they are added up, so
            // a recalculation does not double them.
            this.CalculoNomina.ImporteProrrataPagasFiniquito = decimal.Zero;
            this.CalculoNomina.ImportePagasDistribuidasFiniquito = decimal.Zero; 
            
            // Skipped without an extra payments list, which leaves the dictionary and the daily
            // share unchanged.
            if (this.PagasExtra != null)
            {
                // A simulated payroll without variations supplies the annual extra-payment
                // amounts, so variations do not change the salary base.
                this.PagasExtraIndemnizacion = new Dictionary<PagaExtra, decimal>();

                // Calcula una nómina simulada sin variaciones
                CalculoNominaBase calculoNominaSimulada = this.CalculoNomina.CalcularNominaSimuladaSinVariaciones(this.CalculoNomina, true, true, null, null, true);
                
                // The daily share is reset before the loop because each ImporteAnual call adds to
                // it.
                this.ImporteDiarioProporcionalPagasExtraVacacionesNoDisfrutadas = Decimal.Zero;

                foreach (var pagaExtra in this.PagasExtra)
                {
                    var pagaExtraCentro = pagaExtra.PagaExtraCentro;

                    decimal impAnual = ImporteAnual(pagaExtra, calculoNominaSimulada);

                    // Add throws if two payments share the same centre payment key.
                    this.PagasExtraIndemnizacion.Add(pagaExtraCentro, impAnual);

                    // Monthly-distributed amounts and prorated amounts are accumulated on separate
                    // payroll totals.
                    if (pagaExtra.DistribucionPagasExtraTrabajadorOrCentro == DistribucionPagasExtra.AbonarMesAMes)
                    {
                        this.CalculoNomina.ImportePagasDistribuidasFiniquito += impAnual;
                    }
                    else
                    {
                        this.CalculoNomina.ImporteProrrataPagasFiniquito += impAnual;
                    }
                }

                // Rounded once, after all payments have been added.
                this.ImporteDiarioProporcionalPagasExtraVacacionesNoDisfrutadas = this.ImporteDiarioProporcionalPagasExtraVacacionesNoDisfrutadas.Redondear();
            }

            if (this.Conceptos != null)
            {
                // The dictionary is rebuilt over the calendar year of the payroll start date, with
                // one entry per concept.
                this.ConceptosFiniquito = new Dictionary<ConceptoSalarialTrabajador, decimal>();

                // Importe anual del concepto
                var fechaInicio = new DateTime(this.CalculoNomina.FechaInicio.Year, 1, 1).StartOfDay();
                var fechaFin = fechaInicio.AddYears(1).AddDays(-1).EndOfDay();
                foreach (var concepto in this.Conceptos)
                {
                    decimal impAnual = ImporteAnual(concepto, fechaInicio, fechaFin);
                    this.ConceptosFiniquito.Add(concepto, impAnual);
                }
            }
        }

        /// <summary>
        /// Returns the annual amount of one extra payment from the simulated payroll and adds its
        /// daily share. The share divides by 360 for monthly payrolls and by 365 for daily ones, so
        /// 1800 in a monthly payroll adds 5.
        /// </summary>
        private decimal ImporteAnual(PagaExtraTrabajador pagaExtra, CalculoNominaBase calculoNominaSimulada)
        {
            CalculoPagasExtra calculador = new CalculoPagasExtra(calculoNominaSimulada);

            // Calcular el importe anual
            decimal impAnual = calculador.CalcularImporteAnual(pagaExtra);

            // realiza calculo proporcional de esta paga
            decimal diasargument = 0;

            if (calculoNominaSimulada.TipoCalculoNomina == TipoCalculoNominaEnum.Mensual)
            {
                diasargument = 360;
            }
            else if (calculoNominaSimulada.TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
            {
                diasargument = 365;
            }

            ImporteDiarioProporcionalPagasExtraVacacionesNoDisfrutadas += (impAnual / diasargument);
            return impAnual;
        }

        /// <summary>
        /// Concepts without a calculation key contribute zero. Any other concept is calculated for
        /// the settlement by its calculator against the real payroll.
        /// </summary>
        private decimal ImporteAnual(ConceptoSalarialTrabajador concepto, DateTime fechaInicio, DateTime fechaFin)
        {
            if (!concepto.ClaveCalculo.HasValue)
            {
                return decimal.Zero;
            }

            var calculatorFactory = ConceptoCalculatorFactory.ObtenerCalculador(concepto);
            return calculatorFactory.CalcularImporteConceptoPagasFiniquitos(this.CalculoNomina, null, true, false, false, false, null);
        }
        #endregion
    }
}
