/*
 * Prices a salary concept by the days accrued under the worker's working-time distribution. The
 * day count is the days accrued between FechaInicio and FechaFin, using the contract data and the
 * centre calendar for FechaInicio's year. From that count the code subtracts the days that each of
 * the calculation's variations takes away, as worked out by ObtenerDiasBajaTrabajados.
 * DoCalcularImporte multiplies the count by concepto.Importe, and DoCrearConcepto works out the
 * same count again to report it with the concept. Settlements and guarantee days use their own
 * date ranges instead of the period.
 */
using System;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    internal class ValorDiarioPorDiasDistribucionJornadaCalculator : ConceptoSalarialTrabajadorCalculator
    {
        internal ValorDiarioPorDiasDistribucionJornadaCalculator(ConceptoSalarialTrabajador concepto)
            : base(concepto) { }
        /// <summary>
        /// Throws ArgumentNullException when calculo or the concepto field is null. Example: 22
        /// accrued days with 3 vacation days in the variations, at an Importe of 50, gives (22 - 3)
        /// × 50 = 950.
        /// </summary>
        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            if (calculo == null)
                throw new ArgumentNullException("calculo");

            if (concepto == null)
                throw new ArgumentNullException("concepto");

            return ObtenerDiasDevengadosConDistribucionJornada(calculo) * concepto.Importe;
        }
        /// <summary>
        /// The day count is evaluated a second time here rather than kept from the amount
        /// calculation. The factory receives that count, concepto.Importe and the amount from
        /// CalcularImporte, together with the master concept's code and description.
        /// </summary>
        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            if (concepto == null)
                throw new ArgumentNullException("concepto");

            var importe = CalcularImporte(calculo);
            var dias = ObtenerDiasDevengadosConDistribucionJornada(calculo);

            return NominasFactory.CrearConceptoSalarialNomina(
                concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                concepto.ConceptoSalarialMaestro.Descripcion,
                dias, concepto.Importe, importe, 0, false, concepto.EsHoraExtra(), claveCalculo: concepto.ClaveCalculo);
        }
        /// <summary>
        /// A settlement (finiquito) is checked first, so it wins over a guarantee. With neither
        /// case, the result is Importe alone, the value of one day.
        /// </summary>
        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            if (concepto == null)
                throw new ArgumentNullException("concepto");

            if (finiquito)
            {
                var numDias = ObtenerDiasTrabajadosAnuales(calculo);

                return concepto.Importe * numDias;
            }

            // Without diaGarantia the code falls through to the one-day Importe. The calendar is
            // chosen by the guarantee date's own year, which can differ from the period's year.
            if (garantia && diaGarantia != null)
            {
                var numDias = (decimal)DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConDistribucionJornadaYHoras(diaGarantia.Value.StartOfDay(),
                                                                                                               diaGarantia.Value.EndOfDay(),
                                                                                                               calculo.Centro.DatosCalendarios.Where(c => c.Ejercicio == diaGarantia.Value.Year).FirstOrDefault(),
                                                                                                               calculo.Ficha.DatosContrato, new System.Collections.Generic.List<DayOfWeek>());

                return concepto.Importe * numDias;
            }

            return concepto.Importe;
        }
        /// <summary>
        /// A null or empty Variaciones list leaves the accrued count untouched. The calendar is the
        /// first one whose Ejercicio equals FechaInicio's year, and it is null when none matches,
        /// because FirstOrDefault returns null in that case.
        /// </summary>
        private decimal ObtenerDiasDevengadosConDistribucionJornada(ICalculoNomina calculo)
        {
            var numDias = (decimal)DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConDistribucionJornadaYHoras(calculo.FechaInicio, calculo.FechaFin,
                                                                                                          calculo.Centro.DatosCalendarios.Where(c => c.Ejercicio == calculo.FechaInicio.Year).FirstOrDefault(),
                                                                                                          calculo.Ficha.DatosContrato, new System.Collections.Generic.List<DayOfWeek>());
            var diasTrabajadosDeBaja = 0.0M;

            if (calculo.Variaciones != null && calculo.Variaciones.Count > 0)
            {
                foreach (var variacion in calculo.Variaciones)
                {
                    diasTrabajadosDeBaja += ObtenerDiasBajaTrabajados(variacion, calculo);
                }

                numDias -= diasTrabajadosDeBaja;
            }

            return numDias;
        }

        /// <summary>
        /// Returns how many period days one variation takes away. A null variation, or one that
        /// matches neither branch, gives 0.
        /// </summary>
        public decimal ObtenerDiasBajaTrabajados(VariacionBase variacion, ICalculoNomina calculo)
        {
            var resultado = 0.0M;

            if (variacion != null)
            {
                if (variacion is VariacionDiaYHora)
                {
                    var variacionDiaYHora = (VariacionDiaYHora) variacion;

                    // For these nine absence types the helper counts the variation's own days. The
                    // method returns at once, so these variations never reach the IT branch.
                    if (variacionDiaYHora.Tipo == TipoDiaYHoraEnum.DiasVacacionesDisfrutadasPeriodo
                        || variacionDiaYHora.Tipo == TipoDiaYHoraEnum.DiasAbstencion
                        || variacionDiaYHora.Tipo == TipoDiaYHoraEnum.DiasAsuntosPropios
                        || variacionDiaYHora.Tipo == TipoDiaYHoraEnum.DiasPermisoNoRetribuido
                        || variacionDiaYHora.Tipo == TipoDiaYHoraEnum.DiasSancion
                        || variacionDiaYHora.Tipo == TipoDiaYHoraEnum.DiasHuelgaTotal
                        || variacionDiaYHora.Tipo == TipoDiaYHoraEnum.DiasHuelgaParcial
                        || variacionDiaYHora.Tipo == TipoDiaYHoraEnum.DiasInactividad
                        || variacionDiaYHora.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo)
                    {
                        resultado = DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConDistribucionJornada(
                            variacionDiaYHora,
                            calculo.Centro.DatosCalendarios.Where(c => c.Ejercicio == calculo.FechaInicio.Year).FirstOrDefault(),
                            calculo.Ficha.DatosContrato, new System.Collections.Generic.List<DateTime>());

                        return resultado;
                    }
                }

                if (variacion is VariacionPeriodoIT)
                {
                    var variacionIT = (VariacionPeriodoIT) variacion;

                    // The leave days are counted only when the gross and net guarantee is not both
                    // enabled on this calculator and applied by the calculation. When it is,
                    // resultado stays 0 and the IT days are not subtracted.
                    if (!(HasGarantizarBrutosLiquidosEnITyVacaciones && calculo.AplicaParticularidad(Domain.Calculos.Particularidades.ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones)))
                    {
                        // When FechaBaja falls in the period, three types start the day after
                        // FechaBaja: work accident, pregnancy interruption and week-39 gestation.
                        // Any other type starts on FechaBaja itself, and a FechaBaja outside the
                        // period gives the period start. Example: for a period of 1–30 June, leave
                        // from 10 June with FechaAlta 14 June counts 11–14 June for a work
                        // accident and 10–14 June for any other type.
                        var fechaInicioDiasITParaDescontar = (variacionIT.FechaBaja.Between(calculo.FechaInicio, calculo.FechaFin) ?
                                                                variacionIT.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral ||
                                                                variacionIT.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo ||
                                                                variacionIT.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39 ?
                                                                variacionIT.FechaBaja.AddDays(1) :
                                                                variacionIT.FechaBaja :
                                                                calculo.FechaInicio);

                        // Open leave with no FechaAlta runs to the period end. A FechaAlta after
                        // the period end is clipped to the period end.
                        var fechaFinDiasITParaDescontar = (variacionIT.FechaAlta != null && variacionIT.FechaAlta.Value < calculo.FechaFin ? variacionIT.FechaAlta.Value.EndOfDay() : calculo.FechaFin);

                        // Both ends are widened to whole days before counting.
                        resultado = (decimal)DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConDistribucionJornadaYHoras(fechaInicioDiasITParaDescontar.StartOfDay(),
                                                                                                                     fechaFinDiasITParaDescontar.EndOfDay(),
                                                                                                                     calculo.Centro.DatosCalendarios.Where(c => c.Ejercicio == calculo.FechaInicio.Year).FirstOrDefault(),
                                                                                                                     calculo.Ficha.DatosContrato,
                                                                                                                     new System.Collections.Generic.List<DayOfWeek>());
                    }
                }

            }

            return resultado;
        }
    }
}
