/*
 * Prices an hourly salary concept on a payroll as the worker's per-hour amount times an hour
 * count. Each entry point first asks ConceptoHorasExtraFactory for an overtime calculator for this
 * concept and calculation, and hands the whole job to it when one is returned. Otherwise
 * DoCalcularImporte multiplies by the calculation's accrued hours and stores that count in
 * numHorasMes, which DoCrearConcepto later puts on the payroll line. The settlement and extra-pay
 * path picks its hours by mode: yearly contract hours for a settlement, hours worked per scheduled
 * day for a guarantee, and otherwise one working day's hours.
 */
using System;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators {
    public class ValorHoraCalculator : ConceptoSalarialCalculator {
        /// <summary>
        /// Only DoCalcularImporte writes this field, so DoCrearConcepto reads whatever hour count
        /// that method last stored on this instance.
        /// </summary>
        private decimal numHorasMes;

        public ValorHoraCalculator(ConceptoSalarial concepto)
            : base(concepto) {
            // Every instance is created with this flag set, so hourly concepts built here are
            // marked as excluded from salary reduction.
            this.ExcluidoReduccionSalarial = true;
        }

        public override decimal DoCalcularImporte(ICalculoNomina calculo) {
            if (calculo == null) {
                throw new ArgumentNullException("calculo");
            }

            if (this.concepto == null) {
                throw new ArgumentNullException("concepto");
            }

            // When the factory returns a calculator, its amount is returned as is and numHorasMes
            // is left unchanged.
            var calculadorHoraExtra = ConceptoHorasExtraFactory.ObtenerCalculadorHorasExtra(concepto, calculo);

            if (calculadorHoraExtra != null) {
                return calculadorHoraExtra.CalcularImporte(calculo);
            }

            // Example: a per-hour amount of 8.50 with 160 accrued hours gives 1360.
            numHorasMes = calculo.HorasDevengadas;

            var concepSalrial = calculo.GetConceptoSalarialTrabajador(concepto);

            // The worker must have their own entry for this concept, because the per-hour amount
            // comes from it.
            if (concepSalrial == null) {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularClaveH"));
            }

            var importe = 0m;

            // Entries that are overtime, night, holiday or night-holiday hours are priced at zero
            // on this path.
            if (concepSalrial.EsHoraExtra() == false && concepSalrial.EsNocturnidad() == false
                && concepSalrial.EsFestividad() == false && concepSalrial.EsFestividadNocturna() == false) {
                importe = concepSalrial.Importe * this.numHorasMes;
            }

            return importe;
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo) {

            if (this.concepto == null) {
                throw new ArgumentNullException("concepto");
            }

            var calculadorHoraExtra = ConceptoHorasExtraFactory.ObtenerCalculadorHorasExtra(concepto, calculo);

            if (calculadorHoraExtra != null) {
                return calculadorHoraExtra.CrearConcepto(calculo);
            }

            // The amount is computed first so that numHorasMes holds the hours used, which are
            // then written as the line's units.
            var importe = CalcularImporte(calculo);
            var concepSalrial = calculo.GetConceptoSalarialTrabajador(concepto);

            return NominasFactory.CrearConceptoSalarialNomina(this.concepto.Codigo.ToString(),
                                                          this.concepto.Descripcion,
                                                          numHorasMes,
                                                          concepSalrial.Importe,
                                                          importe,
                                                          decimal.Zero,
                                                          false,
                                                          concepto.EsHoraExtra(),
                                                          claveCalculo: concepSalrial.ClaveCalculo);
        }

        /// <summary>
        /// A worker with no entry for this concept is never treated as a discount.
        /// </summary>
        protected override bool EsDescuento(ICalculoNomina calculo) {
            var conceptoTrabajador = calculo.GetConceptoSalarialTrabajador(concepto) ;
            return conceptoTrabajador != null && conceptoTrabajador.EsDescuentoTrabajadorOrCentro;
        }

        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = default(decimal?), bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null) {
            decimal importeConcepto = 0;

            if (this.concepto == null) {
                throw new ArgumentNullException("concepto");
            }

            var conceptoSalarialTrabajador = calculo.GetConceptoSalarialTrabajador(concepto);


            // Only the guarantee and default branches dereference this cast; the settlement branch
            // works through the interface.
            var calculoNominaBase = calculo as CalculoNominaBase;

            if (finiquito) {
                // Example: a per-hour amount of 10 with 1760 yearly hours gives 17600.
                decimal horasConcepto = CalcularHorasAnual(calculo);
                importeConcepto = conceptoSalarialTrabajador.Importe * horasConcepto;
            } else if (garantia) {
                // Within this branch garantia is always true, so the hours are the hours worked
                // and the divisor is the number of scheduled days in the period, raised to 1 when
                // it is zero. Example: 12 × 40 hours / 5 days = 96.
                decimal horas = garantia ? calculoNominaBase.HorasTrabajadas : calculo.HorasDevengadas;
                var numDias = calculoNominaBase.ObtenerDiasConDistribucionJornada(calculo.FechaInicio, calculo.FechaFin);
                var diasCalculo = garantia ? (numDias > 0 ? numDias : 1) : (dias != null && dias > 0 ? dias.Value : 0);
                importeConcepto = conceptoSalarialTrabajador.Importe * horas / diasCalculo;
            } else {
                // The default case prices a single working day.
                var categoria = calculoNominaBase.Ficha.DatosIdentificacion.CategoriaConvenio;
                // Uses the work-centre calendar for the year in which the calculation starts.
                var calendario = calculoNominaBase.Ficha.DatosIdentificacion.CentroTrabajo.DatosCalendarios.Where(c => c.Ejercicio == calculoNominaBase.FechaInicio.Year).FirstOrDefault();

                if (calendario == null) {
                    throw new ArgumentNullException(ResourceProviderFactory.TranslateLabel("NoExisteCalendario") + calculo.FechaInicio.Year);
                }

                // Daily hours from the agreement category take precedence over the calendar's.
                // Example: 9 per hour × 7.5 hours = 67.5.
                var horasJornada = categoria != null && categoria.HorasTrabajo.HasValue ? categoria.HorasTrabajo.Value : (calendario != null ? calendario.HorasTrabajo : 8);
                importeConcepto = conceptoSalarialTrabajador.Importe * horasJornada;
            }

            return importeConcepto;
        }

        /// <summary>
        /// Requires a work centre and a calendar collection on it. Returns the contract hours from
        /// January 1 to December 31 of the calculation's start year, using that year's calendar,
        /// plus the summed Importe of every N concept. Example: 1760 hours plus N concepts of 4 and
        /// 6 gives 1770.
        /// </summary>
        private static decimal CalcularHorasAnual(ICalculoNomina calculo) {

            if (calculo == null) {
                throw new ArgumentNullException("calculo");
            }

            var centro = calculo.Centro;

            if (centro == null) {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularConceptoXTrabajadorSinCentro"));
            }

            if (centro.DatosCalendarios == null) {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularImporteConceptoNoHorasJornadaCentro"));
            }
            decimal importeNConceptos = 0;
            if (calculo.TieneConceptosN) {
                foreach (var concepto in calculo.ConceptosN) {
                    importeNConceptos += concepto.Importe;
                }
            }
            var datosContrato = calculo.Ficha.DatosContrato;

            // A calculation starting in any month covers the whole calendar year, from the first
            // instant of January 1 to the end of December 31.
            var fecha = new DateTime(calculo.FechaInicio.Year, 1, 1).StartOfDay();
            var fechaFin = fecha.AddYears(1).AddDays(-1).EndOfDay();

            var calenadrioEjercicio = calculo.Centro.DatosCalendarios.Where(c => c.Ejercicio == fecha.Year).FirstOrDefault();

            return (datosContrato.CalcularNumHorasEntreFechas(calenadrioEjercicio, fecha, fechaFin) + importeNConceptos);
        }
    }
}
