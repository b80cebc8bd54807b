/*
 * Prices a daily salary concept as the worker's daily amount times a day count. The regular
 * calculation counts Monday-to-Saturday days, adds holidays on any weekday inside the period
 * clipped to the contract, then subtracts holidays that fall during leave and are not Sundays. The
 * day count is kept in numDias so that DoCrearConcepto can write it as the line's units. For
 * settlements the count covers the whole year. A guarantee with a date counts that single day.
 * Every other case returns the plain daily amount.
 */
using System;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators {
    internal class ValorMultiplicarDiasDevengadosMasFestivoSinDomingosCalculator : ConceptoSalarialTrabajadorCalculator {
        /// <summary>
        /// Only DoCalcularImporte writes this field, and DoCrearConcepto reports it as units right
        /// after calling CalcularImporte.
        /// </summary>
        private decimal numDias;

        internal ValorMultiplicarDiasDevengadosMasFestivoSinDomingosCalculator(ConceptoSalarialTrabajador concepto)
            : base(concepto) {
        }

        public override decimal DoCalcularImporte(ICalculoNomina calculo) {
            if (calculo == null) {
                throw new ArgumentNullException("calculo");
            }

            if (this.concepto == null) {
                throw new ArgumentNullException("concepto");
            }

            var contratoTrabajador = calculo.Ficha.DatosContrato;
            // Monday-to-Saturday days already computed for the calculation.
            var numeroDiasTrabajados = calculo.DiasLunesASabado;

            DateTime fechaFinref;
            // The helper adjusts the period end to the contract; when it reports the date as
            // invalid, the calculation stops with an exception that carries no message.
            if (!DiasCalculoNominaHelper.EvaluarFechaFinValida(contratoTrabajador, calculo.FechaFin, out fechaFinref)) {
                throw new InvalidOperationException();
            }
            DateTime fechaInicioref;
            // The start date is checked the same way, and the adjusted start also selects the
            // calendar year.
            if (!DiasCalculoNominaHelper.EvaluarFechaDeInicioValida(contratoTrabajador, calculo.FechaInicio, out fechaInicioref)) {
                throw new InvalidOperationException();
            }

            // All seven weekday flags are true, so holidays on any day, Sundays included, between
            // the adjusted dates are counted.
            var dias = calculo.Centro.DatosCalendarios.Where(c => c.Ejercicio == fechaInicioref.Year)
                                                      .FirstOrDefault()
                                                      .ObtenerNumDiasFestivosEntreFechas(fechaInicioref, fechaFinref,
                                                                                         lunes: true,
                                                                                         martes: true,
                                                                                         miercoles: true,
                                                                                         jueves: true,
                                                                                         viernes: true,
                                                                                         sabados: true,
                                                                                         domingos: true);

            // Example: 22 Monday-to-Saturday days plus 2 holidays gives 24.
            this.numDias = numeroDiasTrabajados + dias;

            // Continuing the example, 3 holidays on leave with 1 of them a Sunday removes 2,
            // leaving 22. At a daily amount of 40 the total is 880.
            if (calculo.FestivosDeBaja > decimal.Zero) {
                var numeroFestivosSinDomingos = calculo.FestivosDeBaja - calculo.DomingosFestivosDeBaja;
                this.numDias -= numeroFestivosSinDomingos;
            }

            return this.concepto.Importe * this.numDias;
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo) {

            if (this.concepto == null) {
                throw new ArgumentNullException("concepto");
            }

            var importe = CalcularImporte(calculo);

            return NominasFactory.CrearConceptoSalarialNomina(this.concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                                                          this.concepto.ConceptoSalarialMaestro.Descripcion,
                                                          numDias,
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

            // A settlement pays the daily amount for every Monday-to-Saturday day of the start
            // year, holidays included.
            if (finiquito) {
                var diasTrabajado = this.ObtenerDiasTrabajadosAnuales(calculo);
                return this.concepto.Importe * diasTrabajado;
            } else if (garantia) {
                // A guarantee without a date falls through to the single daily amount below.
                if (diaGarantia.HasValue) {
                    var calendarioEjercicio = calculo.Centro.DatosCalendarios.Where(c => c.Ejercicio == diaGarantia.Value.Year).FirstOrDefault();
                    // The window is the start and end of that single day, so only that date's
                    // scheduled days are counted.
                    decimal numeroDiasTrabajados = calculo.Ficha.DatosContrato.ObtenerNumeroDiasLunesASabadoSinExcluirFestivosConDistribucionJornada(calendarioEjercicio, diaGarantia.Value.StartOfDay(), diaGarantia.Value.EndOfDay());
                    var importe = this.concepto.Importe * numeroDiasTrabajados;
                    return importe;
                }
            }
            // Reached when neither a settlement nor a dated guarantee applies.
            return this.concepto.Importe;
        }

        /// <summary>
        /// Throws NoHayCalendarioException when the centre has no calendar for the start year, then
        /// counts from January 1 to December 31 of that year.
        /// </summary>
        private decimal ObtenerDiasTrabajadosAnuales(ICalculoNomina calculo) {
            var calendarioEjercicio = calculo.Centro.DatosCalendarios.Where(c => c.Ejercicio == calculo.FechaInicio.Year).FirstOrDefault();
            if (calendarioEjercicio == null) {
                throw new NoHayCalendarioException(calculo.FechaInicio.Year);
            }

            var fecha = new DateTime(calculo.FechaInicio.Year, 1, 1).StartOfDay();
            var fechaFin = fecha.AddYears(1).AddDays(-1).EndOfDay();

            var diasTrabajado = calculo.Ficha.DatosContrato.ObtenerNumeroDiasLunesASabadoSinExcluirFestivosConDistribucionJornada(calendarioEjercicio, fecha, fechaFin);

            return diasTrabajado;
        }
    }
}
