/*
 * Holds a worker's contract data for editing and raises a property change notification on each
 * effective change. Daily hours, weekly hours, days per week, per-weekday hours and the part-time
 * coefficient (in thousandths of the reference day) are kept in step. Setters call private Calculo
 * methods that write backing fields, using the reference day from the agreement category or the
 * latest work-centre calendar reached through FichaQueMeContiene. Without that container and its
 * calendars, values are stored with no derivation. Accrual queries combine a weekday's hours and
 * presence type with a holiday calendar, and HayCambios folds child DTO change flags into this
 * one.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.XML.NetContrata;

#endregion Using Directives

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Clase DataTransferObject que actua como DTO de la entidad Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.DatosContrato
    /// </summary>
    [MapFrom(typeof(DatosContrato))]
    public class DatosContratoDto : BaseDto
    {
        #region Atributos

        private bool hasChanges;

        /// <summary>
        /// Read by EsObra, EsContratoPracticas, IsFijoDiscontinuo, DatosVencimientoIsEnabled,
        /// ContratoIsInterino and SetContratotTiempoParcial. Replacing it through the Contrato
        /// setter also queues validation of the affiliation data.
        /// </summary>
        private ContratoConTiposDto contrato;

        /// <summary>
        /// Contract length in months and in days, stored as given. Nothing in this class checks
        /// them against FechaAlta or FechaBaja or derives one from the other.
        /// </summary>
        private int? duracionContratoMeses;

        private int? duracionContratoDias;

        private DateTime? fechaAlta;
        
        private bool notificarAfiAlta;

        private bool contratoTiempoParcial;
        
        /// <summary>
        /// Daily hours. Setting them through the property derives the coefficient and then the
        /// weekly hours. The Calculo methods write this field directly when the coefficient
        /// changes.
        /// </summary>
        private decimal? horasTrabajoDia;

        /// <summary>
        /// Days worked per week. When it is null, the recalculation methods fill it with the
        /// reference day count from the category or calendar, writing this field without a
        /// notification.
        /// </summary>
        private int? diasTrabajoSemana;

        /// <summary>
        /// Weekly hours. Kept equal to TotalHoras whenever the per-day total changes, and derived
        /// from the coefficient when the coefficient changes.
        /// </summary>
        private decimal? horasTrabajoSemana;

        /// <summary>
        /// Part-time coefficient in thousandths of the reference working day, so 1000 matches the
        /// reference day and 500 is half of it. The Calculo methods write this field directly so
        /// the property's own recalculation does not run again.
        /// </summary>
        private decimal? coeficienteTiempoParcial;

        /// <summary>
        /// Presence type for each weekday, read by ObtenerTipoDiaPresenciaPorDia. A null type is
        /// read as SinEspecificar, so that weekday never accrues.
        /// </summary>
        private TipoDiaPresencia? diasDePresenciaLunes;

        private TipoDiaPresencia? diasDePresenciaMartes;

        private TipoDiaPresencia? diasDePresenciaMiercoles;

        private TipoDiaPresencia? diasDePresenciaJueves;

        private TipoDiaPresencia? diasDePresenciaViernes;

        private TipoDiaPresencia? diasDePresenciaSabado;

        private TipoDiaPresencia? diasDePresenciaDomingo;

        /// <summary>
        /// Hours for each weekday. Each setter recomputes TotalHoras; ActualizarHorasDePresencia
        /// writes all seven fields together and recomputes the total once.
        /// </summary>
        private decimal? horasDePresenciaLunes;

        private decimal? horasDePresenciaMartes;

        private decimal? horasDePresenciaMiercoles;

        private decimal? horasDePresenciaJueves;

        private decimal? horasDePresenciaViernes;

        private decimal? horasDePresenciaSabado;

        private decimal? horasDePresenciaDomingo;

        /// <summary>
        /// Sum of the seven weekday hours. It becomes null as soon as any weekday is null, because
        /// the addition is lifted.
        /// </summary>
        private decimal? totalHoras;

        private decimal? porcentajeJornadaTrabajoTgss;

        private DateTime? fechaAntiguedad;

        /// <summary>
        /// When set through the property, the value is stored as value.EndOfDay(), while FechaAlta
        /// is stored at the start of its day.
        /// </summary>
        private DateTime? fechaBaja;

        private bool notificarAfiBaja;

        private DatosBajaDto datosBaja;

        private DateTime? fechaCambioCategoria;

        private DateTime? fechaExcedencia;

        private DateTime? fechaPrimerVencimientoContrato;

        private bool refundirTramoCreta;

        /// <summary>
        /// The four multiple-employment figures are non-nullable, so they read as zero until set.
        /// Nothing in this class uses them in a calculation.
        /// </summary>
        private decimal contingenciasComunesPluriempleo;

        private decimal desempleoPluriempleo;

        private decimal formacionProfesionalPluriempleo;

        private decimal fogasaPluriempleo;

        private double numeroAutorizacionPluriempleo;

        /// <summary>
        /// Created and subscribed in the constructor, like the bonus and clause collections below.
        /// </summary>
        private ObservableCollection<ProrrogaContratoDto> historicoDeProrrogas;

        private int? diasPeriodoPrueba;

        private int? diasIndemnizacionDespido;

        private int? diasVacacionesAnuales;
     
        private DatosContratoAdicionalDto datosContratoAdicionales;

        //Bonificaciones
        private ObservableCollection<BonificacionTrabajadorDto> bonificaciones;

        //Cláusulas
        private ObservableCollection<ClausulaContratoTrabajadorDto> clausulasTrabajador;

        private int? tarifa;
        #endregion Atributos

        #region Constructores

        /// <summary>
        /// The collections are created and subscribed here so that adding or removing extensions,
        /// bonuses or clauses is reported as a change. If a collection is later replaced through
        /// its setter, the new one is not subscribed.
        /// </summary>
        public DatosContratoDto()
            : base()
        {
            this.HistoricoDeProrrogas = new ObservableCollection<ProrrogaContratoDto>();
            this.Bonificaciones = new ObservableCollection<BonificacionTrabajadorDto>();
            this.ClausulasTrabajador = new ObservableCollection<ClausulaContratoTrabajadorDto>();

            this.HistoricoDeProrrogas.CollectionChanged += this.NotifyCollectionChanged;
            this.Bonificaciones.CollectionChanged += this.NotifyCollectionChanged;
            this.ClausulasTrabajador.CollectionChanged += this.NotifyCollectionChanged;
        }

        #endregion Constructores

        #region Propiedades

        /// <summary>
        /// Set only when the value actually changes, so bindings are not notified redundantly.
        /// HayCambios writes the field directly.
        /// </summary>
        public bool HasChanges
        {
            get { return this.hasChanges; }
            set
            {
                if (this.hasChanges != value)
                {
                    this.hasChanges = value;
                    this.NotifyOfPropertyChange("HasChanges");
                }
            }
        }        

        /// <summary>
        /// Container record through which the recalculation methods reach the identification data,
        /// the work-centre calendars and the agreement category. While it is null, the hour, day
        /// and coefficient setters store their values without deriving the others.
        /// </summary>
        private FichaDto fichaQueMeContiene;

        public FichaDto FichaQueMeContiene
        {
            get { return fichaQueMeContiene; }
            set
            {
                // Uses the static object.Equals, so two nulls, or two instances that compare as
                // equal, raise no notification.
                if (Equals(value, this.fichaQueMeContiene)) return;
                this.fichaQueMeContiene = value;
                this.NotifyOfPropertyChange("FichaQueMeContiene");
            }
        }

        /// <summary>
        /// The work centre's calendar and the agreement category the worker screen keeps with the
        /// contract while it is edited (the entity takes them as arguments, not as data).
        /// </summary>
        public DatosCalendarioDto DatosCalendario { get; set; }

        public Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios.CategoriaDto Categoria { get; set; }

        /// <summary>
        /// True only when the contract and its Jornada are set and Jornada is Discontinuo (as the
        /// entity's IsFijoDiscontinuo).
        /// </summary>
        public bool IsFijoDiscontinuo
        {
            get { return contrato != null && contrato.Jornada != null && contrato.Jornada.Value == JornadaContratoEnum.Discontinuo; }
        }

        public ContratoConTiposDto Contrato
        {
            get
            {
                return this.contrato;
            }
            set 
            {
                if (contrato != value)
                {
                    // Assigned before the validation task is queued. RunContratoActualizado reads
                    // Contrato when it runs instead of capturing this value, so it sees whatever
                    // contract is stored at that moment.
                    this.contrato = value;
                    this.NotifyOfPropertyChange("Contrato");
                    // Validates the affiliation data against the new contract on a thread-pool
                    // thread, so the setter returns without waiting for it.
                    Task.Run(() => this.RunContratoActualizado());

                    if (this.contrato != null)
                    {
                        // These derived properties read the contract, so bindings are told to read
                        // them again. The block runs only when the new contract is not null.
                        this.NotifyOfPropertyChange(() => this.DatosVencimientoIsEnabled);
                        this.NotifyOfPropertyChange(() => this.ContratoIsInterino);
                        this.NotifyOfPropertyChange(() => this.EsObra);
                    }
                }
            }
        }

        public bool EsObra
        {
            get
            {
                // Modalidad is checked for null before its value is read, so a contract with no
                // modality gives false here.
                return (this.contrato != null && this.contrato.Modalidad != null &&
                       this.contrato.Modalidad.Value == ModalidadContratoEnum.Indefinido_construccion_obra);
            }
        }

        /// <summary>
        /// True for a contract of the internship (prácticas) modality.
        /// </summary>
        public bool EsContratoPracticas
        {
            get
            {
                return (this.contrato != null && this.contrato.Modalidad != null &&
                       this.contrato.Modalidad.Value == ModalidadContratoEnum.Practicas);
            }
        }

        public int? DuracionContratoMeses
        {
            get { return this.duracionContratoMeses; }
            set
            {
                var beforeParametre = this.duracionContratoMeses;
                if (beforeParametre != value)
                {
                    this.duracionContratoMeses = value;
                    this.NotifyOfPropertyChange("DuracionContratoMeses");
                }
            }
        }

        public int? DuracionContratoDias
        {
            get { return this.duracionContratoDias; }
            set
            {
                var beforeParametre = value;
                if (this.duracionContratoDias != beforeParametre)
                {
                    this.duracionContratoDias = value;
                    this.NotifyOfPropertyChange("DuracionContratoDias");
                }
            }
        }

        [IsRequired]
        public DateTime? FechaAlta
        {
            get { return this.fechaAlta; }
            set
            {
                // The check compares the raw value before it is truncated. Entering the same date
                // with a different time of day passes it, is stored as the same date, and still
                // raises both notifications.
                if (value.Equals(this.fechaAlta)) return;
                // Keeps only the date part, so that comparisons with other dates ignore the time.
                this.fechaAlta = value.HasValue ? new DateTime(value.Value.Year, value.Value.Month, value.Value.Day) : value;
                this.NotifyOfPropertyChange("FechaAlta");
                // FechaBaja is validated against FechaAlta, so it is notified again to re-run its
                // GreaterThanOrEqual check.
                this.NotifyOfPropertyChange("FechaBaja");
            }
        }

        public bool NotificarAfiAlta
        {
            get { return this.notificarAfiAlta; }
            // Plain flag: setting it raises no property change notification and starts no
            // recalculation.
            set { this.notificarAfiAlta = value; }
        }

        public bool ContratoTiempoParcial
        {
            get
            {
                return this.contratoTiempoParcial;
            }
            set
            {
                // Set by SetContratotTiempoParcial from the contract's Jornada. Changing it does
                // not recompute any hours or the coefficient.
                if (value != this.contratoTiempoParcial)
                {
                    this.contratoTiempoParcial = value;
                    this.NotifyOfPropertyChange("ContratoTiempoParcial");
                }
            }
        }

        public decimal? HorasTrabajoDia
        {
            get
            {
                return this.horasTrabajoDia;
            }
            set
            {
                // Example, with an 8-hour, 5-day reference and 5 days on the record: setting 4
                // gives a coefficient of 4 * 1000 / 8 = 500. CalculoHorasTrabajoSemana then writes
                // 500 * 8 * 5 / 1000 = 20 weekly hours.
                var eventParam = this.horasTrabajoDia;
                if (eventParam != value)
                {
                    this.horasTrabajoDia = value;
                    // The coefficient is recalculated before the change is notified, so bindings
                    // read the new coefficient together with the new hours.
                    this.CalculoCoeficienteTiempoParcialDesdeHorasTrabajoDia();
                    this.NotifyOfPropertyChange("HorasTrabajoDia");                    
                }                
            }
        }

        public int? DiasTrabajoSemana
        {
            get
            {
                return this.diasTrabajoSemana ?? null;
            }
            set
            {
                // Example: with 30 weekly hours, setting 4 days gives 30 / 4 = 7.5 hours for
                // Monday to Thursday and zero for Friday to Sunday, before the coefficient is
                // recomputed.
                var eventParam = value;
                if (this.diasTrabajoSemana != eventParam)
                {
                    this.diasTrabajoSemana = value;
                    // A new day count spreads the current weekly hours evenly over the days before
                    // the coefficient is recomputed. When the count is zero or null the day
                    // distribution is left unchanged.
                    if (this.diasTrabajoSemana.HasValue && this.diasTrabajoSemana.Value > 0 && this.HorasTrabajoSemana.HasValue)
                    {
                        this.ActualizarHorasDePresencia(
                            (this.HorasTrabajoSemana.Value / diasTrabajoSemana.Value).Redondear(), diasTrabajoSemana.Value);
                    }
                    // Runs whether or not the days were redistributed. With a day count of zero,
                    // the recalculation skips its block because it checks DiasTrabajoSemana != 0.
                    // With a null count, it divides by the reference days.
                    this.CalculoCoeficienteTiempoParcialDesdeHorasTrabajoSemana();
                    this.NotifyOfPropertyChange("DiasTrabajoSemana");
                }                
            }
        }

        public decimal? HorasTrabajoSemana
        {
            get
            {
                return this.horasTrabajoSemana;
            }
            set
            {
                // A new weekly total does not redistribute the per-day hours. Example, with an
                // 8-hour, 5-day reference and 5 days: 30 weekly hours give a coefficient of 30 *
                // 1000 / 8 / 5 = 750. CalculoHorasTrabajoDia then sets 750 * 8 / 1000 = 6 daily
                // hours.
                var eventParam = this.horasTrabajoSemana;
                if (eventParam != value)
                {
                    this.horasTrabajoSemana = value;
                    this.CalculoCoeficienteTiempoParcialDesdeHorasTrabajoSemana();
                    this.NotifyOfPropertyChange("HorasTrabajoSemana");
                }
            }
        }

        public decimal? CoeficienteTiempoParcial
        {
            get
            {
                return this.coeficienteTiempoParcial;
            }
            set
            {
                // Example, with an 8-hour, 5-day reference and 5 days on the record: setting 250
                // gives 250 * 8 / 1000 = 2 daily hours and 250 * 8 * 5 / 1000 = 10 weekly hours.
                var eventParam = this.coeficienteTiempoParcial;
                if (eventParam != value)
                {
                    this.coeficienteTiempoParcial = value;
                    // A new coefficient recomputes the daily hours and then the weekly hours.
                    // These write backing fields, so the Calculo...Desde methods are not
                    // re-entered.
                    this.CalculoHorasTrabajoDia();
                    this.CalculoHorasTrabajoSemana();
                    this.NotifyOfPropertyChange("CoeficienteTiempoParcial");
                }
            }
        }

        public TipoDiaPresencia? DiasDePresenciaLunes
        {
            get { return this.diasDePresenciaLunes; }
            set
            {
                // A presence type only affects the accrual queries. Changing it leaves the hours,
                // the total and the coefficient untouched.
                var beforeParametre = value;
                if (this.diasDePresenciaLunes != beforeParametre)
                {
                    this.diasDePresenciaLunes = value;
                    this.NotifyOfPropertyChange("DiasDePresenciaLunes");
                }
            }
        }

        public TipoDiaPresencia? DiasDePresenciaMartes
        {
            get { return this.diasDePresenciaMartes; }
            set
            {
                var beforeParametre = value;
                if (this.diasDePresenciaMartes != beforeParametre)
                {
                    this.diasDePresenciaMartes = value;
                    this.NotifyOfPropertyChange("DiasDePresenciaMartes");
                }
            }
        }

        public TipoDiaPresencia? DiasDePresenciaMiercoles
        {
            get { return this.diasDePresenciaMiercoles; }
            set
            {
                var beforeParametre = value;
                if (this.diasDePresenciaMiercoles != beforeParametre)
                {
                    this.diasDePresenciaMiercoles = value;
                    this.NotifyOfPropertyChange("DiasDePresenciaMiercoles");
                }
            }
        }

        public TipoDiaPresencia? DiasDePresenciaJueves
        {
            get { return this.diasDePresenciaJueves; }
            set
            {
                var beforeParametre = value;
                if (this.diasDePresenciaJueves != beforeParametre)
                {
                    this.diasDePresenciaJueves = value;
                    this.NotifyOfPropertyChange("DiasDePresenciaJueves");
                }
            }
        }

        public TipoDiaPresencia? DiasDePresenciaViernes
        {
            get { return this.diasDePresenciaViernes; }
            set
            {
                var beforeParametre = value;
                if (this.diasDePresenciaViernes != beforeParametre)
                {
                    this.diasDePresenciaViernes = value;
                    this.NotifyOfPropertyChange("DiasDePresenciaViernes");
                }
            }
        }

        public TipoDiaPresencia? DiasDePresenciaSabado
        {
            get { return this.diasDePresenciaSabado; }
            set
            {
                var beforeParametre = value;
                if (this.diasDePresenciaSabado != beforeParametre)
                {
                    this.diasDePresenciaSabado = value;
                    this.NotifyOfPropertyChange("DiasDePresenciaSabado");
                }
            }
        }

        public TipoDiaPresencia? DiasDePresenciaDomingo
        {
            get { return this.diasDePresenciaDomingo; }
            set
            {
                var beforeParametre = value;
                if (this.diasDePresenciaDomingo != beforeParametre)
                {
                    this.diasDePresenciaDomingo = value;
                    this.NotifyOfPropertyChange("DiasDePresenciaDomingo");
                }
            }
        }

        [Range(0, 24)]
        public decimal? HorasDePresenciaLunes
        {
            get { return this.horasDePresenciaLunes; }
            set
            {
                // Range(0, 24) is a data-annotation rule. It does not stop this setter from
                // storing a value outside that range and adding it to the total.
                var beforeParametre = this.horasDePresenciaLunes;
                if (beforeParametre != value)
                {
                    this.horasDePresenciaLunes = value;
                    // Each weekday change recomputes TotalHoras, which copies the total into the
                    // weekly hours and recomputes the coefficient when they differ. Setting the
                    // seven days one at a time runs that chain up to seven times.
                    this.ActualizarTotalDeHoras();
                    this.NotifyOfPropertyChange("HorasDePresenciaLunes");
                }
            }
        }

        [Range(0, 24)]
        public decimal? HorasDePresenciaMartes
        {
            get { return horasDePresenciaMartes; }
            set
            {
                var beforeParametre = value;
                if (this.horasDePresenciaMartes != beforeParametre)
                {
                    this.horasDePresenciaMartes = value;
                    this.ActualizarTotalDeHoras();
                    this.NotifyOfPropertyChange("HorasDePresenciaMartes");
                }
            }
        }

        [Range(0, 24)]
        public decimal? HorasDePresenciaMiercoles
        {
            get { return this.horasDePresenciaMiercoles; }
            set
            {
                var beforeParametre = value;
                if (this.horasDePresenciaMiercoles != beforeParametre)
                {
                    this.horasDePresenciaMiercoles = value;
                    this.ActualizarTotalDeHoras();
                    this.NotifyOfPropertyChange("HorasDePresenciaMiercoles");
                }
            }
        }

        [Range(0, 24)]
        public decimal? HorasDePresenciaJueves
        {
            get { return this.horasDePresenciaJueves; }
            set
            {
                var beforeParametre = value;
                if (this.horasDePresenciaJueves != beforeParametre)
                {
                    this.horasDePresenciaJueves = value;
                    this.ActualizarTotalDeHoras();
                    this.NotifyOfPropertyChange("HorasDePresenciaJueves");
                }
            }
        }

        [Range(0, 24)]
        public decimal? HorasDePresenciaViernes
        {
            get { return this.horasDePresenciaViernes; }
            set
            {
                var beforeParametre = value;
                if (this.horasDePresenciaViernes != beforeParametre)
                {
                    this.horasDePresenciaViernes = value;
                    this.ActualizarTotalDeHoras();
                    this.NotifyOfPropertyChange("HorasDePresenciaViernes");
                }
            }
        }

        [Range(0, 24)]
        public decimal? HorasDePresenciaSabado
        {
            get { return this.horasDePresenciaSabado; }
            set
            {
                var beforeParametre = value;
                if (this.horasDePresenciaSabado != beforeParametre)
                {
                    this.horasDePresenciaSabado = value;
                    this.ActualizarTotalDeHoras();
                    this.NotifyOfPropertyChange("HorasDePresenciaSabado");
                }
            }
        }

        [Range(0, 24)]
        public decimal? HorasDePresenciaDomingo
        {
            get { return this.horasDePresenciaDomingo; }
            set
            {
                var beforeParametre = value;
                if (this.horasDePresenciaDomingo != beforeParametre)
                {
                    this.horasDePresenciaDomingo = value;
                    this.ActualizarTotalDeHoras();
                    this.NotifyOfPropertyChange("HorasDePresenciaDomingo");
                }
            }
        }

        public decimal? TotalHoras
        {
            get { return this.totalHoras; }
            set
            {
                var beforeParametre = value;
                if (this.totalHoras != beforeParametre)
                {
                    this.totalHoras = value;
                    // The weekly hours are kept equal to the sum of the days. The backing field is
                    // written so the HorasTrabajoSemana setter doesn't run its own coefficient
                    // recalculation a second time.
                    if (this.totalHoras != this.horasTrabajoSemana)
                    {
                        this.horasTrabajoSemana = this.totalHoras;
                        this.CalculoCoeficienteTiempoParcialDesdeHorasTrabajoSemana();
                    }

                    this.NotifyOfPropertyChange("TotalHoras");
                    // Announced even when only the total changed, because the field write above
                    // skips the HorasTrabajoSemana setter. The coefficient recalculation may also
                    // have filled DiasTrabajoSemana directly.
                    this.NotifyOfPropertyChange(() => this.HorasTrabajoSemana);
                    this.NotifyOfPropertyChange(() => this.DiasTrabajoSemana);
                }
            }
        }

        public decimal? PorcentajeJornadaTrabajoTGSS
        {
            get { return this.porcentajeJornadaTrabajoTgss ?? null; }
            set
            {
                var beforeParametre = value;
                if (this.porcentajeJornadaTrabajoTgss != beforeParametre)
                {
                    this.porcentajeJornadaTrabajoTgss = value;
                    this.NotifyOfPropertyChange("PorcentajeJornadaTrabajoTGSS");
                }
            }
        }

        [LessThanOrEqual("FechaAlta", false)]
        public DateTime? FechaAntiguedad
        {
            get { return this.fechaAntiguedad; }
            set
            {
                // Unlike FechaAlta, the time of day is kept as given.
                if (value.Equals(this.fechaAntiguedad)) return;
                this.fechaAntiguedad = value;
                this.NotifyOfPropertyChange("FechaAntiguedad");
                // Re-notifies FechaBaja so date-dependent validation runs again.
                this.NotifyOfPropertyChange(() => this.FechaBaja);
            }
        }

        /// <summary>
        /// FechaAlta is stored at the start of its day and this value at the end of its day. So a
        /// leave on the start date itself compares as later than the start date.
        /// </summary>
        [GreaterThanOrEqual("FechaAlta")]
        public DateTime? FechaBaja
        {
            get { return this.fechaBaja; }
            set
            {
                // Leave dates are kept at the end of their day. The comparison uses the same
                // normalised value, so re-entering the same date does not raise a notification.
                if (this.fechaBaja != (value.HasValue ? value.Value.EndOfDay() : value))
                {
                    this.fechaBaja = value.HasValue ? value.Value.EndOfDay() : value;
                    this.NotifyOfPropertyChange("FechaBaja");
                }
            }
        }

        public bool NotificarAfiBaja
        {
            get { return this.notificarAfiBaja; }
            set { this.notificarAfiBaja = value; }
        }

        public DatosBajaDto DatosBaja
        {
            get
            {
                return this.datosBaja;
            }
            set
            {
                if (Equals(value, this.datosBaja)) return;
                this.datosBaja = value;
                this.NotifyOfPropertyChange("DatosBaja");
            }
        }

        /// <summary>
        /// This date and the two below are stored as given, time included. No validation attribute
        /// ties them to the other dates.
        /// </summary>
        public DateTime? FechaCambioCategoria
        {
            get { return this.fechaCambioCategoria; }
            set
            {
                if (value.Equals(this.fechaCambioCategoria)) return;
                this.fechaCambioCategoria = value;
                this.NotifyOfPropertyChange("FechaCambioCategoria");
            }
        }

        public DateTime? FechaExcedencia
        {
            get { return this.fechaExcedencia; }
            set
            {
                if (value.Equals(this.fechaExcedencia)) return;
                this.fechaExcedencia = value;
                this.NotifyOfPropertyChange("FechaExcedencia");
            }
        }

        public DateTime? FechaPrimerVencimientoContrato
        {
            get { return this.fechaPrimerVencimientoContrato; }
            set
            {
                if (value.Equals(this.fechaPrimerVencimientoContrato)) return;
                this.fechaPrimerVencimientoContrato = value;
                this.NotifyOfPropertyChange("FechaPrimerVencimientoContrato");
            }
        }

        public bool RefundirTramoCreta
        {
            get { return this.refundirTramoCreta; }
            set
            {
                if (value == this.refundirTramoCreta) return;
                this.refundirTramoCreta = value;
                this.NotifyOfPropertyChange("RefundirTramoCreta");
            }
        }

        public decimal ContingenciasComunesPluriempleo
        {
            get { return this.contingenciasComunesPluriempleo; }
            set
            {
                if (value != this.contingenciasComunesPluriempleo)
                {
                    this.contingenciasComunesPluriempleo = value;
                    this.NotifyOfPropertyChange("ContingenciasComunesPluriempleo");
                }
            }
        }

        public decimal DesempleoPluriempleo
        {
            get { return this.desempleoPluriempleo; }
            set
            {
                if (value != this.desempleoPluriempleo)
                {
                    this.desempleoPluriempleo = value;
                    this.NotifyOfPropertyChange("DesempleoPluriempleo");
                }
            }
        }

        public decimal FormacionProfesionalPluriempleo
        {
            get { return this.formacionProfesionalPluriempleo; }
            set
            {
                if (value != this.formacionProfesionalPluriempleo)
                {
                    this.formacionProfesionalPluriempleo = value;
                    this.NotifyOfPropertyChange("FormacionProfesionalPluriempleo");
                }
            }
        }

        public decimal FOGASAPluriempleo
        {
            get { return this.fogasaPluriempleo; }
            set
            {
                if (value != this.fogasaPluriempleo)
                {
                    this.fogasaPluriempleo = value;
                    this.NotifyOfPropertyChange("FOGASAPluriempleo");
                }
            }
        }

        /// <summary>
        /// double.Equals treats NaN as equal to NaN, so setting NaN a second time raises no
        /// notification.
        /// </summary>
        public double NumeroAutorizacionPluriempleo
        {
            get { return this.numeroAutorizacionPluriempleo; }
            set
            {
                if (value.Equals(this.numeroAutorizacionPluriempleo)) return;
                this.numeroAutorizacionPluriempleo = value;
                this.NotifyOfPropertyChange("NumeroAutorizacionPluriempleo");
            }
        }

        /// <summary>
        /// The setter stores the collection with no equality check and no notification.
        /// </summary>
        public ObservableCollection<ProrrogaContratoDto> HistoricoDeProrrogas
        {
            get { return this.historicoDeProrrogas; }
            set { this.historicoDeProrrogas = value; }
        }

        public int? DiasPeriodoPrueba
        {
            get { return this.diasPeriodoPrueba; }
            set
            {
                // For int?, == treats two nulls as equal, so clearing a value that is already
                // empty raises no notification. The same holds for the two day counts below and
                // for Tarifa.
                if (this.diasPeriodoPrueba == value) return;
                this.diasPeriodoPrueba = value;
                this.NotifyOfPropertyChange("DiasPeriodoPrueba");
            }
        }

        public int? DiasIndemnizacionDespido
        {
            get { return this.diasIndemnizacionDespido; }
            set
            {
                if (this.diasIndemnizacionDespido == value) return;
                this.diasIndemnizacionDespido = value;
                this.NotifyOfPropertyChange("DiasIndemnizacionDespido");
            }
        }

        public int? DiasVacacionesAnuales
        {
            get { return this.diasVacacionesAnuales; }
            set
            {
                if (this.diasVacacionesAnuales == value) return;
                this.diasVacacionesAnuales = value;
                this.NotifyOfPropertyChange("DiasVacacionesAnuales");
            }
        }

        public DatosContratoAdicionalDto DatosContratoAdicionales
        {
            get { return this.datosContratoAdicionales; }
            set
            {
                if (Equals(value, this.datosContratoAdicionales)) return;
                this.datosContratoAdicionales = value;
                this.NotifyOfPropertyChange(() => this.DatosContratoAdicionales);
            }
        }

        //Bonificaciones      
        public ObservableCollection<BonificacionTrabajadorDto> Bonificaciones
        {
            get { return this.bonificaciones; }
            set
            {
                // Replacing the collection notifies bindings. HayCambios and AggregatesHasChanges
                // read whichever collection is stored at the time they run.
                if (Equals(value, this.bonificaciones)) return;
                this.bonificaciones = value;
                this.NotifyOfPropertyChange("Bonificaciones");
            }
        }

        //Cláusulas
        public ObservableCollection<ClausulaContratoTrabajadorDto> ClausulasTrabajador
        {
            get
            {
                return this.clausulasTrabajador;
            }
            set
            {
                if (Equals(value, this.clausulasTrabajador)) return;
                this.clausulasTrabajador = value;
                this.NotifyOfPropertyChange("ClausulasTrabajador");
            }
        }

        [IsRequired]
        public int? Tarifa
        {
            get { return this.tarifa; }
            set
            {
                if (this.tarifa == value) return;
                this.tarifa = value;
                this.NotifyOfPropertyChange("Tarifa");
            }
        }

        /// <summary>
        /// HayCambios checks this occupation's plain HasChanges flag, while AggregatesHasChanges
        /// does not consult it.
        /// </summary>
        private OcupacionDto codigoOcupacion;

        public OcupacionDto CodigoOcupacion
        {
            get { return codigoOcupacion; }
            set
            {
                if (Equals(value, this.codigoOcupacion)) return;
                this.codigoOcupacion = value;
                this.NotifyOfPropertyChange(() => this.CodigoOcupacion);
            }
        }

        /// <summary>
        /// Validated against the contract on a background task each time Contrato changes. While it
        /// is null, that validation does nothing.
        /// </summary>
        private DatosAfiliacionDto datosContratoAfiliacion;

        public DatosAfiliacionDto DatosContratoAfiliacion
        {
            get { return this.datosContratoAfiliacion; }
            set
            {
                if (Equals(value, this.datosContratoAfiliacion)) return;
                this.datosContratoAfiliacion = value;
                this.NotifyOfPropertyChange(() => this.DatosContratoAfiliacion);
            }
        }

        /// <summary>
        /// Example: a Temporal contract with Jornada Parcial and a non-zero code gives false. The
        /// same contract with Jornada Completo, or with code 0, gives true. With no contract it
        /// gives false.
        /// </summary>
        public bool DatosVencimientoIsEnabled
        {
            get
            {
                // Expiry data is enabled unless the contract is temporary and not full time.
                // Contract code 0 always enables it. Tipo.Value throws if Tipo is null.
                return (this.contrato != null &&
                      (!(contrato.Tipo.Value == TipoContratoEnum.Temporal && (contrato.Jornada == null || contrato.Jornada.Value != JornadaContratoEnum.Completo))
                      || contrato.Codigo == 0));
            }
        }
        public bool ContratoIsInterino
        {
            get
            {
                // Modalidad.Value throws when the contract has no modality. EsObra guards against
                // that case; this property does not.
                return (this.contrato != null && contrato.Modalidad.Value == ModalidadContratoEnum.Interinidad);
            }
        }

        /// <summary>
        /// When true, GetDiasTrabajoSemana keeps the reference days from the category or calendar.
        /// Setting it does not rerun any calculation; the new value is used on the next
        /// recalculation.
        /// </summary>
        private bool calculoCoeficienteTParcialPorDia;

        public bool CalculoCoeficienteTParcialPorDia
        {
            get { return this.calculoCoeficienteTParcialPorDia; }
            set
            {
                if (value == this.calculoCoeficienteTParcialPorDia) return;
                this.calculoCoeficienteTParcialPorDia = value;
                this.NotifyOfPropertyChange("CalculoCoeficienteTParcialPorDia");
            }
        }

        

        #endregion Propiedades
       
        #region Métodos
        /// <summary>
        /// Formats the contract with the current culture. A null contract formats as an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", this.Contrato);
        }

        /// <summary>
        /// Example: 8, 8, 8, 8 and 4 with Saturday and Sunday at 0 gives 36. With Sunday null
        /// instead, the total is null and the TotalHoras setter also sets the weekly hours to null,
        /// which leaves the recomputed coefficient null.
        /// </summary>
        public void ActualizarTotalDeHoras()
        {
            // Lifted decimal addition: if any single day is null the total is null.
            // ActualizarHorasDePresencia sets every day to a number, so the total is never null
            // after it runs.
            this.TotalHoras = (this.HorasDePresenciaLunes + this.HorasDePresenciaMartes) + (this.HorasDePresenciaMiercoles + this.HorasDePresenciaJueves) + (this.HorasDePresenciaViernes + this.HorasDePresenciaSabado) + this.HorasDePresenciaDomingo;
        }

        /// <summary>
        /// Returns the hours set for that weekday when the day counts under its presence type and
        /// the calendar, and 0 otherwise.
        /// </summary>
        public decimal ObtenerNumHorasDevengadosConDistribucionJornadaPorDia(DateTime dia, DatosCalendarioDto calendario)
        {
            // Example: a Monday with 8 hours and type Laborables gives 0 if the calendar marks it
            // as a holiday, and 8 otherwise.
            decimal numHoras = 0;
            if (this.EsDiaDevengadoConDistribucionJornadayHoras(dia, calendario))
                numHoras = ObtenerNumHorasPorDia(dia);
            return numHoras;
        }

        /// <summary>
        /// A day counts only if it has hours. Then SiempreLaborable always counts,
        /// SoloSiEsLaborable counts only when the day isn't a holiday, and NoLaborable counts only
        /// when it is a holiday.
        /// </summary>
        public bool EsDiaDevengadoConDistribucionJornadayHoras(DateTime dia, DatosCalendarioDto calendario)
        {
            // The calendar is consulted only for the Laborables and Ninguno types, and only when
            // the weekday has hours set.
            var esDevengado = false;
            var tipoDiaPresencia = this.ObtenerTipoDiaPresenciaPorDia(dia);
            if (this.ObtenerNumHorasPorDia(dia) > 0)
            {

                // An enum value not listed below leaves the result false.
                switch (tipoDiaPresencia)
                {
                    case TipoDiaPresencia.Todos:
                        esDevengado = true;
                        break;
                    case TipoDiaPresencia.Laborables:
                        esDevengado = !calendario.EvaluarSiEsUnDiaFestivo(dia);
                        break;
                    case TipoDiaPresencia.Ninguno:
                        esDevengado = calendario.EvaluarSiEsUnDiaFestivo(dia);
                        break;
                    case TipoDiaPresencia.SinEspecificar:
                        esDevengado = false;
                        break;
                }
            }
            return esDevengado;

        }

        /// <summary>
        /// Days with no hours set count as 0.
        /// </summary>
        private decimal ObtenerNumHorasPorDia(DateTime dia)
        {
            // Only the weekday of the date is used; its time and year have no effect.
            switch (dia.DayOfWeek)
            {
                case System.DayOfWeek.Monday:
                    return this.HorasDePresenciaLunes.HasValue ? this.HorasDePresenciaLunes.Value : 0;
                case System.DayOfWeek.Tuesday:
                    return this.HorasDePresenciaMartes.HasValue ? this.HorasDePresenciaMartes.Value : 0;
                case System.DayOfWeek.Wednesday:
                    return this.HorasDePresenciaMiercoles.HasValue ? this.HorasDePresenciaMiercoles.Value : 0;
                case System.DayOfWeek.Thursday:
                    return this.HorasDePresenciaJueves.HasValue ? this.HorasDePresenciaJueves.Value : 0;
                case System.DayOfWeek.Friday:
                    return this.HorasDePresenciaViernes.HasValue ? this.HorasDePresenciaViernes.Value : 0;
                case System.DayOfWeek.Saturday:
                    return this.HorasDePresenciaSabado.HasValue ? this.HorasDePresenciaSabado.Value : 0;
                case System.DayOfWeek.Sunday:
                    return this.HorasDePresenciaDomingo.HasValue ? this.HorasDePresenciaDomingo.Value : 0;
            }

            // Reached only for a DayOfWeek value outside the seven named days.
            return 0;
        }

        /// <summary>
        /// Days with no presence type set are treated as SinEspecificar, which never counts.
        /// </summary>
        private TipoDiaPresencia ObtenerTipoDiaPresenciaPorDia(DateTime dia)
        {
            // The cases are listed in a different order from ObtenerNumHorasPorDia. Each weekday
            // maps to its own field, so the order does not change the result.
            switch (dia.DayOfWeek)
            {
                case System.DayOfWeek.Friday:
                    return this.DiasDePresenciaViernes.HasValue ? this.DiasDePresenciaViernes.Value : TipoDiaPresencia.SinEspecificar;
                case System.DayOfWeek.Monday:
                    return this.DiasDePresenciaLunes.HasValue ? this.DiasDePresenciaLunes.Value : TipoDiaPresencia.SinEspecificar;
                case System.DayOfWeek.Saturday:
                    return this.DiasDePresenciaSabado.HasValue ? this.DiasDePresenciaSabado.Value : TipoDiaPresencia.SinEspecificar;
                case System.DayOfWeek.Sunday:
                    return this.DiasDePresenciaDomingo.HasValue ? this.DiasDePresenciaDomingo.Value : TipoDiaPresencia.SinEspecificar;
                case System.DayOfWeek.Thursday:
                    return this.DiasDePresenciaJueves.HasValue ? this.DiasDePresenciaJueves.Value : TipoDiaPresencia.SinEspecificar;
                case System.DayOfWeek.Tuesday:
                    return this.DiasDePresenciaMartes.HasValue ? this.DiasDePresenciaMartes.Value : TipoDiaPresencia.SinEspecificar;
                case System.DayOfWeek.Wednesday:
                    return this.DiasDePresenciaMiercoles.HasValue ? this.DiasDePresenciaMiercoles.Value : TipoDiaPresencia.SinEspecificar;
            }
            return TipoDiaPresencia.SinEspecificar;
        }

        /// <summary>
        /// Spreads valorNuevo hours over the first diasDeTrabajo weekdays, starting on Monday, and
        /// zeroes the rest. Callers in this class pass the weekly hours divided by the day count
        /// and rounded with Redondear.
        /// </summary>
        public void ActualizarHorasDePresencia(decimal? valorNuevo, int diasDeTrabajo)
        {
            // The backing fields are written directly so the day setters don't each recompute the
            // total and the coefficient. The totals are recomputed once at the end and each day is
            // notified after that.
            this.horasDePresenciaLunes = 0;
            this.horasDePresenciaMartes = 0;
            this.horasDePresenciaMiercoles = 0;
            this.horasDePresenciaJueves = 0;
            this.horasDePresenciaViernes = 0;
            this.horasDePresenciaSabado = 0;
            this.horasDePresenciaDomingo = 0;

            decimal resto = 0;
            if (this.HorasTrabajoSemana.Safe() > 0)
            {
                // The excess of rounded daily hours times days over the weekly total is taken off
                // Monday, so the days add up to the weekly figure. Example: 40 / 3 rounds to
                // 13.33, 13.33 * 3 = 39.99, so there is no excess; 20 / 3 rounded to 6.67 gives
                // 20.01, and Monday gets 6.66.
                resto = (valorNuevo.Safe() * diasDeTrabajo) - this.HorasTrabajoSemana.Safe();
            }

            // Days are filled in order from Monday, one per working day. Outside the range 1 to 7
            // all days stay at zero.
            if (diasDeTrabajo > 0 && diasDeTrabajo <= 7)
            {
                // Counts down the days still to fill. Monday always takes the first one.
                var contador = diasDeTrabajo;
                // A null valorNuevo leaves the filled days null, so the total and the weekly hours
                // become null once ActualizarTotalDeHoras runs.
                this.horasDePresenciaLunes = valorNuevo;
                contador--;

                // Only a positive excess is taken off Monday. A shortfall, as in the 40 / 3 case,
                // is left as it is, so the days sum to 39.99. The TotalHoras setter then copies
                // that total into HorasTrabajoSemana and recomputes the coefficient.
                if (resto > 0)
                {
                    this.horasDePresenciaLunes -= resto;
                }

                // Each following block fills the next weekday while days remain. A count of 5
                // fills Monday to Friday and leaves Saturday and Sunday at zero.
                if (contador > 0)
                {
                    this.horasDePresenciaMartes = valorNuevo;
                    contador--;
                }

                if (contador > 0)
                {
                    this.horasDePresenciaMiercoles = valorNuevo;
                    contador--;
                }

                if (contador > 0)
                {
                    this.horasDePresenciaJueves = valorNuevo;
                    contador--;
                }

                if (contador > 0)
                {
                    this.horasDePresenciaViernes = valorNuevo;
                    contador--;
                }

                if (contador > 0)
                {
                    this.horasDePresenciaSabado = valorNuevo;
                    contador--;
                }

                if (contador > 0)
                {
                    this.horasDePresenciaDomingo = valorNuevo;
                    contador--;
                }
            }

            // This goes through the TotalHoras setter. When the new total differs from
            // HorasTrabajoSemana, it copies the total over and recomputes the coefficient.
            this.ActualizarTotalDeHoras();

            // Raised after the total is recomputed, so when bindings read the days, TotalHoras and
            // the weekly hours already match them.
            this.NotifyOfPropertyChange(() => this.HorasDePresenciaLunes);
            this.NotifyOfPropertyChange(() => this.HorasDePresenciaMartes);
            this.NotifyOfPropertyChange(() => this.HorasDePresenciaMiercoles);
            this.NotifyOfPropertyChange(() => this.HorasDePresenciaJueves);
            this.NotifyOfPropertyChange(() => this.HorasDePresenciaViernes);
            this.NotifyOfPropertyChange(() => this.HorasDePresenciaSabado);
            this.NotifyOfPropertyChange(() => this.HorasDePresenciaDomingo);
        }

        private void RunContratoActualizado()
        {            
            // Runs on a thread-pool thread queued by the Contrato setter. Both properties are read
            // when it runs, not when it was queued.
            if (this.DatosContratoAfiliacion != null)
            {
                this.DatosContratoAfiliacion.ValidateDatosAfiliacion(this.Contrato);
            }
        }

        /// <summary>
        /// The part-time flag follows the contract's working-day type. When the contract has no
        /// such type, the flag is left as it is.
        /// </summary>
        public void SetContratotTiempoParcial()
        {
            // The Contrato setter does not call this method. The flag changes only when this
            // method runs or ContratoTiempoParcial is set directly.
            if (contrato != null && contrato.Jornada != null) this.ContratoTiempoParcial = this.contrato.Jornada.Value == JornadaContratoEnum.Parcial;
        }

        /// <summary>
        /// Derives the daily hours from the coefficient and the reference day. It writes fields
        /// directly and raises a single HorasTrabajoDia notification. It is called from the
        /// CoeficienteTiempoParcial setter and after a coefficient is derived from the weekly
        /// hours.
        /// </summary>
        private void CalculoHorasTrabajoDia()
        {
            // The four recalculation methods share this guard and the calendar choice below.
            // Without a container, identification data, work centre or calendar list, they return
            // and leave every value as it is.
            if (this.FichaQueMeContiene == null || this.FichaQueMeContiene.DatosIdentificacion == null
                || this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo == null
                || this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo.DatosCalendarios == null) return;

            // Uses the work centre calendar with the latest calendar year. When the work centre
            // has no calendars, nothing is recalculated.
            var calendario = this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo.DatosCalendarios.OrderByDescending(x => x.Calendario.Anyo).FirstOrDefault();
            // Ordering by Calendario.Anyo reads Calendario on each entry, so each calendar entry
            // needs one.
            if (calendario == null) return;

            decimal horasTrabajoDia;
            int diasTrabajoSemana;

            decimal? coeficienteTiempoParcia = this.CoeficienteTiempoParcial;

            // When the coefficient is 0, the hours are not derived. A null coefficient passes this
            // check, and the result then comes out null through lifted arithmetic.
            if (coeficienteTiempoParcia != 0 && this.FichaQueMeContiene != null &&
                this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo != null
                && (this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo.DatosCalendarios != null || this.fichaQueMeContiene.DatosIdentificacion.CategoriaConvenio != null))
            {
                // The reference hours and days come from the agreement category when it defines
                // them, and from the calendar otherwise. GetDiasTrabajoSemana may already have
                // reduced the days to the contract's own count.
                horasTrabajoDia = this.GetHorasTrabajoDia(calendario);
                diasTrabajoSemana = this.GetDiasTrabajoSemana(calendario);

                if (this.DiasTrabajoSemana.HasValue)
                {
                    // When the contract sets its own working days, the reference daily hours are
                    // spread over them so the weekly total stays the same. Example: 8 hours * 5
                    // days / 4 days = 10 hours a day.
                    this.horasTrabajoDia = horasTrabajoDia * diasTrabajoSemana / this.DiasTrabajoSemana.Value;
                }
                else
                {
                    // With no day count on the contract, the reference count is stored in the
                    // field. This fills DiasTrabajoSemana without a notification and without
                    // redistributing the weekday hours.
                    this.diasTrabajoSemana = diasTrabajoSemana;
                }
                // Scales the daily hours by the coefficient, stored in thousandths. Example:
                // coefficient 500 with 8 reference hours gives 500 * 8 / 1000 = 4.
                this.horasTrabajoDia = (this.coeficienteTiempoParcial * this.horasTrabajoDia) / 1000;
                this.NotifyOfPropertyChange(() => this.HorasTrabajoDia);
            }
        }

        /// <summary>
        /// Derives the weekly hours from the coefficient. It is called from the
        /// CoeficienteTiempoParcial setter and after a coefficient is derived from the daily hours.
        /// </summary>
        private void CalculoHorasTrabajoSemana()
        {

            if (this.FichaQueMeContiene == null || this.FichaQueMeContiene.DatosIdentificacion == null
                || this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo == null
                || this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo.DatosCalendarios == null) return;

            var calendario = this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo.DatosCalendarios.OrderByDescending(x => x.Calendario.Anyo).FirstOrDefault();
            if (calendario == null) return;

            decimal horasTrabajoDia;
            int diasTrabajoSemana;

            decimal? coeficienteTiempoParcia = this.CoeficienteTiempoParcial;

            if (coeficienteTiempoParcia != 0 && this.FichaQueMeContiene != null &&
                this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo != null
                && (this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo.DatosCalendarios != null || this.fichaQueMeContiene.DatosIdentificacion.CategoriaConvenio != null))
            {
                horasTrabajoDia = this.GetHorasTrabajoDia(calendario);
                diasTrabajoSemana = this.GetDiasTrabajoSemana(calendario);

                // When GetDiasTrabajoSemana has already reduced the reference days to the
                // contract's count, this ratio is 1. Example: 4 contract days against a 5-day
                // calendar gives 8 * 4 / 4 = 8, and a coefficient of 500 then gives 500 * 8 * 4 /
                // 1000 = 16 weekly hours.
                if (this.DiasTrabajoSemana.HasValue)
                {
                    // The adjusted reference hours stay in a local here, so the daily-hours field
                    // is not touched.
                    horasTrabajoDia = (horasTrabajoDia * diasTrabajoSemana) / this.DiasTrabajoSemana.Value;
                }
                else
                {
                    this.diasTrabajoSemana = diasTrabajoSemana;
                }
                // Weekly hours = coefficient * daily hours * days / 1000. Example: 500 * 8 * 5 /
                // 1000 = 20.
                this.horasTrabajoSemana = (this.coeficienteTiempoParcial * horasTrabajoDia * this.diasTrabajoSemana) / 1000;
                this.NotifyOfPropertyChange(() => this.HorasTrabajoSemana);
            }
        }

        /// <summary>
        /// Derives the coefficient from the daily hours, then the weekly hours from that
        /// coefficient. It is called from the HorasTrabajoDia setter.
        /// </summary>
        private void CalculoCoeficienteTiempoParcialDesdeHorasTrabajoDia()
        {
            if (this.FichaQueMeContiene == null || this.FichaQueMeContiene.DatosIdentificacion == null
                || this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo == null
                || this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo.DatosCalendarios == null) return;

            var calendario = this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo.DatosCalendarios.OrderByDescending(x => x.Calendario.Anyo).FirstOrDefault();
            if (calendario == null) return;

            // Unlike the two CalculoHoras methods, this one has no zero-coefficient check, since
            // it replaces the coefficient anyway.
            if (this.FichaQueMeContiene != null && this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo != null
                && (this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo.DatosCalendarios != null || this.fichaQueMeContiene.DatosIdentificacion.CategoriaConvenio != null))
            {
                var horasTrabajoDia = this.GetHorasTrabajoDia(calendario);
                var diasTrabajoSemana = this.GetDiasTrabajoSemana(calendario);
                if (this.DiasTrabajoSemana.HasValue)
                {
                    horasTrabajoDia = (horasTrabajoDia * diasTrabajoSemana) / this.DiasTrabajoSemana.Value;
                }

                // Coefficient from daily hours, in thousandths: daily hours * 1000 / reference
                // daily hours. Example: 4 hours against an 8-hour reference gives 500. A reference
                // of zero hours divides by zero.
                this.coeficienteTiempoParcial = ((this.HorasTrabajoDia * 1000) / horasTrabajoDia);

                this.CalculoHorasTrabajoSemana();

                // Only the coefficient is announced here; CalculoHorasTrabajoSemana raises the
                // weekly-hours notification itself.
                this.NotifyOfPropertyChange(() => this.CoeficienteTiempoParcial);
            }
        }

        /// <summary>
        /// Derives the coefficient from the weekly hours, then the daily hours from it. It is
        /// called from the HorasTrabajoSemana, DiasTrabajoSemana and TotalHoras setters, and so
        /// also after ActualizarHorasDePresencia.
        /// </summary>
        private void CalculoCoeficienteTiempoParcialDesdeHorasTrabajoSemana()
        {
            if (this.FichaQueMeContiene == null || this.FichaQueMeContiene.DatosIdentificacion == null
                || this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo == null
                || this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo.DatosCalendarios == null) return;

            var calendario = this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo.DatosCalendarios.OrderByDescending(x => x.Calendario.Anyo).FirstOrDefault();
            if (calendario == null) return;

            if (this.FichaQueMeContiene != null && this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo != null
                && this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo.DatosCalendarios != null
                && this.DiasTrabajoSemana != 0)
            {
                var horasTrabajoDia = this.GetHorasTrabajoDia(calendario);
                var diasTrabajoSemana = this.GetDiasTrabajoSemana(calendario);
                if (this.DiasTrabajoSemana.HasValue)
                {
                    horasTrabajoDia = (horasTrabajoDia * diasTrabajoSemana) / this.DiasTrabajoSemana.Value;
                }

                // Coefficient from weekly hours, in thousandths of a full day: weekly hours * 1000
                // / reference daily hours / working days. Example: 20 weekly hours, 8-hour
                // reference day, 5 days gives 20*1000/8/5 = 500. Null weekly hours leave the
                // coefficient null; zero days on the record skip this block, and a zero reference
                // day, or zero calendar days when the record gives none, divides by zero.
                this.coeficienteTiempoParcial = ((this.HorasTrabajoSemana * 1000) / horasTrabajoDia) / (this.DiasTrabajoSemana.HasValue ? this.DiasTrabajoSemana.Value : diasTrabajoSemana);

                // The CalculoCoeficiente and CalculoHoras methods call each other only through
                // private methods that write backing fields. This stops any property setter from
                // being re-triggered recursively.
                this.CalculoHorasTrabajoDia();

                this.NotifyOfPropertyChange(() => this.CoeficienteTiempoParcial);
            }
        }

        /// <summary>
        /// The collective-agreement category's daily hours take precedence over the work centre
        /// calendar's.
        /// </summary>
        private decimal GetHorasTrabajoDia(DatosCalendarioDto calendario)
        {
            // Reads FichaQueMeContiene without a null check. Each caller runs this only after its
            // own guard has confirmed the container and the identification data.
            var result = (this.FichaQueMeContiene.DatosIdentificacion.CategoriaConvenio != null &&
                this.FichaQueMeContiene.DatosIdentificacion.CategoriaConvenio.HorasTrabajo.HasValue)
                    ? this.FichaQueMeContiene.DatosIdentificacion.CategoriaConvenio.HorasTrabajo.Value
                    : calendario.HorasTrabajo;
            return result;
        }

        /// <summary>
        /// The collective-agreement category's days take precedence over the calendar's. A smaller
        /// non-zero contract day count replaces them unless the coefficient is computed per day.
        /// </summary>
        private int GetDiasTrabajoSemana(DatosCalendarioDto calendario)
        {
            // Example: a category of 5 days, a contract count of 3 and the per-day flag off gives
            // 3. With the flag on, or with a count of 0 or 6, it gives 5.
            var result = (this.FichaQueMeContiene.DatosIdentificacion.CategoriaConvenio != null &&
                this.FichaQueMeContiene.DatosIdentificacion.CategoriaConvenio.DiasTrabajo.HasValue)
                    ? this.fichaQueMeContiene.DatosIdentificacion.CategoriaConvenio.DiasTrabajo.Value
                    : calendario.DiasTrabajo;
            // With CalculoCoeficienteTParcialPorDia set, the reference days are never reduced to
            // the contract's own day count.
            if (this.DiasTrabajoSemana.HasValue)
            {
                if (this.DiasTrabajoSemana.Value < result && this.DiasTrabajoSemana.Value != 0 && !this.CalculoCoeficienteTParcialPorDia)
                {
                    result = this.DiasTrabajoSemana.Value;
                }
            }

            return result;
        }

        /// <summary>
        /// Aggregates this DTO's changes and its child DTOs' changes. Once a change is found, the
        /// loops stop overwriting the result. The result is stored in the backing field without
        /// raising a notification.
        /// </summary>
        public bool HayCambios()
        {
            // Uses the base member HasChangesWithAggregates for this DTO, but only the plain
            // HasChanges flag of each child. HistoricoDeProrrogas entries are not inspected.
            var result = this.HasChangesWithAggregates
                         || (this.contrato != null && this.contrato.HasChanges)
                         || (this.datosBaja != null && this.datosBaja.HasChanges)
                        || (this.codigoOcupacion != null && this.codigoOcupacion.HasChanges)
                        || (this.datosContratoAfiliacion != null && this.datosContratoAfiliacion.HasChanges)
                        || (this.datosContratoAdicionales != null && this.datosContratoAdicionales.HasChanges);

            // A null bonus or clause counts as unchanged.
            if (this.bonificaciones != null) foreach (var bonificacion in this.bonificaciones) if (!result) result = (bonificacion != null && bonificacion.HasChanges);

            if (this.clausulasTrabajador != null) foreach (var clausulac in this.clausulasTrabajador) if (!result) result = (clausulac != null && clausulac.HasChanges);

            this.hasChanges = result;
            return result;
        }

        /// <summary>
        /// Reads HasChangesWithAggregates of the contract, the leave data, the affiliation data and
        /// each bonus and clause. The occupation, the additional contract data and the extensions
        /// are not consulted.
        /// </summary>
        public override bool AggregatesHasChanges
        {
            get
            {
                // Unlike HayCambios, this uses Any over the collections directly. It throws if
                // either collection is null, or if a bonus or clause is null.
                return (this.Contrato != null && this.Contrato.HasChangesWithAggregates)
                    || (this.DatosBaja != null && this.DatosBaja.HasChangesWithAggregates)
                        || (this.datosContratoAfiliacion != null && this.datosContratoAfiliacion.HasChangesWithAggregates)
                        || (this.bonificaciones.Any(x => x.HasChangesWithAggregates))
                        || (this.clausulasTrabajador.Any(x => x.HasChangesWithAggregates));
            }
        }

        /// <summary>
        /// True when the category defines both hours and days and the contract's current values
        /// differ from either of them. It throws if FichaQueMeContiene is null.
        /// </summary>
        public bool AplicaActualizarJornadaHabitualPorCategoria()
        {
            // The hours and days compared come from the container's contract data,
            // FichaQueMeContiene.DatosContrato, not from this instance's fields. Example: a
            // category of 8 hours and 5 days against 8 and 4 gives true, and against 8 and 5 gives
            // false. A null value on either side gives false.
            return (this.FichaQueMeContiene.DatosIdentificacion.CategoriaConvenio != null &&
                   this.FichaQueMeContiene.DatosIdentificacion.CategoriaConvenio.HorasTrabajo.HasValue &&
                   this.FichaQueMeContiene.DatosIdentificacion.CategoriaConvenio.DiasTrabajo.HasValue &&
                   this.FichaQueMeContiene.DatosContrato.HorasTrabajoDia.HasValue &&
                   this.FichaQueMeContiene.DatosContrato.DiasTrabajoSemana.HasValue &&
                   (this.FichaQueMeContiene.DatosContrato.HorasTrabajoDia.Value !=
                      this.FichaQueMeContiene.DatosIdentificacion.CategoriaConvenio.HorasTrabajo.Value
                   || this.FichaQueMeContiene.DatosContrato.DiasTrabajoSemana.Value !=
                      this.FichaQueMeContiene.DatosIdentificacion.CategoriaConvenio.DiasTrabajo.Value));
        }

        public bool AplicaActualizarJornadaHabitualPorCentroTrabajo()
        {
            var result = false;

            // Makes the same comparison against the work centre's latest calendar, chosen by
            // Ejercicio, and ignores the agreement category. DatosCalendarios must not be null
            // once a work centre is set. With no work centre or no calendar the result is false.
            if (this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo != null)
            {
                var datosCalendario = this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo.DatosCalendarios
                            .OrderByDescending(x => x.Ejercicio).FirstOrDefault();
                if (datosCalendario != null)
                {
                    result = (this.FichaQueMeContiene.DatosContrato.HorasTrabajoDia.HasValue &&
                   this.FichaQueMeContiene.DatosContrato.DiasTrabajoSemana.HasValue &&
                   (this.FichaQueMeContiene.DatosContrato.HorasTrabajoDia.Value !=
                      datosCalendario.HorasTrabajo
                   || this.FichaQueMeContiene.DatosContrato.DiasTrabajoSemana.Value !=
                      datosCalendario.DiasTrabajo));
                }
            }

            return result;
        }

        /// <summary>
        /// Resets the usual working day to the category or the calendar, falling back to 8 hours
        /// and 5 days. With a positive coefficient, the daily hours are scaled by coefficient /
        /// 1000, e.g. 8 * 500 / 1000 = 4 hours, 20 weekly.
        /// </summary>
        public void ActualizarJornadaHabitual()
        {
            // Needs DatosIdentificacion, and DatosCalendarios when a work centre is set. Nothing
            // changes when there is no container or no work centre.
            if (this.FichaQueMeContiene != null && this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo != null)
            {
                // Here the latest calendar is chosen by Ejercicio, while the recalculation methods
                // order by Calendario.Anyo.
                var datosCalendario = this.FichaQueMeContiene.DatosIdentificacion.CentroTrabajo.DatosCalendarios
                    .OrderByDescending(x => x.Ejercicio).FirstOrDefault();

                // The category takes precedence, then the calendar, then fixed defaults. Example:
                // with no category and no calendar, the reference is 8 hours and 5 days.
                var horasTrabajoDia = (this.FichaQueMeContiene.DatosIdentificacion.CategoriaConvenio != null &&
                    this.FichaQueMeContiene.DatosIdentificacion.CategoriaConvenio.HorasTrabajo.HasValue)
                        ? this.FichaQueMeContiene.DatosIdentificacion.CategoriaConvenio.HorasTrabajo.Value
                        : (datosCalendario != null ? datosCalendario.HorasTrabajo : 8);

                var diasTrabajoSemana = (this.FichaQueMeContiene.DatosIdentificacion.CategoriaConvenio != null &&
                                                    this.FichaQueMeContiene.DatosIdentificacion.CategoriaConvenio.DiasTrabajo.HasValue)
                    ? this.fichaQueMeContiene.DatosIdentificacion.CategoriaConvenio.DiasTrabajo.Value
                    : (datosCalendario != null ? datosCalendario.DiasTrabajo : 5);

                // The fields are written directly, so the coefficient keeps its value and none of
                // the setters' recalculations runs here. Example: a coefficient of 750 gives 8 *
                // 750 / 1000 = 6 daily hours and 30 weekly hours, spread as 6 hours from Monday to
                // Friday.
                if (this.CoeficienteTiempoParcial != null && this.CoeficienteTiempoParcial > 0)
                {
                    this.horasTrabajoDia = (horasTrabajoDia * this.CoeficienteTiempoParcial.Value) / 1000;
                    this.diasTrabajoSemana = diasTrabajoSemana;
                    this.horasTrabajoSemana = this.horasTrabajoDia * this.diasTrabajoSemana;
                }
                else
                {
                    this.horasTrabajoDia = horasTrabajoDia;
                    this.diasTrabajoSemana = diasTrabajoSemana;
                    this.horasTrabajoSemana = this.horasTrabajoDia * this.diasTrabajoSemana;
                }
                this.NotifyOfPropertyChange(() => this.HorasTrabajoDia);
                this.NotifyOfPropertyChange(() => this.DiasTrabajoSemana);
                this.NotifyOfPropertyChange(() => this.HorasTrabajoSemana);
                // The count was just assigned from an int, so it has a value.
                var dias = this.DiasTrabajoSemana.Value;
                // With no working days, the hours passed are 0.
                // ActualizarHorasDePresencia then leaves every day at zero except for any rounding
                // adjustment.
                if (this.HorasTrabajoSemana.HasValue) this.ActualizarHorasDePresencia(dias <= 0 ? 0 : (this.HorasTrabajoSemana.Value / DiasTrabajoSemana.Value).Redondear(), this.DiasTrabajoSemana.Value);
            }
        }

        public bool EsCotizacionPorJornadasReales
        {
            get
            {
                return this.DatosContratoAfiliacion != null && this.DatosContratoAfiliacion.TipoDeCotizacionTrabajador != null
                    && this.DatosContratoAfiliacion.TipoDeCotizacionTrabajador.Value == TipoCotizacionTrabajadorEnum.CotizacionPorJornadasReales;
            }
        }

        /// <summary>
        /// Adds each non-null clause to the objects validated with this DTO.
        /// </summary>
        public override IList<BaseDtoWithTypeId<int>> ToValidate
        {
            // Adds each clause to the list that base.ToValidate returns. Bonuses and extensions
            // are not added here.
            get
            {
                var result = base.ToValidate;

                if (this.ClausulasTrabajador != null)
                {
                    foreach (var dp in this.ClausulasTrabajador)
                    {
                        if (dp == null) continue;

                        result.Add(dp);
                    }
                }

                return result;
            }
        }

        public TIPO_HUELLA TipoHuella { get; set; }

        #endregion Métodos
    }
}
