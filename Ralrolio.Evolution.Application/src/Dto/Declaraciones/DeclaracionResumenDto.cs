/*
 * Builds a bindable summary row for one model and taxpayer over a year, with one amount and one
 * icon per quarter or per month, a status image and a total. The long constructor passes its
 * inputs to Inicializar. Inicializar empties every amount slot, finds each requested period's
 * declaration by Periodo id, and sends it to the quarterly or monthly filler according to
 * tipoPeriodo. The status values copied from the matched declarations (Estado, Generada,
 * AnteriormenteGenerada) are shared state that Error, Icono and IconoResultado read later. Setters
 * raise change notifications through NotifyOfPropertyChange from BaseDto.
 */
#region


using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;

#endregion

namespace Ralrolio.Evolution.Application.Dto.Declaraciones
{
    /// <summary>
    /// Holds sixteen nullable amount slots, four quarters and twelve months; a single Inicializar
    /// call fills at most one of the two groups, chosen by tipoPeriodo.
    /// </summary>
    public class DeclaracionResumenDto : BaseDto
    {
        /// <summary>
        /// Sets only the identity and label fields and leaves every amount slot null. Until
        /// Inicializar runs or the flags are set, Total reads 0 and Error reads "Sin datos".
        /// </summary>
        public DeclaracionResumenDto(int id, string nifCif, string nombre, string periodo, string modelo,
            string modeloStr, int empresaId)
        {
            Id = id;
            Nif = nifCif;
            Nombre = nombre;
            PeriodoStr = periodo;
            Modelo = modelo;
            ModeloStr = modeloStr;
        }

        /// <summary>
        /// Fills the row through Inicializar and then sets Tipo; Inicializar neither reads nor
        /// writes Tipo, so the order of these two steps does not change the amounts.
        /// </summary>
        public DeclaracionResumenDto(TipoDeclaracionEnum tipo,
            IList<TipoPeriodoDto> tiposPeriodos, string modelo, string modeloStr, string nif,
            string nombre, string periodoStr, IList<DeclaracionDto> declaracionesDelEjercicio, System.Type tipoPeriodo,
            bool editable, int anyo, string error = "")
        {
            // Anyo is a nullable decimal, so the int year is widened here; the short constructor
            // leaves it null.
            Anyo = anyo;
            Inicializar(tiposPeriodos, modelo, modeloStr, nif, nombre, periodoStr, declaracionesDelEjercicio,
                tipoPeriodo, editable, error);
            Tipo = tipo;
        }

