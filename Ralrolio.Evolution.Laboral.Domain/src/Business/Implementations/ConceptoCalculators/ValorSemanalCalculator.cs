/*
 * Prices a weekly salary item. The ordinary amount is the item's amount times the period's weeks,
 * and DoCrearConcepto turns the amount it gets from the inherited CalcularImporte into a payroll
 * line. For settlements the weeks span the whole start year; the other extra payments divide the
 * period amount by a supplied day count. No state is kept between calls.
 */
using System;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Core.Infraestructure.Utils;
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators {
    /// <summary>
    /// Weekly item: pays the weekly amount times the number of weeks in the period.
    /// </summary>
    internal class ValorSemanalCalculator : ConceptoSalarialTrabajadorCalculator {
        internal ValorSemanalCalculator(ConceptoSalarialTrabajador concepto)
            : base(concepto) {
        }

        public override decimal DoCalcularImporte(ICalculoNomina calculo) {
            if (calculo == null) {
                throw new ArgumentNullException("calculo");
            }

            if (this.concepto == null) {
                throw new ArgumentNullException("concepto");
            }

            var importeConcepto = this.concepto.Importe;
            decimal numSemanas = calculo.NumSemanas;
            // With this option the weeks come from accrued days plus leave days minus ERE
            // days over 7; otherwise the amount uses calculo.NumSemanas.
            if (HasGarantizarBrutosLiquidosEnITyVacaciones && calculo.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones)) {
                // The sum is divided by 7 and then rounded to a whole week, with midpoint values
                // going to the even number. Example: 30 accrued plus 5 on leave minus 0 ERE gives
                // 35 / 7 = 5 weeks; 31 days gives 4.43, which rounds to 4.
                numSemanas = decimal.Round((calculo.DiasDevengados + calculo.DiasBajaDevengados - calculo.DiasEreDevengados) / 7);
            }

            return importeConcepto * numSemanas;
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo) {

            if (this.concepto == null) {
                throw new ArgumentNullException("concepto");
            }

            var importe = CalcularImporte(calculo);

            // The units column always comes from calculo.NumSemanas, even when the option above
            // replaced the weeks used for the amount.
            return NominasFactory.CrearConceptoSalarialNomina(this.concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                                                          this.concepto.ConceptoSalarialMaestro.Descripcion,
                                                          calculo.NumSemanas,
                                                          this.concepto.Importe,
                                                          importe,
                                                          decimal.Zero,
                                                          false,
                                                          concepto.EsHoraExtra(),
                                                          claveCalculo: concepto.ClaveCalculo);
        }

        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = default(decimal?), bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null) {
            if (this.concepto == null) {
                throw new ArgumentNullException("concepto");
            }

            decimal importeConcepto;
            // The settlement branch ignores dias and the other flags. It pays the weekly amount
            // for the full calendar year of the start date, whatever part of the year the period
            // covers.
            if (finiquito) {
                decimal numSemanas = this.ObtenerNumSemanasAnual(calculo);
                importeConcepto = this.concepto.Importe * numSemanas;
            } else {
                // Vacations, extra pay and guarantee all take this branch. It uses the period's
                // plain week count and never applies the accrued-days option from
                // DoCalcularImporte.
                decimal numSemanas = calculo.NumSemanas;
                // Without a positive day count the divisor is 1 and the whole period's amount is
                // returned. Example: 70 per week, 4 weeks over 28 days gives 10 per day.
                var diasCalculo = (dias != null && dias > 0 ? dias.Value : 1);
                importeConcepto = this.concepto.Importe * numSemanas / diasCalculo;
            }

            return importeConcepto;
        }

        /// <summary>
        /// Weeks in the start year: 365 / 7 = 52.14 or 366 / 7 = 52.29 before rounding.
        /// </summary>
        private decimal ObtenerNumSemanasAnual(ICalculoNomina calculo) {
            // The range runs from 1 January at the start of the day to 31 December at the end of
            // the day. AddYears(1).AddDays(-1) always lands on 31 December, so the day count
            // follows the real year length, leap years included.
            var fecha = new DateTime(calculo.FechaInicio.Year, 1, 1).StartOfDay();
            var fechaFin = fecha.AddYears(1).AddDays(-1).EndOfDay();
            var diasFiniquitoSinCorreccion = (decimal)DiasCalculoNominaHelper.ObtenerNumDiasNaturalesEntreFechas(fecha, fechaFin);
            var numSemanas = diasFiniquitoSinCorreccion / 7;
            return numSemanas.Redondear();
        }
    }
}
