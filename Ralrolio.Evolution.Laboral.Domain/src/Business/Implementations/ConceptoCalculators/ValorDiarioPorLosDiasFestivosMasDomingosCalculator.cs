/*
 * Prices a salary concept per holiday and Sunday that the worker's working-time distribution gives
 * in the period. The count comes from the contract data and the centre calendar for the period's
 * year. From it the code subtracts the holidays, Sundays and Sunday holidays that the calculation
 * records as spent on leave. DoCalcularImporte stores the count in numDias, and DoCrearConcepto
 * reads that field after CalcularImporte instead of counting again. Settlements and guarantee days
 * count their own range and subtract no leave days.
 */
using System;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    internal class ValorDiarioPorLosDiasFestivosMasDomingosCalculator : ConceptoSalarialTrabajadorCalculator
    {
        /// <summary>
        /// Only DoCalcularImporte writes this field, and it holds 0 until that method runs. The
        /// locals of the same name in DoCalcularImporteConceptoPagasFiniquitos hide the field and
        /// leave it unchanged.
        /// </summary>
        private decimal numDias;
        internal ValorDiarioPorLosDiasFestivosMasDomingosCalculator(ConceptoSalarialTrabajador concepto)
            : base(concepto) { }
        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            if (calculo == null)
                throw new ArgumentNullException("calculo");

            if (concepto == null)
                throw new ArgumentNullException("concepto");

            numDias = ObtenerNumDiasFestivosMasDomingos(calculo);

            return concepto.Importe * numDias;
        }
        /// <summary>
        /// A null calculo raises InvalidOperationException here, not ArgumentNullException. When no
        /// Ejercicio matches FechaInicio's year, the calendar is null and is passed on as it is.
        /// </summary>
        internal decimal ObtenerNumDiasFestivosMasDomingos(ICalculoNomina calculo)
        {
            if (calculo == null)
                throw new InvalidOperationException("calculo");

            var calendarioEjercicioCalculo = calculo.Centro.DatosCalendarios
            .Where(c => c.Ejercicio == calculo.FechaInicio.Year)
            .FirstOrDefault();

            var resultado = (decimal)calculo.Ficha.DatosContrato.ObtenerNumDiasFestivosMasDomingosCentroConDistribucionJornada(calendarioEjercicioCalculo, calculo.FechaInicio, calculo.FechaFin);

            //Restamos los festivos, domingos y domingos festivos de baja
            if (calculo.DomingosDeBaja > 0 || calculo.FestivosDeBaja > 0 || calculo.DomingosFestivosDeBaja > 0)
            {
                // Holidays on leave are first reduced by the Sunday holidays on leave, and then
                // all Sundays on leave are subtracted. Example: 10 days, with 2 holidays on leave
                // (1 of them a Sunday holiday) and 3 Sundays on leave, gives 10 - (2 - 1) - 3 = 6.
                resultado = resultado - (calculo.FestivosDeBaja -
                                         calculo.DomingosFestivosDeBaja) -
                                         calculo.DomingosDeBaja;
            }

            return resultado;
        }
        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            if (concepto == null)
                throw new ArgumentNullException("concepto");

            var importe = CalcularImporte(calculo);

            // numDias is the count stored by the last DoCalcularImporte run, not one computed for
            // this call.
            return NominasFactory.CrearConceptoSalarialNomina(
                concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                concepto.ConceptoSalarialMaestro.Descripcion,
                numDias, concepto.Importe, importe, 0, false, concepto.EsHoraExtra(), claveCalculo: concepto.ClaveCalculo);
        }
        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            if (concepto == null)
                throw new ArgumentNullException("concepto");

            // A settlement is checked before a guarantee. With neither case, the result is Importe
            // for one day.
            if (finiquito)
            {
                var numDias = ObtenerNumDiasFestivosMasDomingosAnual(calculo);

                return concepto.Importe * numDias;
            }

            if (garantia && diaGarantia != null)
            {
                // The guarantee date's own year selects the calendar.
                var calendarioEjercicioCalculo = calculo.Centro.DatosCalendarios
                .Where(c => c.Ejercicio == diaGarantia.Value.Year)
                .FirstOrDefault();
                var numDias = (decimal)calculo.Ficha.DatosContrato.ObtenerNumDiasFestivosMasDomingosCentroConDistribucionJornada(calendarioEjercicioCalculo, diaGarantia.Value.StartOfDay(), diaGarantia.Value.EndOfDay());

                return concepto.Importe * numDias;
            }

            return concepto.Importe;
        }
        /// <summary>
        /// Counts from 1 January at start of day to 31 December at end of day of FechaInicio's
        /// year. The calendar is passed on even when none matches, in which case it is null.
        /// </summary>
        private decimal ObtenerNumDiasFestivosMasDomingosAnual(ICalculoNomina calculo)
        {
            var calendarioEjercicioCalculo = calculo.Centro.DatosCalendarios
                .Where(c => c.Ejercicio == calculo.FechaInicio.Year)
                .FirstOrDefault();

            var fechaInicio = new DateTime(calculo.FechaInicio.Year, 1, 1).StartOfDay();
            var fechaFin = fechaInicio.AddYears(1).AddDays(-1).EndOfDay();

            return (decimal)calculo.Ficha.DatosContrato.ObtenerNumDiasFestivosMasDomingosCentroConDistribucionJornada(calendarioEjercicioCalculo, fechaInicio, fechaFin);
        }
    }
}