        /// <summary>
        /// Can be called again on an existing row to refresh it: it overwrites the labels, the
        /// stored list and the error text, and rebuilds the amounts from the given declarations.
        /// </summary>
        public void Inicializar(IList<TipoPeriodoDto> tiposPeriodos, string modelo, string modeloStr, string nif,
            string nombre, string periodoStr, IList<DeclaracionDto> declaracionesDelEjercicio, System.Type tipoPeriodo,
            bool editable, string error = "")
        {
            Modelo = modelo;
            ModeloStr = modeloStr;
            Nif = nif;
            Nombre = nombre;
            PeriodoStr = periodoStr;
            Editable = editable;
            // Error is stored before the loop below updates Generada and AnteriormenteGenerada;
            // the getter reads those flags only when Error itself is read, so its "Sin datos"
            // fallback reflects the flags at read time.
            Error = error;
            // Keeps the caller's list reference, including declarations whose period matched no
            // slot.
            Declaraciones = declaracionesDelEjercicio;
            // Clearing every slot first is required, so a second call leaves none of the first
            // call's amounts in the periods it has no declaration for.
            T1 = null;
            T2 = null;
            T3 = null;
            T4 = null;
            Enero = null;
            Febrero = null;
            Marzo = null;
            Abril = null;
            Mayo = null;
            Junio = null;
            Julio = null;
            Agosto = null;
            Septiembre = null;
            Octubre = null;
            Noviembre = null;
            Diciembre = null;
            // Reassigned inside the loop condition on every iteration, so it only ever holds the
            // match for the period being processed.
            DeclaracionDto actual = null;
            // A null or empty period list skips all matching: every slot stays null and the status
            // values keep whatever they held before the call. When the list has items,
            // declaracionesDelEjercicio must not be null, since LINQ's Where throws
            // ArgumentNullException on a null source.
            if ((tiposPeriodos != null) && (tiposPeriodos.Count > 0))
            {
                foreach (TipoPeriodoDto periodo in tiposPeriodos)
                {
                    // Takes the first declaration whose Periodo id matches. Declarations with a
                    // null Periodo never match, and a period with no declaration leaves its slot
                    // empty. For example, with matches only for the second and fourth quarters,
                    // they land in T2 and T4.
                    if ((actual = declaracionesDelEjercicio.Where(m => (m.Periodo != null) &&
                                                                       (m.Periodo.Id == periodo.Id)).FirstOrDefault()) ==
                        null) continue;
                    // These four status values are overwritten for every matched period, so after
                    // the loop they come from the declaration matched last in tiposPeriodos order.
                    // For example, with matches for 1T and then 3T, Estado comes from the 3T
                    // declaration.
                    AgenciaTributariaPresentacionIrpf = actual.AgenciaTributariaPresentacionIrpf;
                    Generada = actual.Generada;
                    AnteriormenteGenerada = actual.AnteriormenteGenerada;
                    Estado = actual.Estado;
                    // The type comparison is exact. A tipoPeriodo that is neither of these two
                    // types, a derived type included, fills no amount slot, although the status
                    // values above were still copied.
                    if (tipoPeriodo == typeof(PeriodoTrimestralDto))
                    {
                        ActualizarDeclaracionResumenTrimestral(actual);
                    }
                    else if (tipoPeriodo == typeof(PeriodoMensualDto))
                    {
                        ActualizarDeclaracionResumenMensual(actual);
                    }
                }
            }
        }

        /// <summary>
        /// Puts the declaration into the slot of its own quarter (Periodo.Codigo "1T" to "4T"); a
        /// declaration of any other period changes nothing.
        /// </summary>
        public void ActualizarDeclaracionResumenTrimestral(DeclaracionDto actual)
        {
            // Periodo must be non-null here; Inicializar guarantees this with its filter, but a
            // direct call with a null Periodo throws. C# string == is ordinal and case-sensitive,
            // so "1t" matches no quarter.
            if (actual.Periodo.Codigo == "1T")
            {
                T1 = actual.Resumen;
                IconoT1 = actual.Icono;
            }
            else if (actual.Periodo.Codigo == "2T")
            {
                T2 = actual.Resumen;
                IconoT2 = actual.Icono;
            }
            else if (actual.Periodo.Codigo == "3T")
            {
                T3 = actual.Resumen;
                IconoT3 = actual.Icono;
            }
            else if (actual.Periodo.Codigo == "4T")
            {
                T4 = actual.Resumen;
                IconoT4 = actual.Icono;
            }
        }

