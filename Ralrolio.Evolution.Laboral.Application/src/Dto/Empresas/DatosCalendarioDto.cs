/*
 * Keeps one calendar setup for a year as a bindable object: the base calendar and its year,
 * working days and daily hours, vacation days and how they are counted, its own holiday
 * collection, winter and summer schedules and notes. Changing the working days, hours, vacation
 * days, holiday collection or calendar recomputes the yearly working days and hours, and those
 * totals are then notified like any other property. Assigning a calendar also copies its year into
 * Ejercicio and moves the own holidays into that year before recomputing. EvaluarSiEsUnDiaFestivo
 * reports whether a given day falls on one of the own holidays or on a flagged holiday of the base
 * calendar.
 */
using System;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    [MapFrom(typeof(DatosCalendario))]
    public class DatosCalendarioDto : BaseDto
    {
        #region Miembros privados

        private CalendarioDto calendario;
        private int ejercicio;
        private decimal horasTrabajo;
        private int diasTrabajo;
        private int diasVacaciones;
        private int diasTrabajoAnyo;
        private decimal horasTrabajoAnyo;
        private TipoDiasVacaciones tipoDiasVacaciones;
        /// <summary>
        /// Divisor that turns vacation days into the figure subtracted in the yearly formula. It is
        /// applied only when TipoDiasVacaciones is DiasNaturales and the divisor is greater than 0.
        /// </summary>
        private decimal coeficiente;
        private DateTime? fechaTopeDisfruteVacaciones;
        private ObservableCollection<FestivoDto> festivos;
        private string duracionHorarioInvierno;
        private string horarioManyanaInvierno;
        private string horarioSabadosInvierno;
        private string horarioTardeInvierno;
        private string horarioDomingosInvierno;
        private string duracionHorarioVerano;
        private string horarioManyanaVerano;
        private string horarioTardeVerano;
        private string horarioSabadosVerano;
        private string horarioDomingosVerano;
        private string observaciones;
        #endregion
        #region Constructores

        public DatosCalendarioDto()
        {
            // Assigning through the property runs its setter, which subscribes OnFestivosChanged
            // and recomputes from the starting zeros.
            Festivos = new ObservableCollection<FestivoDto>();
            // NotifyCollectionChanged is added as a second subscriber, so each structural change
            // to the holidays reaches both handlers.
            Festivos.CollectionChanged += new NotifyCollectionChangedEventHandler(NotifyCollectionChanged);
        }
        #endregion

        #region

        [IsRequired]
        public CalendarioDto Calendario 
        { 
            get
            {
                return calendario;
            }
            set
            {
                if (calendario == value) return;
                calendario = value;
                // Ejercicio follows the calendar's Anyo, or becomes 0 when the calendar is
                // cleared. With a null calendar, OnCalendarioChanged does nothing, so the yearly
                // totals keep the previous calendar's holiday count until another input triggers a
                // recompute.
                Ejercicio = value == null? 0 : calendario.Anyo;
                OnCalendarioChanged();
                NotifyOfPropertyChange(() => Calendario);
            }
        }

        
        public int Ejercicio 
        { 
            get
            {
                return ejercicio;
            }
            set
            {
                if (value == ejercicio) return;
                ejercicio = value;
                NotifyOfPropertyChange(() => Ejercicio);
            }
        }
        /// <summary>
        /// HorasTrabajo, DiasTrabajo and DiasVacaciones all recompute the yearly totals before
        /// their own notification, so DiasTrabajoAnyo and HorasTrabajoAnyo are notified first.
        /// </summary>
        public decimal HorasTrabajo 
        { 
            get
            {
                return horasTrabajo;
            }
            set
            {
                if (value == horasTrabajo) return;
                horasTrabajo = value;
                ActualizarDiasHorasAnyo();
                NotifyOfPropertyChange(() => HorasTrabajo);
            }
        }
        public int DiasTrabajo 
        { 
            get
            {
                return diasTrabajo;
            }
            set
            {
                if (value == diasTrabajo) return;
                diasTrabajo = value;
                ActualizarDiasHorasAnyo();
                NotifyOfPropertyChange(() => DiasTrabajo);
            }
        }

        /// <summary>
        /// Normally written by ActualizarDiasHorasAnyo, so a value set from outside is replaced at
        /// the next recompute.
        /// </summary>
        public int DiasTrabajoAnyo 
        { 
            get
            {
                return diasTrabajoAnyo;
            }
            set
            {
                if (value == diasTrabajoAnyo) return;
                diasTrabajoAnyo = value;
                NotifyOfPropertyChange(() => DiasTrabajoAnyo);
            }
        }
        public decimal HorasTrabajoAnyo 
        { 
            get
            {
                return horasTrabajoAnyo;
            }
            set
            {
                if (horasTrabajoAnyo == value) return;
                horasTrabajoAnyo = value;
                NotifyOfPropertyChange(() => HorasTrabajoAnyo);
            }
        }
        public int DiasVacaciones 
        { 
            get
            {
                return diasVacaciones;
            }
            set
            {
                if (value == diasVacaciones) return;
                diasVacaciones = value;
                ActualizarDiasHorasAnyo();
                NotifyOfPropertyChange(() => DiasVacaciones);
            }
        }
        /// <summary>
        /// Notifies the dependent CoeficienteHabilitaro. Neither this setter nor Coeficiente's
        /// recomputes the yearly totals, so their new values take effect at the next recompute.
        /// </summary>
        public TipoDiasVacaciones TipoDiasVacaciones 
        { 
            get
            {
                return tipoDiasVacaciones;
            }
            set
            {
                if (value == tipoDiasVacaciones) return;
                tipoDiasVacaciones = value;
                NotifyOfPropertyChange(() => TipoDiasVacaciones);
                NotifyOfPropertyChange(() => CoeficienteHabilitaro);
            }
        }
        public decimal Coeficiente 
        { 
            get
            {
                return coeficiente;
            }
            set
            {
                if (value == coeficiente) return;
                coeficiente = value;
                NotifyOfPropertyChange(() => Coeficiente);
            }
        }
        /// <summary>
        /// True only when vacations are counted as DiasLaborables.
        /// </summary>
        public bool CoeficienteHabilitaro 
        { 
            get
            {
                return tipoDiasVacaciones == TipoDiasVacaciones.DiasLaborables;
            }
        }
        public DateTime? FechaTopeDisfruteVacaciones 
        { 
            get
            {
                return fechaTopeDisfruteVacaciones;
            }
            set
            {
                if (fechaTopeDisfruteVacaciones == value) return;
                fechaTopeDisfruteVacaciones = value;
                NotifyOfPropertyChange(() => FechaTopeDisfruteVacaciones);
            }
        }

        /// <summary>
        /// A new collection gets OnFestivosChanged subscribed and triggers a recompute. Assigning
        /// the same instance returns early without subscribing again.
        /// </summary>
        public ObservableCollection<FestivoDto> Festivos 
        { 
            get
            {
                return festivos;
            }
            set
            {
                if (festivos == value) return;
                festivos = value;
                festivos.CollectionChanged += OnFestivosChanged;
                ActualizarDiasHorasAnyo();
                NotifyOfPropertyChange(() => Festivos);
            }
        }


        public string DuracionHorarioInvierno
        {
            get
            {
                return duracionHorarioInvierno;
            }
            set
            {
                if (value == duracionHorarioInvierno) return;
                duracionHorarioInvierno = value;
                NotifyOfPropertyChange(() => DuracionHorarioInvierno);
            }
        }
        public string HorarioManyanaInvierno 
        { 
            get
            {
                return horarioManyanaInvierno;
            }
            set
            {
                if (value == horarioManyanaInvierno) return;
                horarioManyanaInvierno = value;
                NotifyOfPropertyChange(() => HorarioManyanaInvierno);
            }
        }
        public string HorarioTardeInvierno 
        { 
            get
            {
                return horarioTardeInvierno;
            }
            set
            {
                if (value == horarioTardeInvierno) return;
                horarioTardeInvierno = value;
                NotifyOfPropertyChange(() => HorarioTardeInvierno);
            }
        }
        public string HorarioSabadosInvierno 
        { 
            get
            {
                return horarioSabadosInvierno;
            }
            set
            {
                if (value == horarioSabadosInvierno) return;
                horarioSabadosInvierno = value;
                NotifyOfPropertyChange(() => HorarioSabadosInvierno);
            }
        }
        public string HorarioDomingosInvierno 
        { 
            get
            {
                return horarioDomingosInvierno;
            }
            set
            {
                if (value == horarioDomingosInvierno) return;
                horarioDomingosInvierno = value;
                NotifyOfPropertyChange(() => HorarioDomingosInvierno);
            }
        }
        
        public string DuracionHorarioVerano
        {
            get
            {
                return duracionHorarioVerano;
            }
            set
            {
                if (value == duracionHorarioVerano) return;
                duracionHorarioVerano = value;
                NotifyOfPropertyChange(() => DuracionHorarioVerano);
            }
        }
        public string HorarioManyanaVerano 
        { 
            get
            {
                return horarioManyanaVerano;
            }
            set
            {
                if (value == horarioManyanaVerano) return;
                horarioManyanaVerano = value;
                NotifyOfPropertyChange(() => HorarioManyanaVerano);
            }
        }
        public string HorarioTardeVerano 
        { 
            get
            {
                return horarioTardeVerano;
            }
            set
            {
                if (value == horarioTardeVerano) return;
                horarioTardeVerano = value;
                NotifyOfPropertyChange(() => HorarioTardeVerano);
            }
        }
        public string HorarioSabadosVerano 
        { 
            get
            {
                return horarioSabadosVerano;
            }
            set
            {
                if (value == horarioSabadosVerano) return;
                horarioSabadosVerano = value;
                NotifyOfPropertyChange(() => HorarioSabadosVerano);
            }
        }
        public string HorarioDomingosVerano 
        { 
            get
            {
                return horarioDomingosVerano;
            }
            set
            {
                if (value == horarioDomingosVerano) return;
                horarioDomingosVerano = value;
                NotifyOfPropertyChange(() => HorarioDomingosVerano);
            }
        }
        
        public string Observaciones 
        { 
            get
            {
                return observaciones;
            }
            set
            {
                if (value == observaciones) return;
                observaciones = value;
                NotifyOfPropertyChange(() => Observaciones);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Shows the calendar's text, a dash and the year number.
        /// </summary>
        public override string ToString()
        {
            return StringExtensions.Format("{0} - {1}", Calendario, Ejercicio);
        }
        public override bool AggregatesHasChanges
        {
            // True when any own holiday reports changes, and false for an empty collection.
            // Holidays of the base calendar aren't checked.
            get { return Festivos.Any(x => x.HasChanges); }
        }
        /// <summary>
        /// Runs on add, remove, replace, move or reset. Editing a holiday's properties doesn't
        /// raise CollectionChanged, so it doesn't recompute.
        /// </summary>
        public void OnFestivosChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ActualizarDiasHorasAnyo();
        }

        /// <summary>
        /// Yearly days are 52 × DiasTrabajo minus vacation days, calendar holidays and own
        /// holidays, and yearly hours are yearly days × HorasTrabajo. Holidays are counted rather
        /// than matched, so a date present in both lists is subtracted twice, and calendar holidays
        /// count whether or not they are flagged EsMaestro. No lower bound is applied, so the
        /// result can be negative.
        /// </summary>
        private void ActualizarDiasHorasAnyo()
        {
            int diasFestivosCalendario = Calendario != null && Calendario.Festivos != null ? Calendario.Festivos.Count : 0;
            int diasFestivos = Festivos != null ? Festivos.Count : 0;

            int diasVacacions = DiasVacaciones;
            // Natural vacation days are divided by the coefficient and rounded with Math.Round's
            // default banker's rounding. Example: 30 days with coefficient 1.4 gives 21.43, which
            // rounds to 21, and 45 with 2 gives 22.5, which rounds to 22. With a coefficient of 0
            // or less the days are used as they are.
            if (tipoDiasVacaciones == TipoDiasVacaciones.DiasNaturales && coeficiente > 0)
                diasVacacions = Convert.ToInt32(Math.Round(((decimal)DiasVacaciones / coeficiente), 0));
            

            // Example: 5 working days, 21 vacation days, 10 calendar holidays and 4 own holidays
            // give 260 − 21 − 10 − 4 = 225 days, which at 8 hours make 1800 hours. The hours read
            // DiasTrabajoAnyo after it is set, so this order matters.
            DiasTrabajoAnyo = (52*DiasTrabajo) - diasVacacions - diasFestivosCalendario - diasFestivos;
            HorasTrabajoAnyo = DiasTrabajoAnyo * HorasTrabajo;
        }
        private void OnCalendarioChanged()
        {
            // Runs only when both the holiday collection and a calendar exist.
            if ( Festivos != null && Calendario != null)
            {
                foreach (var festivoDto in Festivos)
                {
                    // Holidays already in the calendar's year keep their full date and time.
                    if (festivoDto.Fecha.Year == Calendario.Anyo) continue;
                    
                    // Holidays from another year move to the same month and day of the calendar's
                    // year, and the time of day is dropped. A 29 February moved to a non-leap year
                    // becomes 28 February.
                    festivoDto.Fecha = new DateTime(Calendario.Anyo, festivoDto.Fecha.Month,
                        Math.Min(festivoDto.Fecha.Day, DateTime.DaysInMonth(Calendario.Anyo, festivoDto.Fecha.Month)));
                }
                // Recomputes even when no date moved, because the new calendar may bring a
                // different number of holidays.
                ActualizarDiasHorasAnyo();
            }
        }

        /// <summary>
        /// Te indica si el dia es un festivo de calendario o no
        /// </summary>
        public bool EvaluarSiEsUnDiaFestivo(DateTime dia)
        {
            // The window covers the given day from 00:00:00 to 23:59:59 whatever the time passed
            // in, and both ends are inclusive.
            var inicioDia = new DateTime(dia.Year, dia.Month, dia.Day, 0, 0, 0);
            var finDia = inicioDia.AddDays(1).AddSeconds(-1);
            // Any own holiday on that day counts, with no flag required.
            if (Festivos != null && Festivos.Any(x => x.Fecha >= inicioDia && x.Fecha <= finDia))
            {
                return true;
            }

            if (Calendario == null) return false;
            if (Calendario.Festivos == null) return false;

            // Calendar holidays count only when flagged EsMaestro. A missing calendar or holiday
            // list gives false.
            return Calendario.Festivos.Any(x => x.Fecha >= inicioDia && x.Fecha <= finDia && x.EsMaestro);
        }
        #endregion
    }
}
