/*
 * Drives a month-calendar popup where the user picks the days that belong to one worker variation
 * of type Tipo for the period Anyo/Mes. The constructor stores the worker's contract, file and
 * identification data and calls Inicializar, which finds the variation for that type and period
 * among Variaciones and then runs the subclass hook OnInicializar. BuilCalendar fills Days with a
 * six-week grid of DiaPopup cells, and for each cell it works out whether the cell is enabled,
 * selected, a holiday or covered by a temporary-disability period. The IT and contract-date rules
 * decide which cells can be selected. Subclasses react to selection changes through the virtual
 * On* hooks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DiaYHora;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Caliburn.Micro;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Variaciones
{
    public abstract class GrupoDiaYHoraBaseModel : DXDockingScreen
    {
        /// <summary>
        /// Backing field for Variacion; the setter keeps VariacionExiste in step with it.
        /// </summary>
        private VariacionDiaYHoraDto variacion;
        private bool variacionExiste;

        protected TipoDiaYHoraEnum Tipo { get; set; }
        protected MesesDelAnyo Mes { get; set; }
        protected int Anyo { get; set; }
        protected bool Inicializado { get; set; }
        private bool isEnableCalendario = true;
        /// <summary>
        /// Raises a change notification only when the value actually changes.
        /// </summary>
        public bool IsEnableCalendario { 
            get { return isEnableCalendario; }
            set
            {
                if (isEnableCalendario != value)
                {
                    isEnableCalendario = value;
                    NotifyOfPropertyChange("IsEnableCalendario");
                }
            }
        }

        /// <summary>
        /// Every set, even to the same value, first recomputes VariacionExiste through
        /// Variacion_PropertyChanged and then notifies, so bindings on both properties refresh
        /// together.
        /// </summary>
        public virtual VariacionDiaYHoraDto Variacion
        {
            get { return variacion; }
            set 
            { 
                variacion = value;
                Variacion_PropertyChanged();
                NotifyOfPropertyChange(() => Variacion); 
            }
        }

        /// <summary>
        /// Returns the current variation typed as the base DTO.
        /// </summary>
        public VariacionBaseDto GetVariacion()
        {
            return Variacion;
        }
       
        /// <summary>
        /// Kept equal to Variacion != null by Variacion_PropertyChanged. The setter notifies on
        /// every assignment.
        /// </summary>
        public bool VariacionExiste
        {
            get { return variacionExiste; }
            set { variacionExiste = value;
            NotifyOfPropertyChange(() => VariacionExiste);
            }
        }

        /// <summary>
        /// Holds variations of mixed concrete types. The day-and-hour list and the IT-period list
        /// are both filtered from it by type, and when it is null those lookups throw.
        /// </summary>
        public ObservableCollection<VariacionBaseDto> Variaciones { get; set; }
        /// <summary>
        /// Taken from DatosIdentificacion.CentroTrabajo in the constructor, so it stays null when
        /// no identification data is passed.
        /// </summary>
        protected TrabajadorCentroDto Centro { get; set; }
        public DatosContratoDto DatosContrato { get; private set; }
        public FichaDto Ficha { get; private set; }
        public DatosIdentificacionDto DatosIdentificacion { get; private set; }

        public ITrabajadorService TrabajadorService { get; protected set; }
        public IEmpresaLaboralService EmpresaLaboralService { get; protected set; }
        public ICategoriaService CategoriaService { get; protected set; }
        

        abstract protected void OnInicializar();

        /// <summary>
        /// Null-safe chain: false as soon as any step from DatosContrato to
        /// TipoDeCotizacionTrabajador is missing, and true only when that value is
        /// CotizacionPorJornadasReales.
        /// </summary>
        public bool EsCotizacionPorJornadasReales
        {
            get 
            {
                return DatosContrato != null &&
                    DatosContrato.DatosContratoAfiliacion != null &&
                    DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador != null &&
                    DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador.Value == TipoCotizacionTrabajadorEnum.CotizacionPorJornadasReales;
            }
        }

        /// <summary>
        /// Sets Variacion, which updates VariacionExiste and raises notifications, and then runs
        /// the OnSeleccionarVariacion hook.
        /// </summary>
        public void SeleccionarVariacion(VariacionDiaYHoraDto variacion)
        {
            Variacion = variacion;
            OnSeleccionarVariacion();
        }
        
        public virtual void OnSeleccionarVariacion()
        {

        }        

        /// <summary>
        /// Inicializar runs at the end of this constructor, so the abstract OnInicializar executes
        /// before any derived constructor body. A subclass's own fields are therefore not yet
        /// assigned when its hook first runs. A null variaciones makes this constructor throw
        /// InvalidOperationException.
        /// </summary>
        public GrupoDiaYHoraBaseModel(ObservableCollection<VariacionBaseDto> variaciones,
            TipoDiaYHoraEnum tipo, int anyo, MesesDelAnyo mes, DatosContratoDto datosContrato, DatosIdentificacionDto datosIdentificacion, FichaDto ficha,
            ITrabajadorService trabajadorService, IEmpresaLaboralService empresaLaboralService, ICategoriaService categoriaService)
        {
            Variaciones = variaciones;
            Tipo = tipo;
            Anyo = anyo;
            Mes = mes;
            DatosContrato = datosContrato;
            Ficha = ficha;
            DatosIdentificacion = datosIdentificacion;
            if (DatosIdentificacion != null)
            {
                Centro = DatosIdentificacion.CentroTrabajo;
            }
            TrabajadorService = trabajadorService;
            EmpresaLaboralService = empresaLaboralService;
            CategoriaService = categoriaService;

            Inicializar();
        }

        /// <summary>
        /// True when no variation of the current type exists for Anyo/Mes.
        /// </summary>
        protected bool EsNueva
        {
            get { return Variacion == null; }
        }

        /// <summary>
        /// Reloads only after the first initialization has finished. The return value is always
        /// true.
        /// </summary>
        public bool CambiarTipoVariacion(TipoDiaYHoraEnum tipo)
        {
            Tipo = tipo;

            if (Inicializado)
            {
                Inicializar();
            }
            return true;
        }

        /// <summary>
        /// Clears Inicializado before reloading, so hooks running inside Inicializar see the period
        /// as not yet initialized. The return value is always true.
        /// </summary>
        public bool CambiarPeriodo(int anyo, MesesDelAnyo mes)
        {
            Anyo = anyo;
            Mes = mes;

            Inicializado = false;

            Inicializar();

            return true;
        }

        public void Inicializar()
        {
            // Column headers start on Monday to match the grid that BuilCalendar builds.
            DayNames = new ObservableCollection<string> { "Lun", "Ma", "Mi", "Jue", "Vie", "Sa", "Dom" };
                       
            // Must run before OnInicializar so the subclass hook already sees the variation chosen
            // for the period.
            EstablecerVariacionDelPeriodo();                        

            OnInicializar();   
            Inicializado = true;
        }

        public void Variacion_PropertyChanged()
        {
            VariacionExiste = Variacion != null;
        }

        /// <summary>
        /// Clears Variacion first, which also sets VariacionExiste to false. It then picks the
        /// first day-and-hour variation whose Tipo, Anyo and numeric Mes match. When one is found
        /// it is assigned a second time through SeleccionarVariacion so that the selection hook
        /// runs. When none is found, Variacion stays null.
        /// </summary>
        public virtual void EstablecerVariacionDelPeriodo()
        {
            Variacion = null;
            var dtos = VariacionesDiaYHoraDeLaFicha().Where(x => x.Tipo == Tipo);
            Variacion = dtos.FirstOrDefault(x => x.Anyo == Anyo && x.Mes == (int) Mes);

            if (Variacion != null)
            {
                SeleccionarVariacion(Variacion);
            }
        }

        /// <summary>
        /// Returns only the entries of Variaciones that are VariacionDiaYHoraDto and skips any
        /// other type. It throws a translated InvalidOperationException when the collection is
        /// null.
        /// </summary>
        private IList<VariacionDiaYHoraDto> VariacionesDiaYHoraDeLaFicha()
        {            
            if (Variaciones == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoMostrarPopupSinFichaSeleccionada"));
            }

            var variaciones = new List<VariacionDiaYHoraDto>();

            foreach (var v in Variaciones)
            {
                var variacionB = v as VariacionDiaYHoraDto;
                if (variacionB != null)
                {
                    variaciones.Add(variacionB);
                }
            }

            return variaciones;
        }

        /// <summary>
        /// Same filter as above, but for VariacionPeriodoITDto entries, which are the IT periods
        /// used by IsEnableDay and IsIT.
        /// </summary>
        private IList<VariacionPeriodoITDto> VariacionesPeriodoITDeLaFicha()
        {
            if (Variaciones == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoMostrarPopupSinFichaSeleccionada"));
            }
            
            IList<VariacionPeriodoITDto> variaciones = new List<VariacionPeriodoITDto>();

            foreach (var v in Variaciones)
            {
                var variacionB = v as VariacionPeriodoITDto;
                if (variacionB != null)
                {
                    variaciones.Add(variacionB);
                }
            }

            return variaciones;
        }

        public ObservableCollection<string> DayNames { get; set; }
        /// <summary>
        /// Not created here. It must be assigned before BuilCalendar runs, because cells are added
        /// to it directly.
        /// </summary>
        public BindableCollection<DiaPopup> Days { get; set; }

        /// <summary>
        /// Builds a 42-cell (six-week) grid that starts on the Monday on or before the first day of
        /// targetDate's month. Each cell is created through its parameterless constructor, marked
        /// as target month or not, as selected or not, and as Sunday, today, holiday or IT. The
        /// method then subscribes day_OnChanged to the cell. Existing cells in Days are not
        /// removed.
        /// </summary>
        public void BuilCalendar<T>(DateTime targetDate) where T : DiaPopup
        {
            var date = new DateTime(targetDate.Year, targetDate.Month, 1);

            // Steps back to Monday in one pass. DayOfWeekNumber returns the enum's value (Sunday
            // 0, Monday 1), so a Thursday first (4) moves back 4-1=3 days. Sunday is special-cased
            // to move back 6.
            while (date.DayOfWeek != DayOfWeek.Monday)
            {
                int number;
                if (date.DayOfWeek == DayOfWeek.Sunday)
                {
                    number = 6;
                }
                else
                {
                    number = DayOfWeekNumber(date.DayOfWeek) - DayOfWeekNumber(DayOfWeek.Monday);
                }

               
                date = date.AddDays(-number);
            }

            for (var i = 1; i <= 42; i++)
            {
                var day = Activator.CreateInstance<T>();

                day.Date = date;
                day.IsTargetMonth = IsTargetMonth(date, targetDate);
                // Must follow the Date assignment, because selection is looked up by the cell's
                // date.
                IsSelected(day);

                if (date.DayOfWeek == DayOfWeek.Sunday)
                {
                    day.IsSunday = true;
                }

                day.IsToday = date == DateTime.Today;
                // Each cell makes its own calendar request to EmpresaLaboralService, so one grid
                // build makes 42 of these calls.
                day.IsHoliday = IsHoliday(date);
                day.IsIT = IsIT(date);
                Days.Add(day);
                day.OnChanged += day_OnChanged;

                date = date.AddDays(1);
            }
        }

        /// <summary>
        /// Despite the name, decides whether a cell is selectable. Days outside the target month
        /// are rejected first. For part-time contracts, real-days contribution, or unpaid
        /// internships, every type except extraordinary, fixed or variable complementary hours and
        /// theoretical schedule must also be an accrued day according to TrabajadorService, using
        /// the centre's calendar for Anyo. A missing calendar throws. The result always requires
        /// both the OnIsEnableDay hook and IsEnableDay to pass.
        /// </summary>
        private bool IsTargetMonth(DateTime d, DateTime targetDate)
        {
            if (targetDate.Month != d.Month)
            {
                return false;
            }

            if ((DatosContrato.ContratoTiempoParcial || DatosContrato.EsCotizacionPorJornadasReales || Ficha.EsTrabajadorPracticasNoRemuneradas())
                && Tipo != TipoDiaYHoraEnum.Horas_Extraordinarias && Tipo != TipoDiaYHoraEnum.Horas_Complementarias_Fijas && Tipo != TipoDiaYHoraEnum.Horario_Teorico && Tipo != TipoDiaYHoraEnum.Horas_Complementarias_Variables)
            {                
                var calendario = EmpresaLaboralService.GetCalendarioDeCentro(Centro.Id, Anyo);
                if (calendario == null)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalendarioAsociadoEjercicio") + " " + Anyo);
                }

                if (!TrabajadorService.EsDiaDevengadoConDistribucionJornada(d, DatosContrato, calendario) ||
                    !IsEnableDay(d))                    
                {
                    return false;
                }
            }

             return OnIsEnableDay(d,targetDate) && IsEnableDay(d);
        }

        /// <summary>
        /// Default hook: accepts only days in the target month. Subclasses can narrow or change
        /// this check.
        /// </summary>
        public virtual bool OnIsEnableDay(DateTime d, DateTime targetDate)
        {
            return targetDate.Month == d.Month ;
        }        

        /// <summary>
        /// Starts enabled and applies rules by variation type against the IT periods that cover the
        /// day. Afterwards, any day before the contract's FechaAlta or after its FechaBaja is
        /// disabled.
        /// </summary>
        private bool IsEnableDay(DateTime dia)
        {
            bool result = true;
            // An IT period covers the day when its Mes equals the popup's month, it has the same
            // year as FechaBaja, and the day falls between FechaBaja and FechaAlta inclusive. A
            // missing FechaAlta means the period is open-ended. For example, a March period from
            // 10 to 15 March covers the 12th but not the 16th.
            var variacionesPeriodoIT =
                VariacionesPeriodoITDeLaFicha().Where(v =>
                {
                    if (v.Mes == (int) Mes)
                    {
                        if (dia.Year == v.FechaBaja.Year)
                        {
                            if (dia >= v.FechaBaja)
                            {
                                return (!v.FechaAlta.HasValue) ||
                                       (v.FechaAlta.HasValue && dia <= v.FechaAlta.Value);
                            }
                        } 
                    }                    
                    return false;
                }).ToList();

            //HORAS EXTRAORDINARIAS NO PERMITIR NI NOCTURNAS
            if (Tipo == TipoDiaYHoraEnum.Horas_Extraordinarias || Tipo == TipoDiaYHoraEnum.Horas_Nocturnas ||
                Tipo == TipoDiaYHoraEnum.Horario_Realizado)
            {
                // These types change only when no IT period covers the day. Horario_Realizado is
                // then allowed only for real-days contribution or unpaid internships, and the
                // other types stay enabled. When an IT period covers the day, the result is left
                // as true.
                if (variacionesPeriodoIT == null || variacionesPeriodoIT.Count == 0)
                {
                    if (Tipo == TipoDiaYHoraEnum.Horario_Realizado && (EsCotizacionPorJornadasReales || Ficha.EsTrabajadorPracticasNoRemuneradas()))
                    {
                        result = true;
                    }
                    else if (Tipo == TipoDiaYHoraEnum.Horario_Realizado && !EsCotizacionPorJornadasReales && !Ficha.EsTrabajadorPracticasNoRemuneradas())
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
            }
            // Complementarias contractuales y fijas
            else if (Tipo == TipoDiaYHoraEnum.Contractual ||
                Tipo == TipoDiaYHoraEnum.Contractual_Complementaria ||
                Tipo == TipoDiaYHoraEnum.Contractual_Distribucion ||
                Tipo == TipoDiaYHoraEnum.Horas_Complementarias ||
                Tipo == TipoDiaYHoraEnum.Horas_Complementarias_Distribucion ||
                Tipo == TipoDiaYHoraEnum.Horas_Complementarias_Fijas ||
                Tipo == TipoDiaYHoraEnum.Horas_Complementarias_Variables ||
                Tipo == TipoDiaYHoraEnum.Horario_Realizado_Distribuido)
            {
                // For these contractual and complementary types, any covering IT period disables
                // the day. Without one, Contractual is still disabled for real-days contribution
                // or unpaid internships.
                if (variacionesPeriodoIT != null && variacionesPeriodoIT.Count > 0)
                {
                    result = false;
                }
                else if ((variacionesPeriodoIT == null || variacionesPeriodoIT.Count == 0) &&
                         Tipo == TipoDiaYHoraEnum.Contractual &&
                         (EsCotizacionPorJornadasReales || Ficha.EsTrabajadorPracticasNoRemuneradas()))
                {
                    result = false;
                }
            }
            //Realizadas Ordinarias y Distribucion Horario
            else if (Tipo == TipoDiaYHoraEnum.Horas_Ordinarias || Tipo == TipoDiaYHoraEnum.Jornada || Tipo == TipoDiaYHoraEnum.Horario_Teorico
                || Tipo == TipoDiaYHoraEnum.Horario_Teorico_Distribucion || Tipo == TipoDiaYHoraEnum.Turnos_Concreta || Tipo == TipoDiaYHoraEnum.Turnos_Horas_Maximas_Anuales 
                || Tipo == TipoDiaYHoraEnum.Tiempo_Efectivo_Trabajo || Tipo == TipoDiaYHoraEnum.Tiempo_Descanso || Tipo == TipoDiaYHoraEnum.Tiempo_Presencia_Internet_Activa 
                || Tipo == TipoDiaYHoraEnum.Tiempo_Presencia_Internet_Inactiva || Tipo == TipoDiaYHoraEnum.Tiempo_Descanso_Remunerado || Tipo == TipoDiaYHoraEnum.Tiempo_Descanso_Ocupado || Tipo == TipoDiaYHoraEnum.Tiempo_De_Presencia
                || Tipo == TipoDiaYHoraEnum.Tiempo_De_Guardia || Tipo == TipoDiaYHoraEnum.Tiempo_Otro_Trabajo || Tipo == TipoDiaYHoraEnum.Tiempo_De_Navegacion || Tipo == TipoDiaYHoraEnum.Horario_Sin_Horas_Ordinarias
                || Tipo == TipoDiaYHoraEnum.Tiempo_De_Estibas
                )
            {
                //Situaciones IT excluidos el porcentaje parcial = 0 porque se considerar como no it.
                if (variacionesPeriodoIT != null)
                {
                    // Only covering periods with no partial percentage, or a percentage of zero,
                    // block the day. Even then, the day remains allowed when any covering period
                    // of type IT, maternity or paternity has its FechaBaja on this calendar date.
                    if (variacionesPeriodoIT.Any(x => !x.PorcentajeITParcial.HasValue || x.PorcentajeITParcial.Value == 0))
                    {
                        //Si la fecha baja de algún periodo coincide con la del día que se trata de asignar por ejemplo 1 de Enero y asi con todos los que coincidan, tengo que permitir seleccionar el día
                        if (!variacionesPeriodoIT.Any(x => ((x.Tipo == TipoSituacionPeriodoEnum.INCAPACIDAD_TEMPORAL_ENFERMEDAD_COMUN_O_AT_O_EP) ||
                                                   (x.Tipo == TipoSituacionPeriodoEnum.PERMISO_MATERNIDAD) || (x.Tipo == TipoSituacionPeriodoEnum.PERMISO_PATERNIDAD)) && dia.Year == x.FechaBaja.Year && dia.Month == x.FechaBaja.Month && dia.Day == x.FechaBaja.Day))
                        {                            
                            result = false;   
                        }
                        else
                        {
                            result = true;
                        }
                    }
                }
            }

            // The result becomes false when the day is before the contract's FechaAlta, or after
            // its FechaBaja, whatever the previous result was.
            if (result && (DatosContrato.FechaAlta.HasValue && DatosContrato.FechaAlta.Value > dia) || (DatosContrato.FechaBaja.HasValue && DatosContrato.FechaBaja.Value < dia))                
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// A cell counts as selected when Variacion has a day whose Fecha equals the cell's Date
        /// exactly. A null variation or a null day list leaves the cell unselected. OnDaySelected
        /// runs before IsSelected is set, so the hook sees the cell in its previous state.
        /// </summary>
        private void IsSelected<T>(T dia) where T : DiaPopup
        {
            if (Variacion == null)
            {
                dia.IsSelected = false;
                return;
            }

            if(Variacion.Dias == null)
            {
                dia.IsSelected = false;
                return;
            }

            var dias = Variacion.Dias.FirstOrDefault(x => x.Fecha == dia.Date);

            if (dias != null)
            {
                OnDaySelected(dia, dias);
                dia.IsSelected = true;
            }
            else
            {
                dia.IsSelected = false;
            }
        }

        /// <summary>
        /// Uses the calendar for the day's own year, so leading or trailing cells from another year
        /// are checked against that year. The centre's own Festivos are checked first. The master
        /// calendar's festivos count only when they are flagged EsMaestro. With no centre or no
        /// calendar, the day is not a holiday.
        /// </summary>
        private bool IsHoliday(DateTime dia)
        {
            if (Centro == null)
            {
                return false;
            }

            var dtoCalendario = EmpresaLaboralService.GetCalendarioDeCentro(Centro.Id, dia.Year);
            if (dtoCalendario == null)
            {
                return false;
            }

            if (dtoCalendario.Festivos != null && dtoCalendario.Festivos.Any(x => x.Fecha == dia))
            {
                return true;
            }

            var calendario = dtoCalendario.Calendario;

            if (calendario == null)
            {
                return false;
            }

            return calendario.Festivos != null && calendario.Festivos.Any(x => x.Fecha == dia && x.EsMaestro);
        }

        private bool IsIT(DateTime day)
        {
            // Unlike IsEnableDay, this filter also accepts a day in the year the period ends. That
            // is FechaAlta's year, or FechaBaja's year plus one when FechaAlta is missing. A
            // period running from late December into January can therefore still mark January
            // cells, as long as the day lies between FechaBaja and FechaAlta.
            var variacionesPeriodoIT = VariacionesPeriodoITDeLaFicha().Where(v =>
            {                
                if (v.Mes == (int)Mes)
                {
                    if (!((day.Date.Year != v.FechaBaja.Year) && (day.Date.Year != (!v.FechaAlta.HasValue ? v.FechaBaja.AddYears(1).Date.Year : v.FechaAlta.Value.Date.Year))))
                    {                
                        if(day.Date >= v.FechaBaja)
                        {
                            return (!v.FechaAlta.HasValue) || (v.FechaAlta.HasValue && day.Date <= v.FechaAlta.Value);                                   
                        }
                        
                    }                    
                }
                return false;
            }).ToList();

            if (variacionesPeriodoIT != null && variacionesPeriodoIT.Count > 0)
            {
                // Only the first covering period is used to decide the result.
                var variacion = variacionesPeriodoIT.FirstOrDefault();
                if (variacion != null)
                {
                    if (variacion.Tipo == TipoSituacionPeriodoEnum.INCAPACIDAD_TEMPORAL_ENFERMEDAD_COMUN_O_AT_O_EP)
                    {
                        //Si hay un periodo en el que la situación empieza y termina el mismo día, la fecha baja es la baja y el alta debe ser null.
                        //Si el día que se trata de insertar es coincidente con el día de la fecha baja para un periodo de IT tengo que, permitir la insercción en el calendario.

                        if (day.Date.StartOfDay() == variacion.FechaBaja.Date.StartOfDay())
                        {
                            return false;
                        }
                    }
                }
                
                // In effect, the first covering period marks the day as IT unless it is an IT,
                // maternity or paternity period that starts on this very day. For example, a
                // maternity period starting on the 5th marks the 6th but not the 5th.
                if (variacion == null || (variacion != null
                                          && (variacion.Tipo !=
                                              TipoSituacionPeriodoEnum.INCAPACIDAD_TEMPORAL_ENFERMEDAD_COMUN_O_AT_O_EP &&
                                              variacion.Tipo != TipoSituacionPeriodoEnum.PERMISO_MATERNIDAD &&
                                              variacion.Tipo != TipoSituacionPeriodoEnum.PERMISO_PATERNIDAD)) ||
                    (variacion.FechaBaja.StartOfDay() != day.Date.StartOfDay()))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Format "D" writes the enum's integer value as text, and that text is parsed back into
        /// the number.
        /// </summary>
        private static int DayOfWeekNumber(DayOfWeek dow)
        {
            return Convert.ToInt32(dow.ToString("D"));
        }

        /// <summary>
        /// Ignores changes once Days is null. The source is cast to DiaPopup, so a sender of
        /// another type reaches OnDayChanged as null.
        /// </summary>
        private void day_OnChanged(object source, EventArgs e)
        {
            if (Days == null)
            {
                return;
            }

            var dia = source as DiaPopup;


            OnDayChanged(dia);
        }

        protected virtual void OnDayChanged(DiaPopup dia)
        {

        }

        protected virtual void OnDaySelected(DiaPopup dia, DiaVariacionDto diaVariacion)
        {

        }

        /// <summary>
        /// Only acts on cells in the target month that are not yet selected. OnMarcarDiaMarcarTodos
        /// runs before the accrual check, so it also runs for days that are then skipped. For
        /// part-time, real-days contribution or unpaid internships, a missing calendar for Anyo
        /// throws mid-loop, after earlier cells have already been selected.
        /// </summary>
        public virtual void MarcarTodos()
        {
            if (Days == null)
            {
                return;
            }

            foreach (var dia in Days)
            {
                if (dia.IsTargetMonth && !dia.IsSelected)
                {
                    OnMarcarDiaMarcarTodos(dia);

                    if (DatosContrato.ContratoTiempoParcial || DatosContrato.EsCotizacionPorJornadasReales || Ficha.EsTrabajadorPracticasNoRemuneradas())
                    {
                        var calendario = EmpresaLaboralService.GetCalendarioDeCentro(Centro.Id, Anyo);
                        if (calendario == null)
                        {
                            throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalendarioAsociadoEjercicio") + " " + Anyo);
                        }

                        // Days that fail the service's day-and-hours accrual check for the
                        // contract keep their current state.
                        if (!TrabajadorService.EsDiaDevengadoConDistribucionJornadaYHoras(dia.Date, DatosContrato, calendario))
                        {
                            continue;
                        }
                    }

                    dia.SetAsSelected();
                }
            }
        }

        /// <summary>
        /// Runs OnDesmarcarDiaDesmarcarTodos and then clears each selected cell in the target
        /// month. Selected cells outside that month are left as they are.
        /// </summary>
        public virtual void DesmarcarTodos()
        {
            if (Days == null)
            {
                return;
            }

            foreach (var dia in Days)
            {
                if (dia.IsTargetMonth && dia.IsSelected)
                {
                    OnDesmarcarDiaDesmarcarTodos(dia);

                    dia.SetAsUnSelected();
                }
            }
        }

        /// <summary>
        /// Hook called before a cell is selected by MarcarTodos, including cells that are then
        /// skipped.
        /// </summary>
        public virtual void OnMarcarDiaMarcarTodos(DiaPopup dia)
        {

        }

        /// <summary>
        /// Hook called before DesmarcarTodos clears a selected cell.
        /// </summary>
        public virtual void OnDesmarcarDiaDesmarcarTodos(DiaPopup dia)
        {

        }
    }
}
