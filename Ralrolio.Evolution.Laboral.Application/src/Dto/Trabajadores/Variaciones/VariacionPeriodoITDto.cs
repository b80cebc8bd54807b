/*
 * Holds one worker's IT period variation for a given year and month as a bindable object, and
 * keeps its dates consistent while the user edits them. Most setters store the value and raise
 * NotifyOfPropertyChange. The date setters also rebuild Descripcion and check that the alta date
 * is not before the baja date; if it is, they show a message box and overwrite the date just
 * edited. Recaida decides whether FechaBajaInicial follows FechaBaja and drives
 * MostrarFechaBajaInicial. The parameterized constructor writes fields directly, so none of these
 * cascades run during construction.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones {
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
    using Domain.Entities.Trabajadores.Variaciones;
    using Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
    using DocumentosINSS;
    using Ralrolio.Core.Presentation.Helpers;
    using System.Linq.Expressions;

    /// <summary>
    /// Besides its own fields, the class relies on the base type for Anyo, Mes, Descripcion, the
    /// string indexer used by HasError, NotifyCollectionChanged and the base change tracking.
    /// </summary>
    [MapFrom(typeof(VariacionPeriodoIT))]
    public class VariacionPeriodoITDto : VariacionBaseDto {

        /// <summary>
        /// Only the constructors write these fields directly. Everywhere else they change through
        /// the properties below, which raise notifications and run the date checks.
        /// </summary>
        private TipoSituacionPeriodoEnum tipo;
        private DateTime fechaBaja;
        private DateTime? fechaBajaInicial;
        private DateTime? fechaAlta;
        private bool? recaida;
        private bool? sinPrestacion;
        private bool? pagoDirecto;
        private bool? hospitalizacion;
        private decimal? porcentajeITParcial;
        private decimal? importeIndemnizacionEmpresa;
        private decimal? importeIndemnizacionINSS;
        private decimal? importeIndemnizacionINSS75;
        private decimal? importeGarantiaITEmpresa;
        private decimal? baseCotizacionContingenciasComunes;
        private decimal? baseRegDiariaDeEnfermedad;
        private decimal? baseRegDiariaDeAccidenteTrabajo;
        private decimal? baseRegDiariaHorasExtras;
        private decimal? baseRegDiariaPrestacion;
        private decimal? baseCotizacioncontingenciasGenerales;
        private int? numDiasDeCotizacion;
        private int? numDiasCotizacionPorJornadasReales;
        private int? numDiasAlCeroPorciento;
        private int? numDiasAl60PorcientoEmpresa;
        private int? numDiasAl60PorcientoINSS;
        private int? numDiasAl75PorcientoINSS;
        private AccionINSSEnum tipoParte;
        private DatosParteAccidenteDto parteAccidente;
        private ObservableCollection<FDIDto> documentosINSS;
        private bool mostrarFechaBajaInicial;

        /// <summary>
        /// Sets the four flags to false and creates an empty document collection. The other
        /// constructor does neither, so there the flags and DocumentosINSS start as null.
        /// </summary>
        public VariacionPeriodoITDto() {
            this.recaida = false;
            this.sinPrestacion = false;
            this.pagoDirecto = false;
            this.hospitalizacion = false;
            this.DocumentosINSS = new ObservableCollection<FDIDto>();
            // The handler is attached to this particular collection instance. Assigning a new
            // collection through DocumentosINSS does not move it.
            this.DocumentosINSS.CollectionChanged += this.NotifyCollectionChanged;
        }

        /// <summary>
        /// Each value goes straight into its field, so no change notification, ValidarFechaAlta or
        /// ValidarFechaBaja runs. An alta earlier than the baja is stored as given.
        /// </summary>
        public VariacionPeriodoITDto(int anyo, int mes, Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.TipoSituacionPeriodoEnum tipo, DateTime fechaBaja, bool hospitalizacion, DateTime? fechaAlta)
            : base(anyo, mes) {
            this.tipo = tipo;
            this.fechaBaja = fechaBaja;
            // The initial baja starts equal to the baja, the same value the FechaBaja setter
            // copies in when there is no relapse.
            this.fechaBajaInicial = fechaBaja;
            this.fechaAlta = fechaAlta;
            this.hospitalizacion = hospitalizacion;
            // Builds Descripcion once from the raw fields. Later changes to Tipo, FechaBaja or
            // FechaAlta rebuild it through their setters.
            this.ActualizarDescripcion();
        }

        public AccionINSSEnum TipoParte {
            get {
                return this.tipoParte;
            }
            set {
                if (value != this.tipoParte)
                    this.tipoParte = value;
                // Unlike the other setters, this notification is raised on every assignment, even
                // when the value is unchanged.
                this.NotifyOfPropertyChange(() => this.TipoParte);
            }
        }

        /// <summary>
        /// Builds Descripcion from the translated label of Tipo, then " baja: " with the baja date,
        /// then " alta: " with the alta date only when one is set. With no alta date the text stops
        /// after the baja date.
        /// </summary>
        public void ActualizarDescripcion() {
            var builder = new StringBuilder();
            var label = ResourceProviderFactory.TranslateLabel(this.Tipo.ToString());
            builder.Append(label);
            // In the "dd/MM/yyyy" pattern, '/' is replaced by the current culture's date
            // separator, so the exact text depends on the culture.
            builder.AppendFormat(" baja: {0}", this.FechaBaja.ToString("dd/MM/yyyy"));
            if (this.FechaAlta.HasValue)
                builder.AppendFormat(" alta: {0}", this.FechaAlta.Value.ToString("dd/MM/yyyy"));

            this.Descripcion = builder.ToString();
        }

        public DatosParteAccidenteDto ParteAccidente {
            get {
                return this.parteAccidente;
            }
            set {
                // The comparison is by reference, so assigning a different instance with equal
                // contents still notifies.
                if (ReferenceEquals(this.parteAccidente, value))
                    return;
                this.parteAccidente = value;
                this.NotifyOfPropertyChange(() => this.ParteAccidente);
            }
        }

        public TipoSituacionPeriodoEnum Tipo {
            get {
                return this.tipo;
            }
            set {
                if (value != this.tipo) {
                    this.tipo = value;
                    this.NotifyOfPropertyChange(() => this.Tipo);
                    // TipoDescripcion is computed from Tipo, so it is announced here because it
                    // has no setter of its own.
                    this.NotifyOfPropertyChange(() => this.TipoDescripcion);
                    this.ActualizarDescripcion();
                    // Moving to either of these two types resets both PagoDirecto and
                    // SinPrestacion to false through their setters, which notify only if a flag
                    // was not already false.
                    if (this.tipo == TipoSituacionPeriodoEnum.IT_PAGO_DIRECTO || this.tipo == TipoSituacionPeriodoEnum.IT_SIN_PRESTACION) {
                        this.PagoDirecto = false;
                        this.SinPrestacion = false;
                    }
                }
            }
        }

        /// <summary>
        /// Read-only. It is recomputed on every read from the current Tipo, with the same label
        /// that ActualizarDescripcion uses.
        /// </summary>
        public string TipoDescripcion {
            get {
                return ResourceProviderFactory.TranslateLabel(this.Tipo.ToString());
            }
        }

        public DateTime? FechaAlta {
            get {
                return this.fechaAlta;
            }
            set {
                if (this.fechaAlta != value) {
                    this.fechaAlta = value;
                    this.NotifyOfPropertyChange(() => this.FechaAlta);
                    // The description is rebuilt before validation. If ValidarFechaAlta corrects
                    // the date, the nested setter call rebuilds it again.
                    this.ActualizarDescripcion();
                    // If the new alta is before FechaBaja, the correction sets FechaAlta to
                    // FechaBaja, which re-enters this setter once; there the check passes because
                    // the dates are equal.
                    this.ValidarFechaAlta();
                }
            }
        }

        public DateTime FechaBaja {
            get {
                return this.fechaBaja;
            }
            set {
                if (this.fechaBaja != value) {
                    this.fechaBaja = value;
                    this.NotifyOfPropertyChange(() => this.FechaBaja);
                    this.ActualizarDescripcion();
                    // If FechaAlta is before the new baja, ValidarFechaBaja sets FechaBaja back to
                    // FechaAlta through this setter, so a nested pass runs before the lines below
                    // continue.
                    this.ValidarFechaBaja();
                    // With Recaida null or false, the assigned value is passed on to
                    // FechaBajaInicial, whose setter can still refuse it. With Recaida true,
                    // FechaBajaInicial is left alone and is not rechecked against the new baja.
                    if (!this.Recaida.HasValue || (this.Recaida.HasValue && !this.Recaida.Value))
                        this.FechaBajaInicial = value;
                }
            }
        }

        public bool? Recaida {
            get {
                return this.recaida;
            }
            set {
                // Runs only on a real change, so for example null to false does trigger the logic
                // below.
                if (this.recaida == value)
                    return;
                this.recaida = value;
                this.NotifyOfPropertyChange(() => this.Recaida);
                // Setting null changes neither MostrarFechaBajaInicial nor FechaBajaInicial. true
                // shows the initial baja field, and false hides it and resets it to the current
                // FechaBaja.
                if (value.HasValue) {
                    this.MostrarFechaBajaInicial = value.Value;
                    if (!value.Value)
                        this.FechaBajaInicial = this.FechaBaja;
                }
            }
        }

        public DateTime? FechaBajaInicial {
            get {
                return this.fechaBajaInicial;
            }
            set {
                // Null is accepted without any check. Only non-null values are compared against
                // FechaBaja.
                if (this.fechaBajaInicial == value)
                    return;
                if (value.HasValue) {
                    // Both sides go through StartOfDay before the comparison, so only a value that
                    // falls after FechaBaja in that sense is refused.
                    if (value.HasValue && value.Value.StartOfDay() > this.FechaBaja.StartOfDay()) {
                        DisplayMessagesHelper.ShowMessageBox(ResourceProviderFactory.TranslateLabel("MantenimientoPeriodosIT"), ResourceProviderFactory.TranslateLabel("PeriodosITBajaInicialMayorQBaja"));
                        // A refused value leaves the field unchanged and raises no notification.
                        // The only feedback is the message box.
                        return;
                    }
                }
                this.fechaBajaInicial = value;
                this.NotifyOfPropertyChange(() => this.FechaBajaInicial);
            }
        }

        public bool? SinPrestacion {
            get {
                return this.sinPrestacion;
            }
            set {
                // Comparing bool? values with == treats null as equal only to null, so changing
                // between null and false counts as a change and notifies.
                if (value == this.sinPrestacion)
                    return;
                this.sinPrestacion = value;
                this.NotifyOfPropertyChange(() => this.SinPrestacion);
            }
        }

        public bool? PagoDirecto {
            get {
                return this.pagoDirecto;
            }
            set {
                if (value == this.pagoDirecto)
                    return;
                this.pagoDirecto = value;
                this.NotifyOfPropertyChange(() => this.PagoDirecto);
            }
        }

        public bool? Hospitalizacion {
            get {
                return this.hospitalizacion;
            }
            set {
                if (value == this.hospitalizacion)
                    return;
                this.hospitalizacion = value;
                this.NotifyOfPropertyChange(() => this.Hospitalizacion);
            }
        }

        public decimal? PorcentajeITParcial {
            get {
                return this.porcentajeITParcial;
            }
            set {
                // decimal equality ignores scale, so assigning 5.00 when 5.0 is stored is treated
                // as no change and raises no notification. The importe and base properties below
                // follow the same rule.
                if (value == this.porcentajeITParcial)
                    return;
                this.porcentajeITParcial = value;
                this.NotifyOfPropertyChange(() => this.PorcentajeITParcial);
            }
        }

        public int? NumDiasDeCotizacion {
            get {
                return this.numDiasDeCotizacion;
            }
            set {
                // int? equality: null equals only null, and any two non-null values compare by
                // number. The other day-count properties behave the same way.
                if (this.numDiasDeCotizacion == value)
                    return;
                this.numDiasDeCotizacion = value;
                this.NotifyOfPropertyChange(() => this.NumDiasDeCotizacion);
            }
        }

        public int? NumDiasCotizacionPorJornadasReales {
            get {
                return this.numDiasCotizacionPorJornadasReales;
            }
            set {
                if (this.numDiasCotizacionPorJornadasReales == value)
                    return;
                this.numDiasCotizacionPorJornadasReales = value;
                this.NotifyOfPropertyChange(() => this.NumDiasCotizacionPorJornadasReales);
            }
        }

        public int? NumDiasAlCeroPorciento {
            get {
                return this.numDiasAlCeroPorciento;
            }
            set {
                if (this.numDiasAlCeroPorciento == value)
                    return;
                this.numDiasAlCeroPorciento = value;
                this.NotifyOfPropertyChange(() => this.NumDiasAlCeroPorciento);
            }
        }

        public int? NumDiasAl60PorcientoEmpresa {
            get {
                return this.numDiasAl60PorcientoEmpresa;
            }
            set {
                if (this.numDiasAl60PorcientoEmpresa == value)
                    return;
                this.numDiasAl60PorcientoEmpresa = value;
                this.NotifyOfPropertyChange(() => this.NumDiasAl60PorcientoEmpresa);
            }
        }

        public int? NumDiasAl60PorcientoINSS {
            get {
                return this.numDiasAl60PorcientoINSS;
            }
            set {
                if (this.numDiasAl60PorcientoINSS == value)
                    return;
                this.numDiasAl60PorcientoINSS = value;
                this.NotifyOfPropertyChange(() => this.NumDiasAl60PorcientoINSS);
            }
        }

        public int? NumDiasAl75PorcientoINSS {
            get {
                return this.numDiasAl75PorcientoINSS;
            }
            set {
                if (this.numDiasAl75PorcientoINSS == value)
                    return;
                this.numDiasAl75PorcientoINSS = value;
                this.NotifyOfPropertyChange(() => this.NumDiasAl75PorcientoINSS);
            }
        }

        public decimal? ImporteIndemnizacionEmpresa {
            get {
                return this.importeIndemnizacionEmpresa;
            }
            set {
                if (this.importeIndemnizacionEmpresa == value)
                    return;
                this.importeIndemnizacionEmpresa = value;
                this.NotifyOfPropertyChange(() => this.ImporteIndemnizacionEmpresa);
            }
        }

        public decimal? ImporteIndemnizacionINSS {
            get {
                return this.importeIndemnizacionINSS;
            }
            set {
                if (this.importeIndemnizacionINSS == value)
                    return;
                this.importeIndemnizacionINSS = value;
                this.NotifyOfPropertyChange(() => this.ImporteIndemnizacionINSS);
            }
        }

        public decimal? ImporteIndemnizacionINSS75 {
            get {
                return this.importeIndemnizacionINSS75;
            }
            set {
                if (this.importeIndemnizacionINSS75 == value)
                    return;
                this.importeIndemnizacionINSS75 = value;
                this.NotifyOfPropertyChange(() => this.ImporteIndemnizacionINSS75);
            }
        }

        public decimal? ImporteGarantiaITEmpresa {
            get {
                return this.importeGarantiaITEmpresa;
            }
            set {
                if (this.importeGarantiaITEmpresa == value)
                    return;
                this.importeGarantiaITEmpresa = value;
                this.NotifyOfPropertyChange(() => this.ImporteGarantiaITEmpresa);
            }
        }

        public decimal? BaseCotizacionContingenciasComunes {
            get {
                return this.baseCotizacionContingenciasComunes;
            }
            set {
                if (this.baseCotizacionContingenciasComunes == value)
                    return;
                this.baseCotizacionContingenciasComunes = value;
                this.NotifyOfPropertyChange(() => this.BaseCotizacionContingenciasComunes);
            }
        }

        public decimal? BaseCotizacioncontingenciasGenerales {
            get {
                return this.baseCotizacioncontingenciasGenerales;
            }
            set {
                if (this.baseCotizacioncontingenciasGenerales == value)
                    return;
                this.baseCotizacioncontingenciasGenerales = value;
                this.NotifyOfPropertyChange(() => this.BaseCotizacioncontingenciasGenerales);
            }
        }

        public decimal? BaseRegDiariaDeEnfermedad {
            get {
                return this.baseRegDiariaDeEnfermedad;
            }
            set {
                if (this.baseRegDiariaDeEnfermedad == value)
                    return;
                this.baseRegDiariaDeEnfermedad = value;
                this.NotifyOfPropertyChange(() => this.BaseRegDiariaDeEnfermedad);
            }
        }

        public decimal? BaseRegDiariaDeAccidenteTrabajo {
            get {
                return this.baseRegDiariaDeAccidenteTrabajo;
            }
            set {
                if (this.baseRegDiariaDeAccidenteTrabajo == value)
                    return;
                this.baseRegDiariaDeAccidenteTrabajo = value;
                this.NotifyOfPropertyChange(() => this.BaseRegDiariaDeAccidenteTrabajo);
            }
        }

        public decimal? BaseRegDiariaHorasExtras {
            get {
                return this.baseRegDiariaHorasExtras;
            }
            set {
                if (this.baseRegDiariaHorasExtras == value)
                    return;
                this.baseRegDiariaHorasExtras = value;
                this.NotifyOfPropertyChange(() => this.BaseRegDiariaHorasExtras);
            }
        }

        public decimal? BaseRegDiariaPrestacion {
            get {
                return this.baseRegDiariaPrestacion;
            }
            set {
                if (this.baseRegDiariaPrestacion == value)
                    return;
                this.baseRegDiariaPrestacion = value;
                this.NotifyOfPropertyChange(() => this.BaseRegDiariaPrestacion);
            }
        }

        public ObservableCollection<FDIDto> DocumentosINSS {
            get {
                return this.documentosINSS;
            }
            set {
                // For this collection type, == compares references, so only a different instance
                // gets past this check.
                if (value == this.documentosINSS)
                    return;
                // Only the reference and the notification change here. CollectionChanged on the
                // new collection is not subscribed.
                this.documentosINSS = value;
                this.NotifyOfPropertyChange(() => this.DocumentosINSS);
            }
        }

        public bool MostrarFechaBajaInicial
        {
            get => this.mostrarFechaBajaInicial;
            set
            {
                // Changed by the Recaida setter whenever Recaida becomes true or false.
                if (this.mostrarFechaBajaInicial == value)
                    return;

                this.mostrarFechaBajaInicial = value;
                this.NotifyOfPropertyChange(() => this.MostrarFechaBajaInicial);
            }
        }

        public DateTime MinFecha {
            get {
                // Midnight on day 1 of the variation's month. The DateTime constructor throws
                // ArgumentOutOfRangeException if Mes is outside 1 to 12 or Anyo is outside the
                // supported range.
                return new DateTime(this.Anyo, this.Mes, 1);
            }
        }

        public DateTime MaxFecha {
            get {
                var fecha = this.MinFecha;
                fecha = fecha.AddMonths(1);
                // One month past MinFecha, minus one second, gives the last whole second of the
                // month. For Mes 2 in a leap year that is day 29 at 23:59:59. A time with a
                // fraction of a second after that point is greater than MaxFecha.
                return fecha.AddSeconds(-1);
            }
        }

        private void ValidarFechaBaja() {
            // Called after a baja change. When the alta is earlier, the baja is moved back to the
            // alta, not the other way round.
            if (this.FechaAlta.HasValue && this.FechaAlta.Value < this.FechaBaja) {
                DisplayMessagesHelper.ShowMessageBox(ResourceProviderFactory.TranslateLabel("MantenimientoPeriodosIT"), ResourceProviderFactory.TranslateLabel("PeriodosITAltaMenorBaja"));
                // Goes through the FechaBaja setter, so notification, the description rebuild,
                // this check and the FechaBajaInicial update all run again for the corrected
                // value.
                this.FechaBaja = this.FechaAlta.Value;
            }
        }

        private void ValidarFechaAlta() {
            // Called after an alta change. Same test as ValidarFechaBaja, but here the alta is
            // corrected up to the baja.
            if (this.FechaAlta.HasValue && this.FechaAlta.Value < this.FechaBaja) {
                DisplayMessagesHelper.ShowMessageBox(ResourceProviderFactory.TranslateLabel("MantenimientoPeriodosIT"), ResourceProviderFactory.TranslateLabel("PeriodosITAltaMenorBaja"));
                this.FechaAlta = this.FechaBaja;
            }
        }

        public override string ToString() {
            // Produces the translated Tipo label followed by Mes and Anyo without zero padding.
            // For example, Mes 3 and Anyo 2025 give "<label> - 3/2025".
            return string.Format("{0} - {1}/{2}", ResourceProviderFactory.TranslateLabel(this.Tipo.ToString()), this.Mes, this.Anyo);
        }

        public override bool AggregatesHasChanges {
            get {
                // A null DocumentosINSS, which is possible after the parameterized constructor, or
                // an empty one adds nothing, so the result then depends on the base alone.
                return base.AggregatesHasChanges || (this.DocumentosINSS != null && this.DocumentosINSS.Any(x => x.HasChangesWithAggregates));
            }
        }

        /// <summary>
        /// True when the property has a validation message.
        /// </summary>
        public bool HasError(string propertyName)
        {
            // A null message and an empty message both count as no error.
            return !string.IsNullOrEmpty(this[propertyName]);
        }
    }
}
