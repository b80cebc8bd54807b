/*
 * Holds one tax declaration for a screen to show and edit: the taxpayer's identity, year, sequence
 * and period, filing flags, payment details, contact details and a status object. Most setters
 * compare the new value with the stored one and call the base class's NotifyOfPropertyChange only
 * when they differ, so assigning the same value again raises nothing. Some values are derived
 * rather than stored. Icono picks a status image from the flags on Estado, and the Estado setter
 * announces Icono along with itself. Switching Sustitutiva on clears Complementaria.
 * GetNombreCompleto builds a display name on demand from Nombre and Apellidos, apart from the
 * stored NombreCompleto.
 */
using System;

using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Application.Dto.Base;

using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;

using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Application.Dto.Declaraciones
{
    /// <summary>
    /// Mapped from Declaracion. Most setters notify only on a real change; the flags after Estado
    /// are plain fields.
    /// </summary>
    [MapFrom(typeof(Declaracion))]
    public class DeclaracionDto : BaseDto
    {
        #region Propiedades

        /// <summary>
        /// String fields start as null until a setter assigns them, so a bound control first sees
        /// null rather than an empty string.
        /// </summary>
        private string nifCif;
        private string nombre;
        private string apellidos;
        /// <summary>
        /// Ejercicio and NumeroSecuencia default to 0 until they are set. The class does not check
        /// their range.
        /// </summary>
        private int ejercicio;
        private int numeroSecuencia;
        private TipoPeriodoDto periodo;
        private bool complementaria;
        private string justificante;
        private string _IBAN;
        private bool domiciliacion;
        private bool ingreso;
        private bool cuentaCorrienteTributaria;
        private bool negativa;
        /// <summary>
        /// periodo and estado are object references that stay null until assigned; EstadoStr and
        /// Icono both test Estado for null before reading it.
        /// </summary>
        private EstadoDeclaracionDto estado;
        /// <summary>
        /// Resumen is a decimal so that amounts keep exact cents.
        /// </summary>
        private decimal resumen;
        private string nombrePersonaContacto;
        private string telefonoPersonaContacto;
        private string emailPersonaContacto;
        private bool sustitutiva;
        private string nombreCompleto;
        /// <summary>
        /// This field has no change notification, so the screen will not follow updates made in
        /// code.
        /// </summary>
        private EAgenciaTributariaPresentacionIrpf agenciaTributariaPresentacionIrpf;
        private string justificanteDeclaracionAnterior;
        private bool generada;
        private bool anteriormenteGenerada;
        private string errorDeclaracion;
        private string urlPdf;

        #endregion

        #region Constructores

        /// <summary>
        /// The constructor adds nothing to the base one, so every field holds its type default:
        /// null for strings and references, false for flags, 0 for numbers, and the zero value of
        /// EAgenciaTributariaPresentacionIrpf.
        /// </summary>
        public DeclaracionDto() : base()
        {
        }

        #endregion

        #region Propiedades públicas

        public string NifCif
        {
            get
            {
                return this.nifCif;
            }
            set
            {
                // String != compares contents, so assigning an equal string raises nothing, while
                // null and an empty string count as different and do notify.
                if (value != this.nifCif)
                {
                    this.nifCif = value;
                    // The property name is passed as a string literal, so renaming the property
                    // means updating this text as well, or listeners keyed on the new name will
                    // miss the change.
                    this.NotifyOfPropertyChange("NifCif");
                }
            }
        }

        public string Nombre
        {
            get
            {
                return this.nombre;
            }
            set
            {
                if (value != this.nombre)
                {
                    this.nombre = value;
                    this.NotifyOfPropertyChange("Nombre");
                }
            }
        }

        public string Apellidos
        {
            get
            {
                return this.apellidos;
            }
            set
            {
                if (value != this.apellidos)
                {
                    this.apellidos = value;
                    this.NotifyOfPropertyChange("Apellidos");
                }
            }
        }

        public int Ejercicio
        {
            get
            {
                return this.ejercicio;
            }
            set
            {
                // Setting the same year again, such as 2023 over 2023, is filtered here and raises
                // no notification.
                if (value != this.ejercicio)
                {
                    this.ejercicio = value;
                    this.NotifyOfPropertyChange("Ejercicio");
                }
            }
        }

        public int NumeroSecuencia
        {
            get
            {
                return this.numeroSecuencia;
            }
            set
            {
                if (value != this.numeroSecuencia)
                {
                    this.numeroSecuencia = value;
                    this.NotifyOfPropertyChange("NumeroSecuencia");
                }
            }
        }

        public TipoPeriodoDto Periodo
        {
            get
            {
                return this.periodo;
            }
            set
            {
                // Periodo is compared by reference, so a different but equal instance still raises
                // the change.
                if (value != this.periodo)
                {
                    this.periodo = value;
                    this.NotifyOfPropertyChange("Periodo");
                }
            }
        }

        public bool Complementaria
        {
            get
            {
                return this.complementaria;
            }
            set
            {
                // The Sustitutiva setter also writes this property, so a clear made there passes
                // through this same check and raises Complementaria's own notification only if it
                // was true.
                if (value != this.complementaria)
                {
                    this.complementaria = value;
                    this.NotifyOfPropertyChange("Complementaria");
                }
            }
        }

        public string Justificante
        {
            get
            {
                return this.justificante;
            }
            set
            {
                if (value != this.justificante)
                {
                    this.justificante = value;
                    this.NotifyOfPropertyChange("Justificante");
                }
            }
        }

        public string IBAN
        {
            get { return this._IBAN; }
            set
            {
                if (value != this._IBAN)
                {
                    this._IBAN = value;
                    this.NotifyOfPropertyChange("IBAN");
                }
            }
        }

        /// <summary>
        /// Domiciliacion, Ingreso, CuentaCorrienteTributaria and Negativa are independent: setting
        /// one changes none of the others.
        /// </summary>
        public bool Domiciliacion
        {
            get
            {
                return this.domiciliacion;
            }
            set
            {
                if (value != this.domiciliacion)
                {
                    this.domiciliacion = value;
                    this.NotifyOfPropertyChange("Domiciliacion");
                }
            }
        }

        public bool Ingreso
        {
            get
            {
                return this.ingreso;
            }
            set
            {
                if (value != this.ingreso)
                {
                    this.ingreso = value;
                    this.NotifyOfPropertyChange("Ingreso");
                }
            }
        }

        public bool CuentaCorrienteTributaria
        {
            get
            {
                return this.cuentaCorrienteTributaria;
            }
            set
            {
                if (value != this.cuentaCorrienteTributaria)
                {
                    this.cuentaCorrienteTributaria = value;
                    this.NotifyOfPropertyChange("CuentaCorrienteTributaria");
                }
            }
        }

        public bool Negativa
        {
            get
            {
                return this.negativa;
            }
            set
            {
                if (value != this.negativa)
                {
                    this.negativa = value;
                    this.NotifyOfPropertyChange("Negativa");
                }
            }
        }

        public EstadoDeclaracionDto Estado
        {
            get
            {
                return this.estado;
            }
            set
            {
                // Estado is compared by reference. A new instance always notifies, even if its
                // flags are identical.
                if (value != this.estado)
                {
                    this.estado = value;
                    // Estado is announced before Icono, and the new estado is already stored, so a
                    // listener reacting to Icono reads the updated status.
                    this.NotifyOfPropertyChange("Estado");
                    // Icono is derived from Estado, so it must be re-notified here or the status
                    // image would stay stale.
                    this.NotifyOfPropertyChange(() => this.Icono);
                }
            }
        }

        /// <summary>
        /// This reads Estado directly and is not notified when Estado changes.
        /// </summary>
        public string EstadoStr
        {
            get
            {
                // With no Estado the text is an empty string rather than null; otherwise it is
                // whatever Estado's ToString returns.
                return Estado != null ? Estado.ToString() : string.Empty;
            }
        }

        public EAgenciaTributariaPresentacionIrpf AgenciaTributariaPresentacionIrpf
        {
            get
            {
                return agenciaTributariaPresentacionIrpf;
            }
            set
            {
                // The value is stored unconditionally, with no comparison against the old one.
                agenciaTributariaPresentacionIrpf = value;
            }
        }

        /// <summary>
        /// Resumen is virtual so that a subclass can compute the amount differently.
        /// </summary>
        public virtual decimal Resumen
        {
            get
            {
                return this.resumen;
            }
            set
            {
                // Decimal equality ignores scale, so replacing 10.0m with 10.00m counts as no
                // change and raises nothing.
                if (value != this.resumen)
                {
                    this.resumen = value;
                    this.NotifyOfPropertyChange("Resumen");
                }
            }
        }

        public string Icono
        {
            get
            {
                // Falls back to the SD image when there is no Estado or no flag is set.
                string retorno = @"pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/SD.png";

                // The flag checks run in a fixed order and each true flag overwrites the earlier
                // choice, so the last true flag wins. With SD and FT both set the result is
                // FT.png, and NP, checked last, overrides every other flag.
                if (Estado != null)
                {
                    // Each path is a WPF pack URI into the Images folder of the
                    // Ralrolio.Evolution.Presentation assembly, so these images must exist as
                    // resources there.
                    if (Estado.SD) retorno = @"pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/SD.png";
                    if (Estado.CD) retorno = @"pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/CD.png";
                    if (Estado.RA) retorno = @"pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/RA.png";
                    if (Estado.IM) retorno = @"pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/IM.png";
                    if (Estado.FT) retorno = @"pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/FT.png";
                    if (Estado.EC) retorno = @"pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/EC.png";
                    if (Estado.PT) retorno = @"pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/PT.png";
                    if (Estado.NP) retorno = @"pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/NP.png";
                }

                // Icono has no field and no setter and is recomputed on every read. Its change is
                // announced only from the Estado setter, so flags changed in place on the same
                // Estado instance are not announced.
                return retorno;
            }
        }

        public string NombrePersonaContacto
        {
            get
            {
                return this.nombrePersonaContacto;
            }
            set
            {
                if (value != this.nombrePersonaContacto)
                {
                    this.nombrePersonaContacto = value;
                    this.NotifyOfPropertyChange("NombrePersonaContacto");
                }
            }
        }

        public string TelefonoPersonaContacto
        {
            get
            {
                return this.telefonoPersonaContacto;
            }
            set
            {
                if (value != this.telefonoPersonaContacto)
                {
                    this.telefonoPersonaContacto = value;
                    this.NotifyOfPropertyChange("TelefonoPersonaContacto");
                }
            }
        }

        public string EmailPersonaContacto
        {
            get
            {
                return this.emailPersonaContacto;
            }
            set
            {
                if (value != this.emailPersonaContacto)
                {
                    this.emailPersonaContacto = value;
                    this.NotifyOfPropertyChange("EmailPersonaContacto");
                }
            }
        }

        public bool Sustitutiva
        {
            get
            {
                return this.sustitutiva;
            }
            set
            {
                // A repeated true is filtered here, so Complementaria is cleared only when
                // Sustitutiva really goes from false to true.
                if (value != this.sustitutiva)
                {
                    this.sustitutiva = value;
                    this.NotifyOfPropertyChange("Sustitutiva");

                    // A substitute declaration cannot also be complementary, so setting this
                    // clears Complementaria, which raises its own notification. Clearing
                    // Sustitutiva leaves Complementaria as it is.
                    if (value) this.Complementaria = false;
                }
            }
        }

        /// <summary>
        /// NombreCompleto is stored separately and is not rebuilt when Nombre or Apellidos change;
        /// GetNombreCompleto computes it on demand.
        /// </summary>
        public string NombreCompleto
        {
            get
            {
                return nombreCompleto;
            }
            set
            {
                // Nothing in this class copies GetNombreCompleto into this property, so a caller
                // must set it for the two to agree.
                if (value != nombreCompleto)
                {
                    nombreCompleto = value;
                    this.NotifyOfPropertyChange("NombreCompleto");
                }
            }
        }

        /// <summary>
        /// The fields from here on are plain storage with no notification. Bound controls will not
        /// see changes made after binding.
        /// </summary>
        public string JustificanteDeclaracionAnterior
        {
            get
            {
                return justificanteDeclaracionAnterior;
            }
            set
            {
                justificanteDeclaracionAnterior = value;
            }
        }

        public bool Generada
        {
            get
            {
                return generada;
            }
            set
            {
                // Generada and AnteriormenteGenerada are separate flags; setting one leaves the
                // other as it is.
                generada = value;
            }
        }

        public bool AnteriormenteGenerada
        {
            get
            {
                return anteriormenteGenerada;
            }
            set
            {
                anteriormenteGenerada = value;
            }
        }

        public string ErrorDeclaracion
        {
            get
            {
                return errorDeclaracion;
            }
            set
            {
                errorDeclaracion = value;
            }
        }

        public string UrlPdf
        {
            get
            {
                return urlPdf;
            }
            set
            {
                urlPdf = value;
            }
        }

        /// <summary>
        /// The tax id of whoever files the return, whose certificate signs the filing.
        /// </summary>
        public string CifPresentador { get; set; }

        #endregion

        #region Métodos públicos

        /// <summary>
        /// Builds the display name from trimmed parts. "  Ana " and " Ruiz" give "Ana Ruiz", and an
        /// empty Nombre with Apellidos "Ruiz" gives "Ruiz". When both are blank the result is
        /// empty.
        /// </summary>
        public string GetNombreCompleto()
        {
            // The result starts empty, so when both parts are blank an empty string is returned,
            // never null.
            string retorno = string.Empty;

            // Nombre and Apellidos must both be non-null, because Trim is called on each before
            // any emptiness test. Values made only of whitespace trim to empty and count as blank.
            // With Nombre "Ana" and Apellidos "   ", the surname trims to empty, so no separating
            // space is added and the result is "Ana".
            if (!string.IsNullOrEmpty(this.Nombre.Trim()))
                retorno = this.Nombre.Trim() + (!string.IsNullOrEmpty(this.Apellidos.Trim()) ? " " + this.Apellidos.Trim() : string.Empty);
            else 
                if (!string.IsNullOrEmpty(this.Apellidos.Trim()))
                retorno = this.Apellidos.Trim();

            return retorno;
        }

        #endregion
    }
}
