/*
 * Part of the payroll calculation base class. It spreads overtime and complementary-hour bases,
 * training and tutoring hours and the bonus across the payroll's active segments, in proportion to
 * each segment's contributed days. It attaches a calculation history once the payroll has been
 * generated. It also counts accrued days or hours for date ranges, using the centre's calendar for
 * one year. Every method reads the shared state of the calculation (Nomina, Ficha, Centro,
 * Variaciones, FechaInicio/FechaFin, HorasComplementariasTotal). Leave hours are chosen by
 * variation type, and DiasCalculoNominaHelper does the counting.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ralrolio.Core.Infraestructure.Utils;

using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Domain.Entities;


using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {

        #region GestionTramosAlta


        /// <summary>
        /// 
        /// Hay ocasiones en las que excepcionalmente un trabajador deja de estar activo de alta en un tramo pero no se le da de baja. Concretamente esto 
        /// ocurre cuando el trabajador pasa de una situación LAB a VPA (Vacaciones pendientes de disfrutar) de alta pero no trabajadas, o ST. 
        ///"En estas situaciones específicas el alta del tramo es FALSO
        ///
        ///Las bases del valor de cargo del empleador, 
        ///                              las bases de valor de cargo del trabajador
        ///                              el desglose de ingresos
        /// El cálculo debe hacerse sin contar estos tramos, y por tanto repartiéndose las horas proporcionalmente a través de los días cotizados entre los tramos
        /// en alta restantes.
        /// </summary>
        private void AjustarBasesHorasTramosAlta()
        {            
            // Fallback hour count: a segment with a positive complementary-hours base whose hours
            // end up at zero is given this value (1) further down.
            int dia = 1;

            if (Nomina != null && Nomina.Tramos != null)
            {                
                // Only segments of type Alta or one of the three partial-worked types are kept,
                // and only when at least one listed field is positive. Segments with every one of
                // these fields null or zero are neither changed nor counted in the day total.
                IList<Tramo> tramosEnAlta = Nomina.Tramos.Where(x => (x.TipoTramo == TipoTramoEnum.Alta || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado
                 || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado || x.TipoTramo == TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado)
                                && ((x.BaseHorasExtra.HasValue && x.BaseHorasExtra.Value > decimal.Zero)
                                 || (x.BaseHorasExtraEstructurales.HasValue && x.BaseHorasExtraEstructurales.Value > decimal.Zero)
                                 || (x.BaseHorasComplementarias.HasValue && x.BaseHorasComplementarias.Value > decimal.Zero)
                                 || (x.HorasTutoria.HasValue && x.HorasTutoria.Value > decimal.Zero) || (x.HorasFormacion.HasValue && x.HorasFormacion.Value > decimal.Zero)
                                 || (x.HorasFormacionDistancia.HasValue && x.HorasFormacionDistancia.Value > decimal.Zero) || (x.HorasComplementarias.HasValue && x.HorasComplementarias.Value > decimal.Zero)
                                 || (x.HorasTiempoParcial.HasValue && x.HorasTiempoParcial.Value > decimal.Zero) || (x.Bonificacion.HasValue && x.Bonificacion.Value > decimal.Zero)))
                                    .ToList();
                
                // Denominator of every proportion below, where a null DiasCotizados counts as
                // zero. Example: selected segments with 10 and 20 days give 30.
                decimal diasCotizados = tramosEnAlta.Sum(x => x.DiasCotizados.HasValue ? x.DiasCotizados.Value : decimal.Zero);
                                               
                // Guards the divisions below; with no contributed days, no segment is modified.
                if (diasCotizados > decimal.Zero)
                {                   
                    // Running sum of complementary hours already assigned, used to keep the
                    // segments' total within HorasComplementariasTotal.
                    decimal acumuladoHorasComplementarias = decimal.Zero;

                    foreach (Tramo tramoEnAlta in tramosEnAlta)
                    {
                        if (tramoEnAlta.BaseHorasExtra.HasValue)
                        {
                            // Each field is overwritten in place with value * own days / total
                            // days, for example 300 * 10 / 30 = 100. A non-null field on a segment
                            // whose DiasCotizados is null makes the lifted expression null, so
                            // .Value throws InvalidOperationException.
                            tramoEnAlta.BaseHorasExtra = (tramoEnAlta.BaseHorasExtra *
                                                         (tramoEnAlta.DiasCotizados)/
                                                         (diasCotizados)).Value.Redondear();
                        }

                        // Same proportional share as above, rounded with Redondear like the other
                        // two bases.
                        if (tramoEnAlta.BaseHorasExtraEstructurales.HasValue)
                        {
                            tramoEnAlta.BaseHorasExtraEstructurales = (tramoEnAlta.BaseHorasExtraEstructurales*
                                                                    (tramoEnAlta.DiasCotizados)/
                                                                    (diasCotizados)).Value.Redondear();
                        }

                        if (tramoEnAlta.BaseHorasComplementarias.HasValue)
                        {
                            // Bases are rounded with Redondear, while hour counts and the bonus
                            // below use RedondearCeiling.
                            tramoEnAlta.BaseHorasComplementarias = (tramoEnAlta.BaseHorasComplementarias*
                                                                 (tramoEnAlta.DiasCotizados)/
                                                                 (diasCotizados)).Value.Redondear();
                        }

                        if (tramoEnAlta.HorasComplementarias.HasValue)
                        {
                            // Each segment's own hour value is scaled by its share of days, then
                            // rounded with RedondearCeiling.
                            tramoEnAlta.HorasComplementarias = (tramoEnAlta.HorasComplementarias*
                                                                (tramoEnAlta.DiasCotizados)/
                                                                (diasCotizados)).Value.RedondearCeiling();
                        }

                        // Accumulates after scaling, so the cap below compares rounded per-segment
                        // hours with the rounded total.
                        acumuladoHorasComplementarias += tramoEnAlta.HorasComplementarias.Safe();

                        
                        // Rounding each segment separately can overshoot the total. Example with
                        // total 10 and RedondearCeiling rounding up: 10 hours at 10/30 days gives
                        // 4, then 10 at 20/30 gives 7. The sum 11 exceeds 10, so the second
                        // segment is cut to 6.
                        if (acumuladoHorasComplementarias > HorasComplementariasTotal.RedondearCeiling())
                        {
                            // The excess is taken from the segment that crosses the cap. Any later
                            // segment then adds its full hours above the cap, so it is cut back to
                            // zero.
                            tramoEnAlta.HorasComplementarias -= (acumuladoHorasComplementarias - HorasComplementariasTotal.RedondearCeiling());
                            acumuladoHorasComplementarias = HorasComplementariasTotal.RedondearCeiling();
                        }                      
                            

                        // Runs after the cap, so segments set to 1 here can make the final sum
                        // exceed HorasComplementariasTotal. A null HorasComplementarias does not
                        // compare equal to zero and is left null.
                        if (tramoEnAlta.BaseHorasComplementarias > decimal.Zero && tramoEnAlta.HorasComplementarias == decimal.Zero )
                        {
                            tramoEnAlta.HorasComplementarias = dia;
                        }
                        
                        if (tramoEnAlta.HorasTutoria.HasValue)
                        {
                            tramoEnAlta.HorasTutoria = (tramoEnAlta.HorasTutoria*
                                                                       (tramoEnAlta.DiasCotizados)/
                                                                       (diasCotizados)).Value.RedondearCeiling();
                        }

                        if (tramoEnAlta.HorasFormacion.HasValue)
                        {
                            tramoEnAlta.HorasFormacion = (tramoEnAlta.HorasFormacion *
                                                                (tramoEnAlta.DiasCotizados) /
                                                                (diasCotizados)).Value.RedondearCeiling();
                        }

                        if (tramoEnAlta.HorasFormacionDistancia.HasValue)
                        {
                            tramoEnAlta.HorasFormacionDistancia = (tramoEnAlta.HorasFormacionDistancia *
                                                                (tramoEnAlta.DiasCotizados) /
                                                                (diasCotizados)).Value.RedondearCeiling();
                        }

                        // Ajusta la bonificación del tramo.
                        if (tramoEnAlta.Bonificacion.HasValue)
                        {
                            // The bonus is prorated by the same day share and rounded with
                            // RedondearCeiling like the hour fields.
                            tramoEnAlta.Bonificacion = (tramoEnAlta.Bonificacion *
                                                       (tramoEnAlta.DiasCotizados) /
                                                       (diasCotizados)).Value.RedondearCeiling();
                        }
                    }
                }
            }
        }

        #endregion
        #region Helpers

        /// <summary>
        /// Añade el histórico de cálculo de nómina
        /// </summary>
        private void AnyadirHistorico()
        {
            // Precondition: the history can only be built after the payroll is generated;
            // otherwise a translated InvalidOperationException is thrown.
            if (!NominaGenerada)
            {
                throw new InvalidOperationException(
                Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NoGenerarHistoricoSiNoGeneradoNomina"));
            }

            // The snapshot takes the worker file, salary concepts and variations, is linked back
            // to this calculation, and is then attached to Nomina.
            DatosCalculoNomina historico = NominasFactory.CrearHistoricoCalculoNomina(Ficha, 
                ConceptosSalarialesTrabajador, Variaciones)
                .WithCalculoNomina(this);

            Nomina.WithHistorico(historico);            
        }



        /// <summary>
        /// Obtiene los días devengador entre la fecha inicio y fin
        /// </summary>
        /// <param name="fechaInicio">Fecha de inicio</param>
        /// <param name="fechaFin">Fecha de fin</param>
        public virtual int ObtenerNumeroDiasDevengadosLunesAViernes(DateTime fechaInicio, DateTime fechaFin)
        {
            // The calendar is chosen by the start date's year only, so a range crossing into the
            // next year is still counted with the first year's calendar. The first match wins, and
            // a missing calendar throws NoHayCalendarioException.
            DatosCalendario calendario = Centro.DatosCalendarios.Where(c => c.Ejercicio == fechaInicio.Year).FirstOrDefault();
            if (calendario == null) {
                throw new NoHayCalendarioException(fechaInicio.Year);
            }

            return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosLunesAViernes(Ficha.DatosContrato, calendario, fechaInicio, fechaFin);
        }

        /// <summary>
        /// Obtiene los días devengados entre la fecha de inicio y fin, de lunes a sábado
        /// </summary>
        public virtual int ObtenerNumeroDiasDevengadosLunesASabado(DateTime fechaInicio, DateTime fechaFin)
        {
            // Same calendar lookup and failure as the Monday-to-Friday count; only the helper that
            // counts the days differs.
            DatosCalendario calendario = Centro.DatosCalendarios.Where(c => c.Ejercicio == fechaInicio.Year).FirstOrDefault();
            if (calendario == null)
            {
                throw new NoHayCalendarioException(fechaInicio.Year);
            }

            return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosLunesASabado(Ficha.DatosContrato, calendario, fechaInicio, fechaFin);
        }
        #endregion

        /// <summary>
        /// Aplica la reducción salarial en el campo valor calculado de la línea de nómina
        /// </summary>
        /// <param name="value">valor calculado de la línea de nómina</param>
        public void AplicarReduccionSalarial(ref decimal value)
        {
            // Leaves value unchanged when the worker file, its contract or concept data is null,
            // or when no percentage is set.
            if (Ficha != null && Ficha.DatosContrato != null && Ficha.DatosConceptosSalariales != null)
            {
                if (Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.HasValue)
                {
                    decimal porcentaje = Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios.Value;
                    // The value becomes the given percentage of itself, for example 1000 with 20
                    // gives 200.
                    value = (value * porcentaje) / 100;                    
                }
            }
        }

        /// <summary>
        /// Returns 360 (twelve 30-day months) for monthly calculations or when esEmbargo is set.
        /// Otherwise it returns the TotalDays extension result between the two dates.
        /// </summary>
        public decimal DiasDelPeriodoDeLaPaga(DateTime fechaInicio, DateTime fechaCalculo, bool esEmbargo = false)
        {
            if (TipoCalculoNomina == TipoCalculoNominaEnum.Mensual || esEmbargo == true)
            {
                return 30 * 12;
            }

            return fechaInicio.TotalDays(fechaCalculo);
        }


        #region Private methods

        #region HelpersDivisionLineasNomina

        /// <summary>
        /// Obtiene el número de horas trabajadas en el periodo de devengo de la nómina
        /// </summary>
        protected decimal ObtenerHorasTrabajadas()
        {
            DateTime fechaInicio;

            // The count starts at the later of the hire date and the period start, with the time
            // part dropped. FechaAlta must have a value, or .Value throws.
            if (Ficha.DatosContrato.FechaAlta.Value < FechaInicio)
            {
                fechaInicio = new DateTime(FechaInicio.Year, FechaInicio.Month, FechaInicio.Day);
            }
            else
            {
                fechaInicio = new DateTime(Ficha.DatosContrato.FechaAlta.Value.Year, Ficha.DatosContrato.FechaAlta.Value.Month,
                    Ficha.DatosContrato.FechaAlta.Value.Day);
            }
            // The period end is also cut to midnight, so both bounds are plain dates before the
            // overload is called.
            DateTime fechaFin = new DateTime(FechaFin.Year, FechaFin.Month, FechaFin.Day);

            return ObtenerHorasTrabajadas(fechaInicio, fechaFin, false);
        }

        /// <summary>
        /// Obtiene el número de horas de baja de la variación en el periodo
        /// </summary>
        public decimal ObtenerHorasBajaTrabajadas(VariacionBase variacion)
        {
            // Returns 0 for a null variation or for any type not handled below.
            decimal horasBajaTrabajadas = 0;

            IList<DateTime> dias = new List<DateTime>();

            // The calendar comes from the year of the period start, not of the variation. It is
            // not checked for null here and is passed to the helper as found.
            DatosCalendario calendario = Centro.DatosCalendarios.Where(c => c.Ejercicio == FechaInicio.Year)
                .FirstOrDefault();

            if (variacion != null)
            {

                if (variacion is VariacionDiaYHora)
                {
                    // Nine day-and-hour types count here, more than the four the range overload
                    // accepts. Vacations, strikes, inactivity and ERE days are included only in
                    // this overload.
                    if (((VariacionDiaYHora)variacion).Tipo == TipoDiaYHoraEnum.DiasVacacionesDisfrutadasPeriodo ||
                       ((VariacionDiaYHora)variacion).Tipo == TipoDiaYHoraEnum.DiasAbstencion ||
                       ((VariacionDiaYHora)variacion).Tipo == TipoDiaYHoraEnum.DiasAsuntosPropios ||
                       ((VariacionDiaYHora)variacion).Tipo == TipoDiaYHoraEnum.DiasPermisoNoRetribuido ||
                       ((VariacionDiaYHora)variacion).Tipo == TipoDiaYHoraEnum.DiasSancion ||
                       ((VariacionDiaYHora)variacion).Tipo == TipoDiaYHoraEnum.DiasHuelgaTotal ||
                       ((VariacionDiaYHora)variacion).Tipo == TipoDiaYHoraEnum.DiasHuelgaParcial ||
                       ((VariacionDiaYHora)variacion).Tipo == TipoDiaYHoraEnum.DiasInactividad ||
                       ((VariacionDiaYHora)variacion).Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo)
                    {
                        horasBajaTrabajadas = DiasCalculoNominaHelper.ObtenerNumeroHorasDevengadosConDistribucionJornada((VariacionDiaYHora)variacion, calendario, 
                        Ficha.DatosContrato, dias, this);
                    }
                }
                else if (variacion is VariacionPeriodoIT)
                {
                    // The leave bounds are evaluated against this calculation, then widened to
                    // whole days before the hours are counted.
                    DateTime fechaInicioBaja = ((VariacionPeriodoIT)variacion).EvaluarInicioDeLaBaja(this);
                    DateTime fechaFinBaja = ((VariacionPeriodoIT)variacion).EvaluarFinDeLaBaja(this);
                    
                    horasBajaTrabajadas = DiasCalculoNominaHelper.ObtenerNumeroHorasDevengadosConDistribucionJornada(fechaInicioBaja.StartOfDay(),
                        fechaFinBaja.EndOfDay(), calendario, Ficha.DatosContrato, dias);

                    // Worked factor over the same leave range, with null as the third argument. It
                    // multiplies the hours after the partial-IT percentage is applied.
                    decimal porcentajeTrabajadoBaja = GetPorcentajeEreParcialTrabajado(fechaInicioBaja, fechaFinBaja, null);
                    // A positive partial-IT percentage scales the hours, for example 40 hours at
                    // 50 give 20. Zero or a negative value keeps the full count.
                    horasBajaTrabajadas = ((VariacionPeriodoIT)variacion as VariacionPeriodoIT).PorcentajeITParcial > 0 ? horasBajaTrabajadas *
                        ((VariacionPeriodoIT)variacion as VariacionPeriodoIT).PorcentajeITParcial / 100 :
                        horasBajaTrabajadas;

                    // The factor is applied directly and the result is rounded. Continuing the
                    // example, 20 hours with a factor of 0.5 give 10.
                    horasBajaTrabajadas = (horasBajaTrabajadas * porcentajeTrabajadoBaja).Redondear();
                }
            }
            return horasBajaTrabajadas;
        }

        /// <summary>
        /// Obtiene las horas de bajan en el periodo comprendido entre @fechaInicio y @fechaFin
        /// </summary>
        public decimal ObtenerHorasBajaTrabajadas(DateTime fechaInicio, DateTime fechaFin)
        {
            // Returns 0 when Variaciones is null or when no variation has one of the four accepted
            // types.
            decimal horasBajaTrabajadas = decimal.Zero;

            if (Variaciones != null)
            {
                // One list is created per call and passed to every helper call in the loop, so
                // each call sees what earlier calls put in it.
                IList<DateTime> dias = new List<DateTime>();

                // The calendar year comes from the FechaInicio property, not the fechaInicio
                // parameter, and the calendar is not checked for null.
                DatosCalendario calendario = Centro.DatosCalendarios.Where(c => c.Ejercicio == FechaInicio.Year)
                .FirstOrDefault();

                foreach (VariacionBase variacion in this.Variaciones)
                {
                    if (variacion != null)
                    {

                        if (variacion is VariacionDiaYHora)
                        {
                            // Only absence, personal days, unpaid leave and sanction count here.
                            // The helper receives the range bounds, so hours are counted within
                            // fechaInicio and fechaFin.
                            if (((VariacionDiaYHora)variacion).Tipo == TipoDiaYHoraEnum.DiasAbstencion ||
                                ((VariacionDiaYHora)variacion).Tipo == TipoDiaYHoraEnum.DiasAsuntosPropios ||
                                ((VariacionDiaYHora)variacion).Tipo == TipoDiaYHoraEnum.DiasPermisoNoRetribuido ||
                                ((VariacionDiaYHora)variacion).Tipo == TipoDiaYHoraEnum.DiasSancion)
                            {
                                // Each match adds its hours to the result, so when several
                                // variations match all of them are counted.
                                horasBajaTrabajadas += DiasCalculoNominaHelper.ObtenerNumeroHorasDevengadosConDistribucionJornada((VariacionDiaYHora)variacion,
                                fechaInicio, fechaFin, calendario,
                                Ficha.DatosContrato, dias, this);

                            }
                        }
                    }
                }
            }
            

            return horasBajaTrabajadas;
        }

        #endregion




        #endregion
    }
}
