/*
 * Carries one company as a row of a listing, with its identity and contact fields, its centres,
 * bank account, Modelo flags, leave date, submission state and a declaration's state and result.
 * Most setters store the value and call NotifyOfPropertyChange only when it differs from the
 * stored one, while some plain properties just store it. Several read-only properties are worked
 * out again on every read from the stored fields: a padded code for sorting, letter codes from the
 * Modelo flags, a block flag from the centres, two leave checks from FechaBaja and an icon from
 * Estado. These derived properties send no notification of their own, so a view shows new values
 * only when it reads them again.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class EmpresaLaboralListadoDto : BaseDto
    {
        /// <summary>
        /// Writing this public field directly skips the NotifyOfPropertyChange call that the
        /// IsSelected setter makes.
        /// </summary>
        public bool isSelected;
        /// <summary>
        /// The setter compares before storing, so assigning true twice in a row raises a single
        /// notification.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                if (value != isSelected)
                {
                    isSelected = value;
                    this.NotifyOfPropertyChange("IsSelected");
                }
            }
        }

        private string codigoEmpresa;
        public string CodigoEmpresa
        {
            get
            {
                return codigoEmpresa;
            }
            set
            {
                if (codigoEmpresa != value)
                {
                    codigoEmpresa = value;
                    this.NotifyOfPropertyChange("CodigoEmpresa");
                }
            }
        }

        /// <summary>
        /// Left-pads the code with spaces to eight characters, so that ordinal text sorting follows
        /// the number: "42" becomes "      42" and sorts before "     100". Codes of eight or more
        /// characters come back unchanged.
        /// </summary>
        public string CodigoEmpresaSorted
        {
            get
            {
                // Reads the backing field directly, so CodigoEmpresa must be set before this
                // property is read; PadLeft cannot be called on a null string.
                return codigoEmpresa.PadLeft(8, ' ');
            }
        }

        private string nifCif;
        public string NifCif
        {
            get
            {
                return nifCif;
            }
            set
            {
                if (nifCif != value)
                {
                    nifCif = value;
                    this.NotifyOfPropertyChange("NifCif");
                }
            }
        }

        private string nombreEmpresa;

        public string NombreEmpresa
        {
            get
            {
                return nombreEmpresa;
            }
            set
            {
                if (value != nombreEmpresa)
                {
                    nombreEmpresa = value;
                    this.NotifyOfPropertyChange("NombreEmpresa");
                }
            }
        }

        private string domicilioFiscal;

        /// <summary>
        /// Plain stored value: the setter raises no change notification, unlike NifCif or
        /// NombreEmpresa.
        /// </summary>
        public string DomicilioFiscal
        {
            get { return domicilioFiscal; }
            set { domicilioFiscal = value; }
        }


        private int idEmpresaOriginal;
        public int IdEmpresaOriginal
        {
            get
            {
                return idEmpresaOriginal;
            }
            set
            {
                if (value != idEmpresaOriginal)
                {
                    idEmpresaOriginal = value;
                    this.NotifyOfPropertyChange("IdEmpresaOriginal");
                }
            }
        }

        /// <summary>
        /// Replacing the collection raises no notification, and HasAnyBlock is worked out from
        /// whatever collection is stored when it is read.
        /// </summary>
        private ObservableCollection<CentroListadoDto> centros;

        public ObservableCollection<CentroListadoDto> Centros
        {
            get { return centros; }
            set { centros = value; }
        }

        private AgenciaTributariaPresentacionIrpfDto agenciaTributariaPresentacionIrpf;

        public AgenciaTributariaPresentacionIrpfDto AgenciaTributariaPresentacionIrpf
        {
            get { return agenciaTributariaPresentacionIrpf; }
            set
            {
                if (value != agenciaTributariaPresentacionIrpf)
                {
                    agenciaTributariaPresentacionIrpf = value;
                    this.NotifyOfPropertyChange("AgenciaTributariaPresentacionIrpf");
                }
            }
        }

        /// <summary>
        /// False when Centros is null or empty; otherwise true as soon as one centre has BloqueoId
        /// above zero. With centres whose BloqueoId values are 0, 0 and 3, the result is true.
        /// </summary>
        public bool HasAnyBlock
        {
            get
            {
                if (Centros == null)
                    return false;
                else
                    return Centros.Where(x => x.BloqueoId > 0).Count() > 0;
            }
        }

        /// <summary>
        /// Joins code and name with a dash, for example "001 - Acme"; a null part is formatted as
        /// an empty string, giving " - Acme".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", CodigoEmpresa, NombreEmpresa);
        }

        /// <summary>
        /// Defaults to false; the setter notifies only when the value flips.
        /// </summary>
        private bool isLockedCalculoNominas = false;
        public bool IsLockedCalculoNominas
        {
            get { return isLockedCalculoNominas; }
            set
            {
                if (value != isLockedCalculoNominas)
                {
                    isLockedCalculoNominas = value;
                    this.NotifyOfPropertyChange("IsLockedCalculoNominas");
                }
            }
        }

        private CuentaBancoDto cuentaBanco;

        public CuentaBancoDto CuentaBanco
        {
            get { return cuentaBanco; }
            set
            {
                if (value != cuentaBanco)
                {
                    cuentaBanco = value;
                    this.NotifyOfPropertyChange("CuentaBanco");
                }
            }
        }

        /// <summary>
        /// The Modelo flags from here on are plain stored values without notification; the *String
        /// properties below turn them into short codes.
        /// </summary>
        private bool modelo111Mensual;

        public bool Modelo111Mensual
        {
            get { return modelo111Mensual; }
            set { modelo111Mensual = value; }
        }

        private bool modelo111Trimestral;

        public bool Modelo111Trimestral
        {
            get { return modelo111Trimestral; }
            set { modelo111Trimestral = value; }
        }


        private bool modelo216Mensual;

        public bool Modelo216Mensual
        {
            get { return modelo216Mensual; }
            set { modelo216Mensual = value; }
        }

        private bool modelo216Trimestral;

        public bool Modelo216Trimestral
        {
            get { return modelo216Trimestral; }
            set { modelo216Trimestral = value; }
        }


        private bool modelo190Anual;

        public bool Modelo190Anual
        {
            get { return modelo190Anual; }
            set { modelo190Anual = value; }
        }

        private bool modelo296Anual;

        public bool Modelo296Anual
        {
            get { return modelo296Anual; }
            set { modelo296Anual = value; }
        }

        private bool modelo345Anual;

        public bool Modelo345Anual
        {
            get { return modelo345Anual; }
            set { modelo345Anual = value; }
        }

        /// <summary>
        /// The monthly flag is checked first, so when both Modelo111Mensual and Modelo111Trimestral
        /// are true the result is "M". When neither is set, it is an empty string.
        /// </summary>
        public string Modelo111String
        {
            get
            {
                return Modelo111Mensual ? "M" : Modelo111Trimestral ? "T" : string.Empty;
            }
        }

        /// <summary>
        /// Same rule as Modelo111String, applied to the Modelo216 pair.
        /// </summary>
        public string Modelo216String
        {
            get
            {
                return Modelo216Mensual ? "M" : Modelo216Trimestral ? "T" : string.Empty;
            }
        }

        /// <summary>
        /// Gives "OA" only when the annual flag is set. Modelo345Anual has no matching string
        /// property.
        /// </summary>
        public string Modelo190String
        {
            get
            {
                return Modelo190Anual ? "OA" : string.Empty;
            }
        }

        public string Modelo296String
        {
            get
            {
                return Modelo296Anual ? "OA" : string.Empty;
            }
        }

        private ParametrizacionAsesorDeskDto parametrizacionAsesorDesk;
        public ParametrizacionAsesorDeskDto ParametrizacionAsesorDesk
        {
            get { return parametrizacionAsesorDesk; }
            set { parametrizacionAsesorDesk = value; }
        }


        private DateTime? fechaBaja;
        public DateTime? FechaBaja
        {
            get
            {
                return fechaBaja;
            }
            set
            {
                if (fechaBaja != value)
                {
                    fechaBaja = value;
                    this.NotifyOfPropertyChange("FechaBaja");
                }
            }
        }

        /// <summary>
        /// True for any stored date, including one later than now; compare EstaLaEmpresaDeBaja.
        /// </summary>
        public bool IsBaja
        {
            get
            {
                return (FechaBaja != null);
            }
        }

        private bool isAltaAsesorDesk;
        public bool IsAltaAsesorDesk
        {
            get
            {
                return isAltaAsesorDesk;
            }
            set
            {
                if (isAltaAsesorDesk != value)
                {
                    isAltaAsesorDesk = value;
                    this.NotifyOfPropertyChange("IsAltaAsesorDesk");
                }
            }
        }


        /// <summary>
        /// Nullable comparison: going from null to a value, or back, counts as a change and
        /// notifies, while null to null does not.
        /// </summary>
        private EstadoEnvioEnum? estadoEnvio;
        public EstadoEnvioEnum? EstadoEnvio
        {
            get
            {
                return estadoEnvio;
            }
            set
            {
                if (estadoEnvio != value)
                {
                    estadoEnvio = value;
                    this.NotifyOfPropertyChange("EstadoEnvio");
                }
            }
        }

        private DateTime? fechaEnvio;
        public DateTime? FechaEnvio
        {
            get
            {
                return fechaEnvio;
            }
            set
            {
                if (fechaEnvio != value)
                {
                    fechaEnvio = value;
                    this.NotifyOfPropertyChange("FechaEnvio");
                }
            }
        }

        /// <summary>
        /// Plain stored flag, false by default, with no change notification.
        /// </summary>
        private bool fphbib = false;

        public bool FPHBIB
        {
            get { return fphbib; }
            set { fphbib = value; }
        }

        private bool noIncluirProyectoCreta = false;

        public bool NoIncluirProyectoCreta
        {
            get { return noIncluirProyectoCreta; }
            set { noIncluirProyectoCreta = value; }
        }
        
        /// <summary>
        /// Starts as an empty string rather than null; the setter stores any value as given, null
        /// included.
        /// </summary>
        private string email = string.Empty;

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        /// <summary>
        /// Stricter than IsBaja: the date must also be earlier than DateTime.Now in local time.
        /// With FechaBaja set to tomorrow, IsBaja is true but this is false until that moment
        /// passes.
        /// </summary>
        public bool EstaLaEmpresaDeBaja
        {
            get
            {
                return FechaBaja != null && FechaBaja.Value < DateTime.Now;
            }
        }

        /// <summary>
        /// Separate field from AgenciaTributariaPresentacionIrpf even though both have the same
        /// type; each setter notifies only under its own property name.
        /// </summary>
        private AgenciaTributariaPresentacionIrpfDto agenciaTributaria;
        public AgenciaTributariaPresentacionIrpfDto AgenciaTributaria
        {
            get { return agenciaTributaria; }
            set
            {
                if (value != agenciaTributaria)
                {
                    agenciaTributaria = value;
                    this.NotifyOfPropertyChange("AgenciaTributaria");
                }
            }
        }

        private EstadoDeclaracionDto estado;
        public EstadoDeclaracionDto Estado
        {
            get { return estado; }
            set
            {
                if (value != estado)
                {
                    estado = value;
                    this.NotifyOfPropertyChange("Estado");
                }
            }
        }

        /// <summary>
        /// Nullable decimal comparison: null to 0 counts as a change and notifies, and 5.0 to 5.00
        /// does not, because decimal equality ignores trailing zeros.
        /// </summary>
        private decimal? resultado;
        public decimal? Resultado
        {
            get { return resultado; }
            set
            {
                if (resultado != value)
                {
                    resultado = value;
                    this.NotifyOfPropertyChange("Resultado");
                }
            }
        }

        private int idDeclaracion;
        /// <summary>
        /// The property name is spelled IdDeclararacion while its field is idDeclaracion; the
        /// setter stores without notification.
        /// </summary>
        public int IdDeclararacion { get => idDeclaracion; set => idDeclaracion = value; }

        /// <summary>
        /// Returns the icon of Estado when a state is set and the default image otherwise. Setting
        /// Estado notifies only "Estado", so a view bound to Icono refreshes only when it reads the
        /// property again.
        /// </summary>
        public string Icono
        {
            get
            {
                // Pack URI pointing into the Ralrolio.Evolution.Presentation assembly; it is
                // resolved wherever the string is used as an image source, not here.
                string iconoPorDefecto = "pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/SD.png";
                if (Estado != null)
                    return Estado.Icono;
                return iconoPorDefecto;
            }
        }


        /// <summary>
        /// Language of the company's documents, that of its main centre.
        /// </summary>
        public string Idioma { get; set; }
    }
}