        /// <summary>
        /// Same rule as the quarterly version, over the twelve month slots (Periodo.Codigo "01" to
        /// "12").
        /// </summary>
        public void ActualizarDeclaracionResumenMensual(DeclaracionDto resumen)
        {
            // Codes need two digits with a leading zero; "3" or "3T" leaves every month untouched.
            // For example, Codigo "03" writes Marzo and IconoMarzo from this declaration.
            if (resumen.Periodo.Codigo == "01")
            {
                Enero = resumen.Resumen;
                IconoEnero = resumen.Icono;
            }
            else if (resumen.Periodo.Codigo == "02")
            {
                Febrero = resumen.Resumen;
                IconoFebrero = resumen.Icono;
            }
            else if (resumen.Periodo.Codigo == "03")
            {
                Marzo = resumen.Resumen;
                IconoMarzo = resumen.Icono;
            }
            else if (resumen.Periodo.Codigo == "04")
            {
                Abril = resumen.Resumen;
                IconoAbril = resumen.Icono;
            }
            else if (resumen.Periodo.Codigo == "05")
            {
                Mayo = resumen.Resumen;
                IconoMayo = resumen.Icono;
            }
            else if (resumen.Periodo.Codigo == "06")
            {
                Junio = resumen.Resumen;
                IconoJunio = resumen.Icono;
            }
            else if (resumen.Periodo.Codigo == "07")
            {
                Julio = resumen.Resumen;
                IconoJulio = resumen.Icono;
            }
            else if (resumen.Periodo.Codigo == "08")
            {
                Agosto = resumen.Resumen;
                IconoAgosto = resumen.Icono;
            }
            else if (resumen.Periodo.Codigo == "09")
            {
                Septiembre = resumen.Resumen;
                IconoSeptiembre = resumen.Icono;
            }
            else if (resumen.Periodo.Codigo == "10")
            {
                Octubre = resumen.Resumen;
                IconoOctubre = resumen.Icono;
            }
            else if (resumen.Periodo.Codigo == "11")
            {
                Noviembre = resumen.Resumen;
                IconoNoviembre = resumen.Icono;
            }
            else if (resumen.Periodo.Codigo == "12")
            {
                Diciembre = resumen.Resumen;
                IconoDiciembre = resumen.Icono;
            }
        }
        #region Propiedades Públicas

        /// <summary>
        /// Backing field for Error. It holds the text exactly as set, while the getter may return a
        /// fallback instead.
        /// </summary>
        private string _error;
        public string CodigoEmpresa { get; set; }
        public DeclaracionDto Declaracion { get; set; }
        /// <summary>
        /// The list handed to Inicializar, stored as given.
        /// </summary>
        public IList<DeclaracionDto> Declaraciones { get; set; }
        public TipoDeclaracionEnum Tipo { get; set; }
        public bool Editable { get; set; }
        public string Nif { get; set; }
        public string Nombre { get; set; }
        public string PeriodoStr { get; set; }
        public string Modelo { get; set; }
        public string ModeloStr { get; set; }

        public string Error
        {
            // Returns "Sin datos" only when no text is stored and the row is flagged neither as
            // generated nor as previously generated. Otherwise it returns the stored text passed
            // through the Safe extension. For example, empty text with Generada true yields Safe
            // applied to the empty text, not the fallback.
            get { return string.IsNullOrEmpty(_error) && !Generada && !AnteriormenteGenerada ? "Sin datos" : _error.Safe(); }
            set
            {
                // The notification fires only when the text changes under ordinal comparison. A
                // read after setting can still differ from the value set, because of the fallback
                // in the getter.
                if (value != _error)
                {
                    _error = value;
                    NotifyOfPropertyChange("Error");
                }
            }
        }

        /// <summary>
        /// Copied in Inicializar from the last matched declaration, like Estado.
        /// </summary>
        public EAgenciaTributariaPresentacionIrpf AgenciaTributariaPresentacionIrpf { get; set; }

        private decimal? _T1;

        /// <summary>
        /// Unlike the icon setters, the amount setters notify on every assignment, even when the
        /// value is unchanged. So the clearing step in Inicializar raises notifications for all
        /// sixteen slots on each call.
        /// </summary>
        public decimal? T1
        {
            get { return _T1; }
            set
            {
                _T1 = value;
                NotifyOfPropertyChange("T1");
            }
        }

        private decimal? _T2;

        public decimal? T2
        {
            get { return _T2; }
            set
            {
                _T2 = value;
                NotifyOfPropertyChange("T2");
            }
        }

        private decimal? _T3;

        public decimal? T3
        {
            get { return _T3; }
            set
            {
                _T3 = value;
                NotifyOfPropertyChange("T3");
            }
        }

        private decimal? _T4;

        public decimal? T4
        {
            get { return _T4; }
            set
            {
                _T4 = value;
                NotifyOfPropertyChange("T4");
            }
        }

