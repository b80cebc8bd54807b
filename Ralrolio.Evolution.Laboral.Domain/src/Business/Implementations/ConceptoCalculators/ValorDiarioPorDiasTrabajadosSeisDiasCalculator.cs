/*
 * Prices a salary concept per day worked, counting Monday to Saturday. The count is
 * calculo.DiasLunesASabado, plus DiasLunesASabadoDeBaja when the gross and net guarantee for IT
 * and vacation periods is both enabled here and applied by the calculation. ObtenerDiasTrabajados
 * caches that count in the instance on its first call. DoCalcularImporte and DoCrearConcepto both
 * read through that cache, so they share one count. Settlements use the Monday-to-Saturday days of
 * the whole calendar year, and guarantee days use a single date.
 */
using System;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    internal class ValorDiarioPorDiasTrabajadosSeisDiasCalculator : ConceptoSalarialTrabajadorCalculator
    {
        /// <summary>
        /// Stays null until the first call to ObtenerDiasTrabajados. After that the stored value is
        /// returned for any calculo passed in, so later calls with a different calculo still get
        /// the first count.
        /// </summary>
        private decimal? diasTrabajados;
        internal ValorDiarioPorDiasTrabajadosSeisDiasCalculator(ConceptoSalarialTrabajador concepto)
            : base(concepto) { }
        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            if (calculo == null)
                throw new ArgumentNullException("calculo");

            if (concepto == null)
                throw new ArgumentNullException("concepto");

            return ObtenerDiasTrabajados(calculo) * concepto.Importe;
        }

        private decimal ObtenerDiasTrabajados(ICalculoNomina calculo)
        {
            if (diasTrabajados.HasValue)
            {
                return diasTrabajados.Value;
            }

            // Example: 25 Monday-to-Saturday days, 4 of them on leave, give 25 days, or 29 when
            // the guarantee applies. At an Importe of 40 that is 1,000 or 1,160.
            diasTrabajados = calculo.DiasLunesASabado;
            if (HasGarantizarBrutosLiquidosEnITyVacaciones && calculo.AplicaParticularidad(Domain.Calculos.Particularidades.ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones))
            {
                diasTrabajados += calculo.DiasLunesASabadoDeBaja;
            }

            return diasTrabajados.Value;
        }
        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            if (concepto == null)
                throw new ArgumentNullException("concepto");

            var importe = CalcularImporte(calculo);
            var dias = ObtenerDiasTrabajados(calculo);

            return NominasFactory.CrearConceptoSalarialNomina(
                concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                concepto.ConceptoSalarialMaestro.Descripcion,
                dias, concepto.Importe, importe, 0, false, concepto.EsHoraExtra(), claveCalculo: concepto.ClaveCalculo);
        }

        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            if (concepto == null)
                throw new ArgumentNullException("concepto");

            // A settlement is checked before a guarantee. With neither case, the result is Importe
            // for one day.
            if (finiquito)
            {
                var numDias = ObtenerDiasTrabajadosAnuales(calculo);

                return concepto.Importe * numDias;
            }

            if (garantia && diaGarantia != null)
            {
                // Counts only the Monday-to-Saturday days accrued on the guarantee date, from its
                // start of day to its end of day.
                var numDias = (decimal)calculo.ObtenerNumeroDiasDevengadosLunesASabado(diaGarantia.Value.StartOfDay(), diaGarantia.Value.EndOfDay());

                return concepto.Importe * numDias;
            }

            return concepto.Importe;
        }
        /// <summary>
        /// Uses the calendar for FechaInicio's year and throws NoHayCalendarioException when the
        /// centre has none. The range runs from 1 January at start of day to one year later minus
        /// one day, which is 31 December, taken to its end of day.
        /// </summary>
        private decimal ObtenerDiasTrabajadosAnuales(ICalculoNomina calculo)
        {
            var calendario = calculo.Centro.DatosCalendarios.Where(c => c.Ejercicio == calculo.FechaInicio.Year).FirstOrDefault();
            if (calendario == null)
                throw new NoHayCalendarioException(calculo.FechaInicio.Year);

            var fechaInicio = new DateTime(calculo.FechaInicio.Year, 1, 1).StartOfDay();
            var fechaFin = fechaInicio.AddYears(1).AddDays(-1).EndOfDay();

            return (decimal)calculo.Ficha.DatosContrato.ObtenerNumeroDiasLunesASabadoConDistribucionJornada(calendario, fechaInicio, fechaFin);
        }
    }
}
