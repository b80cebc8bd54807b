/*
 * Holds one year's working calendar data for a company calendar: working hours and days, holiday
 * allowance, seasonal timetables, and a list of its own holidays, linked to a parent Calendario.
 * Every holiday count adds two sources. The first is the holidays in Festivos, whatever their
 * EsMaestro flag. The second is the linked Calendario, which this code either filters to EsMaestro
 * holidays itself or hands to DiasCalculoNominaHelper or Calendario.NumDiasFestivos. The
 * ConJornadaReal variants count a holiday only when a DiaVariacion has exactly the same Fecha. The
 * ficha-based overloads choose a weekly day count before delegating to the weekday-flag overloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
	public class DatosCalendario : Entity
	{
		#region Construcción
		protected internal DatosCalendario()
		{
			// Starts with an empty list so that AddFestivo and the counting methods can use
			// Festivos before any holiday is loaded.
			Festivos = new List<Festivo>();
		}

		#endregion Construcción

		#region Referencias		
		public virtual Calendario Calendario { get; protected set; }
		#endregion Referencias

		#region Propiedades
		public int Ejercicio { get; set; }
		public decimal HorasTrabajo { get; set; }
		public int DiasTrabajo { get; set; }
		public int DiasTrabajoAnyo { get; set; }
		public decimal HorasTrabajoAnyo { get; set; }
		public int DiasVacaciones { get; set; }
		public TipoDiasVacaciones TipoDiasVacaciones { get; set; }
		public decimal Coeficiente { get; set; }
		public DateTime? FechaTopeDisfruteVacaciones { get; set; }
		public virtual IList<Festivo> Festivos { get; protected set; }
		public string DuracionHorarioInvierno { get; set; }
		public string HorarioManyanaInvierno { get; set; }
		public string HorarioTardeInvierno { get; set; }
		public string HorarioSabadosInvierno { get; set; }
		public string HorarioDomingosInvierno { get; set; }
		public string DuracionHorarioVerano { get; set; }
		public string HorarioManyanaVerano { get; set; }
		public string HorarioTardeVerano { get; set; }
		public string HorarioSabadosVerano { get; set; }
		public string HorarioDomingosVerano { get; set; }
		public string Observaciones { get; set; }
		#endregion Propiedades

		#region Operaciones

		/// <summary>
		/// A null calendario leaves the current one in place rather than clearing it. The method
		/// returns this so calls can be chained.
		/// </summary>
		public DatosCalendario WithCalendario(Calendario calendario)
		{
			if (calendario == null)
			{
				return this;
			}

			this.CheckNotNewAggregateAssignation(calendario);
			Calendario = calendario;
			return this;
		}

		/// <summary>
		/// There is no duplicate check, so adding the same holiday twice makes the counting methods
		/// count it twice.
		/// </summary>
		public DatosCalendario AddFestivo(Festivo festivo)
		{
			if (festivo == null)
			{
				throw new ArgumentNullException("festivo");
			}

			Festivos.Add(festivo);
			return this;
		}

		/// <summary>
		/// Removes the first entry the list judges equal. A holiday that is not in the list is
		/// ignored without error.
		/// </summary>
		public DatosCalendario RemoveFestivo(Festivo festivo)
		{
			if (festivo == null)
			{
				throw new ArgumentNullException("festivo");
			}

			Festivos.Remove(festivo);
			return this;
		}
		
		/// <summary>
		/// Evalua si la fecha suministrada es festiva entre los festivos del datos calendario y del Calendario asociado
		/// </summary>
		/// <param name="dia">Fecha</param>
		/// <returns>True si es festivo</returns>
		public bool EvaluarSiEsUnDiaFestivo(DateTime dia)
		{
			// Truncates to midnight and builds an inclusive window ending at 23:59:59, so holidays
			// stored with a time of day on that date still match.
			DateTime inicioDia = new DateTime(dia.Year, dia.Month, dia.Day, 0, 0, 0);
			DateTime finDia = inicioDia.AddDays(1).AddSeconds(-1);

			//primero comprobaremos los festivos de los datos calendario
			if (this.Festivos != null && this.Festivos.Any(x => x.Fecha >= inicioDia && x.Fecha <= finDia))
			{
				// A holiday in this record's own list counts whatever its EsMaestro flag, and is
				// found before the calendar is consulted.
				return true;
			}

			//ahora buscamos en el calendario
			if (this.Calendario == null)
			{
				return false;
			}

			if (this.Calendario.Festivos == null)
			{
				return false;
			}

			// Holidays of the linked calendar count only when flagged EsMaestro.
			return this.Calendario.Festivos.Any(x => x.Fecha >= inicioDia && x.Fecha <= finDia && x.EsMaestro);
		}

		/// <summary>
		/// Multiplies the working days counted by DiasCalculoNominaHelper between the two dates by
		/// HorasTrabajo, so 20 counted days at 8 hours give 160. A weekly day count of zero or less
		/// returns 0 without calling the helper.
		/// </summary>
		public decimal CalcularNumHorasEntreFechas(DateTime fechaInicio, DateTime fechaFin, Ficha ficha = null)
		{
			int numDiasLaborales = 0;
			// Weekly working days come from the contract when set, otherwise from the agreement
			// category's DiasTrabajo, otherwise from this record's DiasTrabajo.
			int diasTrabajoSemana = ficha != null && ficha.DatosContrato.DiasTrabajoSemana.HasValue
				? ficha.DatosContrato.DiasTrabajoSemana.Value
				: ficha.DatosIdentificacion.CategoriaConvenio != null &&
				  ficha.DatosIdentificacion.CategoriaConvenio.DiasTrabajo.HasValue
					? ficha.DatosIdentificacion.CategoriaConvenio.DiasTrabajo.Value
					: DiasTrabajo;

			if (diasTrabajoSemana > 0)
			{
				if (diasTrabajoSemana > 0)
				{
					// Passes this record and one flag per weekday; a flag is true when the
					// contract gives that weekday more than zero presence hours.
					numDiasLaborales = DiasCalculoNominaHelper.ObtenerNumeroDiasDeLaJornadaMenosFestivos(this, fechaInicio,
						fechaFin,
						ficha.DatosContrato.HorasDePresenciaLunes > 0, ficha.DatosContrato.HorasDePresenciaMartes > 0,
						ficha.DatosContrato.HorasDePresenciaMiercoles > 0, ficha.DatosContrato.HorasDePresenciaJueves > 0,
						ficha.DatosContrato.HorasDePresenciaViernes > 0, ficha.DatosContrato.HorasDePresenciaSabado > 0,
						ficha.DatosContrato.HorasDePresenciaDomingo > 0);
				}
			}

			return numDiasLaborales * this.HorasTrabajo;
		}

		/// <summary>
		/// Uses the same contract, then category, then DiasTrabajo choice, and a null ficha falls
		/// back directly to DiasTrabajo.
		/// </summary>
		public int ObtenerNumDiasFestivosEntreFechas(DateTime fechaInicio, DateTime fechaFin, Ficha ficha)
		{
			int diasTrabajoSemana = ficha != null && ficha.DatosContrato.DiasTrabajoSemana.HasValue
				? ficha.DatosContrato.DiasTrabajoSemana.Value
				: ficha != null && ficha.DatosIdentificacion.CategoriaConvenio != null &&
				  ficha.DatosIdentificacion.CategoriaConvenio.DiasTrabajo.HasValue
					? ficha.DatosIdentificacion.CategoriaConvenio.DiasTrabajo.Value
					: DiasTrabajo;

			// A count of zero or less throws with a translated message instead of returning zero
			// holidays.
			if (diasTrabajoSemana <= 0)
			{
				throw new InvalidOperationException(Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NumDiasTrabajoSemanaMayorCero"));
			}

			// Past the guard every flag is true, so holidays on any weekday within the range are
			// counted.
			return ObtenerNumDiasFestivosEntreFechas
				(fechaInicio, fechaFin, diasTrabajoSemana > 0, diasTrabajoSemana > 0, diasTrabajoSemana > 0, diasTrabajoSemana > 0,
					diasTrabajoSemana > 0, diasTrabajoSemana > 0, diasTrabajoSemana > 0);
		}

        /// <summary>
        /// Same day-count choice and guard as above, but only holidays that also appear in
        /// diasJornadaReal are counted.
        /// </summary>
        public int ObtenerNumDiasFestivosEntreFechasConJornadaReal(DateTime fechaInicio, DateTime fechaFin, IList<DiaVariacion> diasJornadaReal, Ficha ficha)
        {
            int diasTrabajoSemana = ficha != null && ficha.DatosContrato.DiasTrabajoSemana.HasValue
                ? ficha.DatosContrato.DiasTrabajoSemana.Value
                : ficha != null && ficha.DatosIdentificacion.CategoriaConvenio != null &&
                  ficha.DatosIdentificacion.CategoriaConvenio.DiasTrabajo.HasValue
                    ? ficha.DatosIdentificacion.CategoriaConvenio.DiasTrabajo.Value
                    : DiasTrabajo;

            if (diasTrabajoSemana <= 0)
            {
                throw new InvalidOperationException(Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("PendienteDefinirCalculoNumDiasDiferente56"));
            }

            return ObtenerNumDiasFestivosEntreFechasConJornadaReal
                (fechaInicio, fechaFin, diasTrabajoSemana > 0, diasTrabajoSemana > 0, diasTrabajoSemana > 0, diasTrabajoSemana > 0,
                    diasTrabajoSemana > 0, diasTrabajoSemana > 0, diasTrabajoSemana > 0, diasJornadaReal);
        }

        /// <summary>
        /// Counts holidays in the inclusive range that fall on one weekday. It adds this record's
        /// own holidays, whatever their EsMaestro value, to what Calendario.NumDiasFestivos returns
        /// for the linked calendar.
        /// </summary>
        public int ObtenerNumDiasFestivosEntreFechas(DateTime fechaInicio, DateTime fechaFin, DayOfWeek dia)
		{
			int diasFestivosDatosCalendario = 0;
			if (Festivos != null)
			{
				diasFestivosDatosCalendario = Festivos.Where(x => x.Fecha >= fechaInicio && x.Fecha <= fechaFin).ToList().AsQueryable().Count(x => x.Fecha.DayOfWeek == dia);
			}

			int diasFestivosCalendario = 0;
			Calendario calendario = this.Calendario;
			if (this.Calendario != null)
			{
				diasFestivosCalendario = calendario.NumDiasFestivos(fechaInicio, fechaFin, dia);
			}

			return diasFestivosDatosCalendario + diasFestivosCalendario;
		}

        /// <summary>
        /// Like the single-weekday overload, but a holiday counts only if diasJornadaReal holds an
        /// entry with an identical Fecha, time of day included.
        /// </summary>
        public int ObtenerNumDiasFestivosEntreFechasConJornadaReal(DateTime fechaInicio, DateTime fechaFin, DayOfWeek dia, IList<DiaVariacion> diasJornadaReal)
        {
            int diasFestivosDatosCalendario = 0;
            if (Festivos != null)
            {
                IList<Festivo> festivosDia = Festivos.Where(x => x.Fecha >= fechaInicio && x.Fecha <= fechaFin).ToList().AsQueryable().Where(x => x.Fecha.DayOfWeek == dia).ToList();
                foreach (Festivo festivo in festivosDia)
                {
                    // Several matching entries still add only one, since only the first is taken;
                    // two holidays on the same date each add one.
                    DiaVariacion diaEncontradoConJornada = diasJornadaReal.Where(x => x.Fecha == festivo.Fecha).FirstOrDefault();
                    if (diaEncontradoConJornada != null)
                    {
                        diasFestivosDatosCalendario++;
                    }
                }
            }

            int diasFestivosCalendario = 0;
            Calendario calendario = this.Calendario;
            if (this.Calendario != null)
            {
                // The calendar side goes through NumDiasFestivosConJornadaReal below rather than
                // Calendario.NumDiasFestivos.
                diasFestivosCalendario = NumDiasFestivosConJornadaReal(calendario, fechaInicio, fechaFin, dia, diasJornadaReal);
            }

            return diasFestivosDatosCalendario + diasFestivosCalendario;
        }

        /// <summary>
        /// Counts the given calendar's EsMaestro holidays that lie within the inclusive range, fall
        /// on dia, and have a DiaVariacion with the same Fecha.
        /// </summary>
        public int NumDiasFestivosConJornadaReal(Calendario calendario , DateTime desde, DateTime hasta, DayOfWeek dia, IList<DiaVariacion> diasJornadaReal)
        {
            // A calendar of a year the range does not reach counts nothing; a range from the
            // previous year counts this year's holidays up to its end.
            if (calendario.Anyo < desde.Year || calendario.Anyo > hasta.Year)
            {
                return 0;
            }

            // A calendar with no holiday list counts zero rather than failing.
            if (calendario.Festivos == null)
            {
                return 0;
            }

            int numDias = 0;
            foreach (Festivo festivo in calendario.Festivos)
            {
                if (festivo.EsMaestro)
                {
                    if ((festivo.Fecha >= desde) && (festivo.Fecha <= hasta))
                    {
                        if (festivo.Fecha.DayOfWeek == dia)
                        {
                            DiaVariacion diaEncontradoConJornada = diasJornadaReal.Where(x => x.Fecha == festivo.Fecha).FirstOrDefault();
                            if (diaEncontradoConJornada != null)
                            {
                                numDias++;
                            }
                        }
                    }
                }
            }

            return numDias;
        }
        
        /// <summary>
        /// Counts holidays in the inclusive range from this record's list plus the linked calendar
        /// through DiasCalculoNominaHelper, dropping those on weekdays whose flag is false. With
        /// Monday to Friday true and both weekend flags false, a holiday on a Saturday in range is
        /// not counted.
        /// </summary>
        public int ObtenerNumDiasFestivosEntreFechas(DateTime fechaInicio, DateTime fechaFin, bool lunes, bool martes, bool miercoles, bool jueves, bool viernes, bool sabados, bool domingos)
		{
			int diasFestivosDatosCalendario = 0;
			if (Festivos != null)
			{
				var festivosFiltrados = Festivos.Where(x => x.Fecha >= fechaInicio && x.Fecha <= fechaFin).ToList().AsQueryable();

				// Each false flag adds a filter that excludes that weekday. The filters stack, so
				// with every flag false nothing from this list is counted.
				if (!lunes)
				{
					festivosFiltrados = festivosFiltrados.Where(x => x.Fecha.DayOfWeek != DayOfWeek.Monday);
				}
				if (!martes)
				{
					festivosFiltrados = festivosFiltrados.Where(x => x.Fecha.DayOfWeek != DayOfWeek.Tuesday);
				}
				if (!miercoles)
				{
					festivosFiltrados = festivosFiltrados.Where(x => x.Fecha.DayOfWeek != DayOfWeek.Wednesday);
				}
				if (!jueves)
				{
					festivosFiltrados = festivosFiltrados.Where(x => x.Fecha.DayOfWeek != DayOfWeek.Thursday);
				}
				if (!viernes)
				{
					festivosFiltrados = festivosFiltrados.Where(x => x.Fecha.DayOfWeek != DayOfWeek.Friday);
				}
				if (!sabados)
				{
					festivosFiltrados = festivosFiltrados.Where(x => x.Fecha.DayOfWeek != DayOfWeek.Saturday);
				}
				if (!domingos)
				{
					festivosFiltrados = festivosFiltrados.Where(x => x.Fecha.DayOfWeek != DayOfWeek.Sunday);
				}

				diasFestivosDatosCalendario = festivosFiltrados.Count();
			}

			int diasFestivosCalendario = 0;
			Calendario calendario = this.Calendario;
			if (calendario != null)
			{
				// The linked calendar is filtered by the helper with the same flags, and which of
				// its holidays qualify is decided there.
				diasFestivosCalendario =
					DiasCalculoNominaHelper.ObtenerNumDiasFestivoCalendario(calendario, fechaInicio, fechaFin, lunes, martes, miercoles,
						jueves, viernes, sabados, domingos);
			}

			return diasFestivosDatosCalendario + diasFestivosCalendario;
		}

        /// <summary>
        /// Applies the same weekday filters as the overload above, then counts a remaining holiday
        /// only when diasJornadaReal has an entry with the same Fecha.
        /// </summary>
        public int ObtenerNumDiasFestivosEntreFechasConJornadaReal(DateTime fechaInicio, DateTime fechaFin, bool lunes, bool martes, 
            bool miercoles, bool jueves, bool viernes, bool sabados, bool domingos, IList<DiaVariacion> diasJornadaReal )
        {
            int diasFestivosDatosCalendario = 0;
            if (Festivos != null)
            {
                var festivosFiltrados = Festivos.Where(x => x.Fecha >= fechaInicio && x.Fecha <= fechaFin).ToList().AsQueryable();

                if (!lunes)
                {
                    festivosFiltrados = festivosFiltrados.Where(x => x.Fecha.DayOfWeek != DayOfWeek.Monday);
                }
                if (!martes)
                {
                    festivosFiltrados = festivosFiltrados.Where(x => x.Fecha.DayOfWeek != DayOfWeek.Tuesday);
                }
                if (!miercoles)
                {
                    festivosFiltrados = festivosFiltrados.Where(x => x.Fecha.DayOfWeek != DayOfWeek.Wednesday);
                }
                if (!jueves)
                {
                    festivosFiltrados = festivosFiltrados.Where(x => x.Fecha.DayOfWeek != DayOfWeek.Thursday);
                }
                if (!viernes)
                {
                    festivosFiltrados = festivosFiltrados.Where(x => x.Fecha.DayOfWeek != DayOfWeek.Friday);
                }
                if (!sabados)
                {
                    festivosFiltrados = festivosFiltrados.Where(x => x.Fecha.DayOfWeek != DayOfWeek.Saturday);
                }
                if (!domingos)
                {
                    festivosFiltrados = festivosFiltrados.Where(x => x.Fecha.DayOfWeek != DayOfWeek.Sunday);
                }

                foreach (var festivo in festivosFiltrados)
                {
                    DiaVariacion diaEncontradoConJornada = diasJornadaReal.Where(x => x.Fecha == festivo.Fecha).FirstOrDefault();
                    if (diaEncontradoConJornada != null)
                    {
                        diasFestivosDatosCalendario++;
                    }
                }
             }

            int diasFestivosCalendario = 0;
            Calendario calendario = this.Calendario;
            if (calendario != null)
            {
                // The calendar side uses the helper's ConJornadaReal variant with the same list.
                diasFestivosCalendario =
                    DiasCalculoNominaHelper.ObtenerNumDiasFestivoCalendarioConJornadaReal(calendario, fechaInicio, fechaFin, lunes, martes, miercoles,
                        jueves, viernes, sabados, domingos, diasJornadaReal);
            }

            return diasFestivosDatosCalendario + diasFestivosCalendario;
        }

        #endregion Operaciones
    }
}