        private decimal? _enero;

        public decimal? Enero
        {
            get { return _enero; }
            set
            {
                _enero = value;
                NotifyOfPropertyChange("Enero");
            }
        }

        private decimal? _febrero;

        public decimal? Febrero
        {
            get { return _febrero; }
            set
            {
                _febrero = value;
                NotifyOfPropertyChange("Febrero");
            }
        }

        private decimal? _marzo;

        public decimal? Marzo
        {
            get { return _marzo; }
            set
            {
                _marzo = value;
                NotifyOfPropertyChange("Marzo");
            }
        }

        private decimal? _abril;

        public decimal? Abril
        {
            get { return _abril; }
            set
            {
                _abril = value;
                NotifyOfPropertyChange("Abril");
            }
        }

        private decimal? _mayo;

        public decimal? Mayo
        {
            get { return _mayo; }
            set
            {
                _mayo = value;
                NotifyOfPropertyChange("Mayo");
            }
        }

        private decimal? _junio;

        public decimal? Junio
        {
            get { return _junio; }
            set
            {
                _junio = value;
                NotifyOfPropertyChange("Junio");
            }
        }

        private decimal? _julio;

        public decimal? Julio
        {
            get { return _julio; }
            set
            {
                _julio = value;
                NotifyOfPropertyChange("Julio");
            }
        }

        private decimal? _agosto;

        public decimal? Agosto
        {
            get { return _agosto; }
            set
            {
                _agosto = value;
                NotifyOfPropertyChange("Agosto");
            }
        }

        private decimal? _septiembre;

        public decimal? Septiembre
        {
            get { return _septiembre; }
            set
            {
                _septiembre = value;
                NotifyOfPropertyChange("Septiembre");
            }
        }

        private decimal? _octubre;

        public decimal? Octubre
        {
            get { return _octubre; }
            set
            {
                _octubre = value;
                NotifyOfPropertyChange("Octubre");
            }
        }

        private decimal? _noviembres;

        public decimal? Noviembre
        {
            get { return _noviembres; }
            set
            {
                _noviembres = value;
                NotifyOfPropertyChange("Noviembre");
            }
        }

        private decimal? _diciembre;

        public decimal? Diciembre
        {
            get { return _diciembre; }
            set
            {
                _diciembre = value;
                NotifyOfPropertyChange("Diciembre");
            }
        }

        /// <summary>
        /// Year of the row; only the full constructor fills it.
        /// </summary>
        public decimal? Anyo { get; set; }

        /// <summary>
        /// Computed on each read. No setter in this class raises a notification under the name
        /// Total, so a bound view shows a new total only when it reads the property again.
        /// </summary>
        public decimal Total
        {
            get
            {
                // Null slots count as zero, and quarters and months are added together. For
                // example, T1 = 100, T3 = 50 and every month null gives 150. If both groups were
                // filled through their public setters, both would be summed.
                return
                    (Enero.HasValue ? Enero.Value : 0) +
                    (Febrero.HasValue ? Febrero.Value : 0) +
                    (Marzo.HasValue ? Marzo.Value : 0) +
                    (Abril.HasValue ? Abril.Value : 0) +
                    (Mayo.HasValue ? Mayo.Value : 0) +
                    (Junio.HasValue ? Junio.Value : 0) +
                    (Julio.HasValue ? Julio.Value : 0) +
                    (Agosto.HasValue ? Agosto.Value : 0) +
                    (Septiembre.HasValue ? Septiembre.Value : 0) +
                    (Octubre.HasValue ? Octubre.Value : 0) +
                    (Noviembre.HasValue ? Noviembre.Value : 0) +
                    (Diciembre.HasValue ? Diciembre.Value : 0) +
                    (T1.HasValue ? T1.Value : 0) +
                    (T2.HasValue ? T2.Value : 0) +
                    (T3.HasValue ? T3.Value : 0) +
                    (T4.HasValue ? T4.Value : 0);
            }
        }

        private bool isSelected;

        /// <summary>
        /// Compares with the current value before writing, so setting the same value again raises
        /// no notification.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (value == IsSelected) return;
                isSelected = value;
                NotifyOfPropertyChange("IsSelected");
            }
        }

        /// <summary>
        /// Plain properties with no notification; they drive the fallback in Error and the choice
        /// in IconoResultado.
        /// </summary>
        public bool Generada { get; set; }
        public bool AnteriormenteGenerada { get; set; }
        #region Iconos

        #region Getters Setters

        private string iconoEnero;

        /// <summary>
        /// Each period icon takes the Icono of the declaration placed in that slot by the fillers,
        /// and it notifies only on a real change.
        /// </summary>
        public string IconoEnero
        {
            get { return iconoEnero; }
            set
            {
                if (value != iconoEnero)
                {
                    iconoEnero = value;
                    NotifyOfPropertyChange("IconoEnero");
                }
            }
        }

        private string iconoFebrero;

        public string IconoFebrero
        {
            get { return iconoFebrero; }
            set
            {
                if (value != iconoFebrero)
                {
                    iconoFebrero = value;
                    NotifyOfPropertyChange("IconoFebrero");
                }
            }
        }

        private string iconoMarzo;

        public string IconoMarzo
        {
            get { return iconoMarzo; }
            set
            {
                if (value != iconoMarzo)
                {
                    iconoMarzo = value;
                    NotifyOfPropertyChange("IconoMarzo");
                }
            }
        }

        private string iconoAbril;

        public string IconoAbril
        {
            get { return iconoAbril; }
            set
            {
                if (value != iconoAbril)
                {
                    iconoAbril = value;
                    NotifyOfPropertyChange("IconoAbril");
                }
            }
        }

        private string iconoMayo;

        public string IconoMayo
        {
            get { return iconoMayo; }
            set
            {
                if (value != iconoMayo)
                {
                    iconoMayo = value;
                    NotifyOfPropertyChange("IconoMayo");
                }
            }
        }

        private string iconoJunio;

        public string IconoJunio
        {
            get { return iconoJunio; }
            set
            {
                if (value != iconoJunio)
                {
                    iconoJunio = value;
                    NotifyOfPropertyChange("IconoJunio");
                }
            }
        }

        private string iconoJulio;

        public string IconoJulio
        {
            get { return iconoJulio; }
            set
            {
                if (value != iconoJulio)
                {
                    iconoJulio = value;
                    NotifyOfPropertyChange("IconoJulio");
                }
            }
        }

        private string iconoAgosto;

        public string IconoAgosto
        {
            get { return iconoAgosto; }
            set
            {
                if (value != iconoAgosto)
                {
                    iconoAgosto = value;
                    NotifyOfPropertyChange("IconoAgosto");
                }
            }
        }

        private string iconoSeptiembre;

        public string IconoSeptiembre
        {
            get { return iconoSeptiembre; }
            set
            {
                if (value != iconoSeptiembre)
                {
                    iconoSeptiembre = value;
                    NotifyOfPropertyChange("IconoSeptiembre");
                }
            }
        }

        private string iconoOctubre;

        public string IconoOctubre
        {
            get { return iconoOctubre; }
            set
            {
                if (value != iconoOctubre)
                {
                    iconoOctubre = value;
                    NotifyOfPropertyChange("IconoOctubre");
                }
            }
        }

        private string iconoNoviembre;

        public string IconoNoviembre
        {
            get { return iconoNoviembre; }
            set
            {
                if (value != iconoNoviembre)
                {
                    iconoNoviembre = value;
                    NotifyOfPropertyChange("IconoNoviembre");
                }
            }
        }

        private string iconoDiciembre;

        public string IconoDiciembre
        {
            get { return iconoDiciembre; }
            set
            {
                if (value != iconoDiciembre)
                {
                    iconoDiciembre = value;
                    NotifyOfPropertyChange("IconoDiciembre");
                }
            }
        }

        private string iconoT1;

        public string IconoT1
        {
            get { return iconoT1; }
            set
            {
                if (value != iconoT1)
                {
                    iconoT1 = value;
                    NotifyOfPropertyChange("IconoT1");
                }
            }
        }

        private string iconoT2;

        public string IconoT2
        {
            get { return iconoT2; }
            set
            {
                if (value != iconoT2)
                {
                    iconoT2 = value;
                    NotifyOfPropertyChange("IconoT2");
                }
            }
        }

        private string iconoT3;

        public string IconoT3
        {
            get { return iconoT3; }
            set
            {
                if (value != iconoT3)
                {
                    iconoT3 = value;
                    NotifyOfPropertyChange("IconoT3");
                }
            }
        }

        private string iconoT4;

        public string IconoT4
        {
            get { return iconoT4; }
            set
            {
                if (value != iconoT4)
                {
                    iconoT4 = value;
                    NotifyOfPropertyChange("IconoT4");
                }
            }
        }

        private string iconoAnyo;

        public string IconoAnyo
        {
            get { return iconoAnyo; }
            set
            {
                if (value != iconoAnyo)
                {
                    iconoAnyo = value;
                    NotifyOfPropertyChange("IconoAnyo");
                }
            }
        }

        #endregion

        #region Estados

        /// <summary>
        /// Backing field for Estado; Icono is derived from it.
        /// </summary>
        private EstadoDeclaracionDto estado;

        /// <summary>
        /// A change raises notifications for both Estado and Icono, because Icono is computed from
        /// Estado and has no setter of its own.
        /// </summary>
        public EstadoDeclaracionDto Estado
        {
            get { return estado; }
            set
            {
                // The previous value is compared with ==, so assigning the same status again
                // raises nothing.
                if (value == estado) return;
                estado = value;
                NotifyOfPropertyChange("Estado");
                NotifyOfPropertyChange(() => Icono);
            }
        }

        /// <summary>
        /// Chooses an image pack URI from the status flags. The checks run in a fixed order with no
        /// else, so the last true flag wins. For example, with CD and PT both true the result is
        /// the PT image; with no flag true it stays on the SD image.
        /// </summary>
        public string Icono
        {
            get
            {
                // A WPF pack URI that points to an image resource inside the
                // Ralrolio.Evolution.Presentation assembly.
                var uri = "pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/SD.png";
                // A row with no status shows the default image. This covers a row built by the
                // short constructor, or one where Inicializar matched no declaration.
                if (Estado == null) return uri;
                #region Converter

                if (Estado.SD) uri = "pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/SD.png";
                if (Estado.CD) uri = "pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/CD.png";
                if (Estado.RA) uri = "pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/RA.png";
                if (Estado.IM) uri = "pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/IM.png";
                if (Estado.FT) uri = "pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/FT.png";
                if (Estado.EC) uri = "pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/EC.png";
                if (Estado.PT) uri = "pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/PT.png";
                // Checked last, so NP takes precedence over every other flag.
                if (Estado.NP) uri = "pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/NP.png";

                #endregion

                return uri;
            }
        }

        /// <summary>
        /// Chooses the result image from the generation flags. Generada takes precedence over
        /// AnteriormenteGenerada, and a row with neither flag shows the error image. It raises no
        /// notification of its own, so a view updates it only when it reads it again.
        /// </summary>
        public string IconoResultado
        {
            get
            {
                if (Generada)
                {
                    return "pack://application:,,,/Ralrolio.Evolution.Presentation;Component/Images/Ok-24.png";
                }
                else if (AnteriormenteGenerada)
                {
                    return "pack://application:,,,/Ralrolio.Evolution.Presentation;Component/Images/NoCalculado.png";
                }
                else
                {
                    return "pack://application:,,,/Ralrolio.Evolution.Presentation;Component/Images/Error.png";
                }
            }
        }

        #endregion

        #endregion
        #endregion
    }
}
