/*
 * Holds one worker's file row for a listing, remittance or report, with identity, company, centre,
 * IRPF figures, contract flags, liquidation and payment data. Most properties with a backing field
 * raise NotifyOfPropertyChange only when the new value differs, while the auto-properties raise
 * none. The composed strings are worked out from the stored fields each time they are read.
 * Setting any of the eight remittance amounts rewrites Importe with their sum. The To…ListDto
 * methods copy subsets into smaller list DTOs, and CompareTo orders rows by worker code through
 * CustomSort.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados {
  /// <summary>
  /// Implements IComparable, so sorting a collection of these rows orders them by CodigoTrabajador.
  /// The argument to CompareTo is expected to be another TrabajadorListadoDto.
  /// </summary>
  public class TrabajadorListadoDto : BaseDto, IComparable {
    /// <summary>
    /// Rows start selectable with an empty IdsFichasReferidas list. IdsCentrosFichas, Variaciones
    /// and Jornadas are left null until a caller assigns them.
    /// </summary>
    public TrabajadorListadoDto() {
      IsSelectable = true;
      IdsFichasReferidas = new List<int>();
    }

    /// <summary>
    /// Passes the argument to the inherited IsNotifying before applying the same defaults as the
    /// parameterless constructor.
    /// </summary>
    public TrabajadorListadoDto(bool isNotifying) {
      IsNotifying = isNotifying;
      IsSelectable = true;
      IdsFichasReferidas = new List<int>();
    }

    private ClavePercepcionIrpf clavePercpcionIRPF;
    public ClavePercepcionIrpf ClavePercpcionIRPF {
      get { return clavePercpcionIRPF; }
      set {
        // The equality check keeps assigning an unchanged value from raising a change
        // notification. The same pattern is used by every property below that has a backing field
        // and calls NotifyOfPropertyChange.
        if (clavePercpcionIRPF != value) {
          clavePercpcionIRPF = value;
          NotifyOfPropertyChange(() => ClavePercpcionIRPF);
        }
      }
    }

    private string codigoTrabajador;

    public string CodigoTrabajador {
      get { return codigoTrabajador; }
      set {
        if (value != codigoTrabajador) {
          codigoTrabajador = value;
          NotifyOfPropertyChange(() => CodigoTrabajador);
        }
      }
    }

    /// <summary>
    /// Left-pads the code with spaces to at least six characters, so a plain string sort of this
    /// property gives numeric order for numeric codes. For example, "42" becomes "    42", which
    /// sorts before " 123". Codes of six or more characters come back unchanged. The getter reads
    /// codigoTrabajador.Length, so CodigoTrabajador must be set before this is read.
    /// </summary>
    public string CodigoTrabajadorSorted {
      get {
        var ret = codigoTrabajador;
        while (ret.Length < 6) {
          ret = " " + ret;
        }
        return ret;
      }
    }

    private string nombreTrabajador;
    public string NombreTrabajador {
      get { return nombreTrabajador; }
      set {
        if (nombreTrabajador != value) {
          nombreTrabajador = value;
          NotifyOfPropertyChange(() => NombreTrabajador);
        }
      }
    }

    private string nombre;
    public string Nombre {
      get { return nombre; }
      set {
        if (nombre != value) {
          nombre = value;
          NotifyOfPropertyChange(() => Nombre);
        }
      }
    }

    private string apellido;
    public string Apellido {
      get { return apellido; }
      set {
        if (apellido != value) {
          apellido = value;
          NotifyOfPropertyChange(() => Apellido);
        }
      }
    }

    private string segundoApellido;
    public string SegundoApellido {
      get { return segundoApellido; }
      set {
        if (segundoApellido != value) {
          segundoApellido = value;
          NotifyOfPropertyChange(() => SegundoApellido);
        }
      }
    }

    public string NombreCompleto {
      // Joins first name and both surnames, trims the ends and replaces double spaces left by an
      // empty part. For example, Nombre "Ana", empty Apellido and SegundoApellido "Ruiz" first
      // give "Ana  Ruiz", which becomes "Ana Ruiz".
      get { return string.Format("{0} {1} {2}", Nombre.Safe(), Apellido.Safe(), SegundoApellido.Safe()).Trim().Replace("  ", " "); }
    }

    public string ApellidosNombre {
      // Surnames first, then a comma and the first name. For example, "Gil", "Ruiz", "Ana" gives
      // "Gil Ruiz, Ana". The same trim and double-space replacement as NombreCompleto is applied.
      get { return string.Format("{0} {1}, {2}", Apellido.Safe(), SegundoApellido.Safe(), Nombre.Safe()).Trim().Replace("  ", " "); }
    }

    public string NombreTrabajadorWithCodigo {
      // Worker code and NombreTrabajador, not NombreCompleto, separated by one space. Only the
      // ends are trimmed, so an empty code leaves just the name.
      get { return string.Format("{0} {1}", CodigoTrabajador.Safe(), NombreTrabajador.Safe()).Trim(); }
    }

    private DateTime? fechaNacimiento;

    public DateTime? FechaNacimiento {
      get { return fechaNacimiento; }
      set {
        if (value != fechaNacimiento) {
          fechaNacimiento = value;
          NotifyOfPropertyChange(() => FechaNacimiento);
        }
      }
    }

    private string nifCif;

    public string NifCif {
      get { return nifCif; }
      set {
        if (value != nifCif) {
          nifCif = value;
          NotifyOfPropertyChange(() => NifCif);
        }
      }
    }

    private string naf;

    public string NAF {
      get { return naf; }
      set {
        if (value != naf) {
          naf = value;
          NotifyOfPropertyChange(() => NAF);
        }
      }
    }

    private string poblacionTrabajador;
    public string PoblacionTrabajador {
      get { return poblacionTrabajador; }
      set {
        if (poblacionTrabajador != value) {
          poblacionTrabajador = value;
          NotifyOfPropertyChange(() => PoblacionTrabajador);
        }
      }
    }

    /// <summary>
    /// These auto-properties down to FechaBaja store values without calling NotifyOfPropertyChange,
    /// so changing them does not announce a property change.
    /// </summary>
    public bool EstaActivo { get; set; }

    public bool TrabajadorNoResidente { get; set; }

    /// <summary>
    /// IdFichaReferida holds a single file id and IdsFichasReferidas holds a list of them.
    /// ToTrabajadorListDto copies both, and ToFichaListDto uses only the single id.
    /// </summary>
    public int IdFichaReferida { get; set; }
    public IList<int> IdsFichasReferidas { get; set; }
    public IList<int> IdsCentrosFichas { get; set; }

    public int NumeroFicha { get; set; }

    public bool CalcularFiniquitoDeFechaBaja { get; set; }

    public DateTime? FechaAlta { get; set; }
    public DateTime? FechaBaja { get; set; }

    private int idEmpresa;
    public int IdEmpresa {
      get { return idEmpresa; }
      set {
        if (idEmpresa != value) {
          idEmpresa = value;
          NotifyOfPropertyChange(() => IdEmpresa);
        }
      }
    }

    private int idEmpresaLaboral;
    public int IdEmpresaLaboral {
      get { return idEmpresaLaboral; }
      set {
        if (idEmpresaLaboral != value) {
          idEmpresaLaboral = value;
          NotifyOfPropertyChange(() => IdEmpresaLaboral);
        }
      }
    }

    private string codigoEmpresa;
    public string CodigoEmpresa {
      get { return codigoEmpresa; }
      set {
        if (value != codigoEmpresa) {
          codigoEmpresa = value;
          NotifyOfPropertyChange(() => CodigoEmpresa);
        }
      }
    }

    private string nombreEmpresa;

    public string NombreEmpresa {
      get { return nombreEmpresa; }
      set {
        if (nombreEmpresa != value) {
          nombreEmpresa = value;
          NotifyOfPropertyChange(() => NombreEmpresa);
        }
      }
    }

    private string empresa;
    public string Empresa {
      // Built on each read as "code - name", for example "003 - Talleres". Setting CodigoEmpresa
      // or NombreEmpresa raises a notification only for that property, never for Empresa.
      get { return string.Format("{0} - {1}", CodigoEmpresa, NombreEmpresa); }
    }

    private string cifEmpresa;
    public string CifEmpresa {
      get { return cifEmpresa; }
      set {
        if (cifEmpresa != value) {
          cifEmpresa = value;
          NotifyOfPropertyChange(() => CifEmpresa);
        }
      }
    }

    /// <summary>
    /// Raw bytes of the company signature. No change notification is raised for it.
    /// </summary>
    public byte[] FirmaEmpresa { get; set; }

    private int idCentro;
    public int IdCentro {
      get { return idCentro; }
      set {
        if (idCentro != value) {
          idCentro = value;
          NotifyOfPropertyChange(() => IdCentro);
        }
      }
    }

    private string codigoCentro;

    public string CodigoCentro {
      get { return codigoCentro; }
      set {
        if (codigoCentro != value) {
          codigoCentro = value;
          NotifyOfPropertyChange(() => CodigoCentro);
        }
      }
    }

    private string nombreCentro;
    public string NombreCentro {
      get { return nombreCentro; }
      set {
        if (nombreCentro != value) {
          nombreCentro = value;
          NotifyOfPropertyChange(() => NombreCentro);
        }
      }
    }

    private string poblacionCentro;
    public string PoblacionCentro {
      get { return poblacionCentro; }
      set {
        if (poblacionCentro != value) {
          poblacionCentro = value;
          NotifyOfPropertyChange(() => PoblacionCentro);
        }
      }
    }

    private string representanteCentro;

    public string RepresentanteCentro {
      get { return representanteCentro; }
      set {
        if (representanteCentro != value) {
          representanteCentro = value;
          NotifyOfPropertyChange(() => RepresentanteCentro);
        }
      }
    }

    private string centro;
    public string Centro {
      // Built on each read as "code - name" from CodigoCentro and NombreCentro. Like Empresa, it
      // gets no notification of its own when either part changes.
      get { return string.Format("{0} - {1}", CodigoCentro, NombreCentro); }
    }

    private decimal irpfCalculado;
    /// <summary>
    /// IRPFCalculado, IRPFAplicado and IRPFAnterior are separate decimal figures. No code here
    /// keeps them related to each other.
    /// </summary>
    public decimal IRPFCalculado {
      get { return irpfCalculado; }
      set {
        if (irpfCalculado != value) {
          irpfCalculado = value;
          NotifyOfPropertyChange(() => IRPFCalculado);
        }
      }
    }

    private decimal irpfAplicado;
    public decimal IRPFAplicado {
      get { return irpfAplicado; }
      set {
        if (irpfAplicado != value) {
          irpfAplicado = value;
          NotifyOfPropertyChange(() => IRPFAplicado);
        }
      }
    }

    private decimal irpfAnterior;
    public decimal IRPFAnterior {
      get { return irpfAnterior; }
      set {
        if (irpfAnterior != value) {
          irpfAnterior = value;
          NotifyOfPropertyChange(() => IRPFAnterior);
        }
      }
    }

    private string observacionesCalculoIRPF;
    public string ObservacionesCalculoIRPF {
      get { return observacionesCalculoIRPF; }
      set {
        if (observacionesCalculoIRPF != value) {
          observacionesCalculoIRPF = value;
          NotifyOfPropertyChange(() => ObservacionesCalculoIRPF);
        }
      }
    }

    /// <summary>
    /// Plain flag with no notification, unlike the IRPF amounts above it.
    /// </summary>
    public bool IRPFCalculadoForzado { get; set; }

    private bool comparacionConSalariosTotalesDelEjercicioAnterior;
    public bool ComparacionConSalariosTotalesDelEjercicioAnterior {
      get { return comparacionConSalariosTotalesDelEjercicioAnterior; }
      set {
        if (value != comparacionConSalariosTotalesDelEjercicioAnterior) {
          comparacionConSalariosTotalesDelEjercicioAnterior = value;
          NotifyOfPropertyChange(() => ComparacionConSalariosTotalesDelEjercicioAnterior);
        }
      }
    }

    private string claveContratacion;

    public string ClaveContratacion {
      get { return claveContratacion; }
      set {
        if (claveContratacion != value) {
          claveContratacion = value;
          NotifyOfPropertyChange(() => ClaveContratacion);
        }
      }
    }

    public DateTime? FechaInicioVto { get; set; }
    public DateTime? FechaFinVto { get; set; }

    private int dias;
    public int Dias {
      get { return dias; }
      set {
        if (dias != value) {
          dias = value;
          NotifyOfPropertyChange(() => Dias);
        }
      }
    }

    private int meses;
    public int Meses {
      get { return meses; }
      set {
        if (meses != value) {
          meses = value;
          NotifyOfPropertyChange(() => Meses);
        }
      }
    }

    private bool indicadorConvenioColectivo;
    public bool IndicadorConvenioColectivo {
      get { return indicadorConvenioColectivo; }
      set {
        if (indicadorConvenioColectivo != value) {
          indicadorConvenioColectivo = value;
          NotifyOfPropertyChange(() => IndicadorConvenioColectivo);
        }
      }
    }

    private bool indicadorDiscontinuidad;
    public bool IndicadorDiscontinuidad {
      get { return indicadorDiscontinuidad; }
      set {
        if (indicadorDiscontinuidad != value) {
          indicadorDiscontinuidad = value;
          NotifyOfPropertyChange(() => IndicadorDiscontinuidad);
        }
      }
    }

    private bool indicadorEmpresa;
    public bool IndicadorEmpresa {
      get { return indicadorEmpresa; }
      set {
        if (indicadorEmpresa != value) {
          indicadorEmpresa = value;
          NotifyOfPropertyChange(() => IndicadorEmpresa);
        }
      }
    }

    private bool indicadorAutorizacionDuracion;
    public bool IndicadorAutorizacionDuracion {
      get { return indicadorAutorizacionDuracion; }
      set {
        if (indicadorAutorizacionDuracion != value) {
          indicadorAutorizacionDuracion = value;
          NotifyOfPropertyChange(() => IndicadorAutorizacionDuracion);
        }
      }
    }

    private string iBAN;
    public string IBAN {
      get { return iBAN; }
      set {
        if (iBAN != value) {
          iBAN = value;
          NotifyOfPropertyChange(() => IBAN);
        }
      }
    }

    private string bIC;

    public string BIC {
      get { return bIC; }
      set {
        if (bIC != value) {
          bIC = value;
          NotifyOfPropertyChange(() => BIC);
        }
      }
    }

    private TipoLiquidacionEnum tipoLiquidacion;
    public TipoLiquidacionEnum TipoLiquidacion {
      get { return tipoLiquidacion; }
      set {
        if (tipoLiquidacion != value) {
          tipoLiquidacion = value;
          NotifyOfPropertyChange(() => TipoLiquidacion);
        }
      }
    }

    private decimal importe;
    public decimal Importe {
      get { return importe; }
      set {
        if (importe != value) {
          importe = value;
          NotifyOfPropertyChange(() => Importe);
        }
      }
    }

    /// <summary>
    /// Nullable view of Importe. Setting null stores 0, so reading it back returns 0 rather than
    /// null. Importe raises its own notification only when its value changes, but ImporteNullable
    /// is announced on every set, even an unchanged one.
    /// </summary>
    public decimal? ImporteNullable {
      get { return Importe; }
      set {
        if (!value.HasValue)
          Importe = 0;
        else {
          Importe = value.Value;
        }
        NotifyOfPropertyChange(() => ImporteNullable);
      }
    }

    private string aviso;
    public string Aviso {
      get { return aviso; }
      set {
        if (aviso != value) {
          aviso = value;
          NotifyOfPropertyChange(() => Aviso);
          // HasAviso is derived from aviso and has no setter, so the Aviso setter must announce it
          // too, or views bound to HasAviso would not refresh.
          NotifyOfPropertyChange(() => HasAviso);
        }
      }
    }

    public bool HasAviso {
      get { return !string.IsNullOrEmpty(aviso); }
    }

    public int AvisoVisibility {
      // Returns the constant 0x15 when HasAviso is true and 0 otherwise. Nothing raises a change
      // notification for this property.
      get { return HasAviso ? 0x15 : 0; }
    }

    private string expediente;

    public string Expediente {
      get { return expediente; }
      set {
        if (expediente != value) {
          expediente = value;
          NotifyOfPropertyChange(() => Expediente);
        }
      }
    }

    /// <summary>
    /// Auto-properties from here to FechaLiquidacion raise no notifications.
    /// </summary>
    public ClaveCalculoConceptoSalarial ClaveCalculoConceptoSalarial { get; set; }

    public DateTime? FechaLiquidacion { get; set; }

    public string FechaLiquidacionFormatted {
      // The standard "y" format gives the current culture's year-month pattern, so the text
      // depends on the thread culture. A null FechaLiquidacion yields an empty string.
      get { return FechaLiquidacion == null ? string.Empty : FechaLiquidacion.Value.ToString("y"); }
    }

    public string FechaLiquidacionMesAnyo {
      // Culture-independent form with a two-digit month, a slash and a four-digit year. A null
      // FechaLiquidacion yields an empty string.
      get { return FechaLiquidacion == null ? string.Empty : FechaLiquidacion.Value.ToString("MM/yyyy"); }
    }

    private bool isBecario;
    public bool IsBecario {
      get { return isBecario; }
      set {
        if (value != isBecario) {
          isBecario = value;
          NotifyOfPropertyChange(() => IsBecario);
        }
      }
    }

    private bool isSelectable;
    public bool IsSelectable {
      get { return isSelectable; }
      set {
        if (value != isSelectable) {
          isSelectable = value;
          NotifyOfPropertyChange(() => IsSelectable);
        }
      }
    }

    private bool isSelected;
    public bool IsSelected {
      // Reports false while the row is not selectable, but the stored isSelected flag is kept.
      // Turning IsSelectable back on therefore restores an earlier selection. The setter compares
      // against the stored flag, not the getter's result. Changing IsSelectable raises no
      // notification for IsSelected.
      get { return IsSelectable && isSelected; }
      set {
        if (value != isSelected) {
          isSelected = value;
          NotifyOfPropertyChange(() => IsSelected);
        }
      }
    }

    private bool isBaja;
    public bool IsBaja {
      get { return isBaja; }
      set {
        if (value != isBaja) {
          isBaja = value;
          NotifyOfPropertyChange(() => IsBaja);
        }
      }
    }

    public int? CodigoCategoria { get; set; }
    public int? AnyoCategoria { get; set; }
    public bool IsProfesional { get; set; }
    /// <summary>
    /// Variaciones, Jornadas and the following auto-properties start null or default and raise no
    /// notifications.
    /// </summary>
    public IList<VariacionBaseDto> Variaciones { get; set; }
    public int IdDataTable { get; set; }
    public string ConvenioCodigoAnyo { get; set; }
    public IList<RegistroResumenHorasJornadaDto> Jornadas { get; set; }
    public string CCC { get; set; }
    public RegimenEnum Regimen { get; set; }
    public string TipoContrato { get; set; }
    public string GrupoTarifa { get; set; }
    public string Contrato { get; set; }
    public bool ContratoTiempoParcial { get; set; }

    private decimal porcentajeReduccion;
    /// <summary>
    /// Decimal with a notifying setter. No range is enforced here, so any value is stored.
    /// </summary>
    public decimal PorcentajeReduccion {
      get { return porcentajeReduccion; }
      set {
        if (value != porcentajeReduccion) {
          porcentajeReduccion = value;
          NotifyOfPropertyChange(() => PorcentajeReduccion);
        }
      }
    }

    public bool CalculoIRPFAutomatico { get; set; }

    public string Email { get; set; }
    /// <summary>
    /// Account used for the centre's payments, kept separate from CuentaPagoRemesaDto further down.
    /// </summary>
    public CuentaBancoDto CuentaPagoCentro { get; set; }

    /// <summary>
    /// Indica si debe aplicarse bases de cotización
    /// </summary>
    public bool AplicaBasesCotizacion { get; set; }

    /// <summary>
    /// Copies identity, file, company and centre fields into a TrabajadorListDto.
    /// IdsFichasReferidas is assigned as a reference, so both objects share the same list instance.
    /// Derived strings and the remittance data are not carried over.
    /// </summary>
    internal TrabajadorListDto ToTrabajadorListDto() {
      var dto = new TrabajadorListDto() {
        Id = Id,
        CodigoTrabajador = CodigoTrabajador,
        NifCif = NifCif,
        Nombre = Nombre,
        Apellido = Apellido,
        SegundoApellido = SegundoApellido,
        IdFicha = IdFichaReferida,
        IdsFichaReferidas = IdsFichasReferidas,
        NumeroFicha = NumeroFicha,
        EmpresaId = IdEmpresa,
        EmpresaLaboralId = IdEmpresaLaboral,
        NifCifEmpresa = CifEmpresa,
        CodigoEmpresa = CodigoEmpresa,
        NombreEmpresa = NombreEmpresa,
        CentroId = IdCentro,
        CodigoCentro = CodigoCentro,
        CentroTrabajo = NombreCentro
      };
      return dto;
    }

    /// <summary>
    /// Only the file number and the referred file id are carried over.
    /// </summary>
    internal FichaListDto ToFichaListDto() {
      var dto = new FichaListDto() {
        Numero = NumeroFicha,
        Id = IdFichaReferida
      };
      return dto;
    }

    /// <summary>
    /// The return type is written with its full namespace, so it resolves to the EmpresaListDto in
    /// Ralrolio.Evolution.Application.Dto.Empresas rather than the imported Laboral Empresas
    /// namespace. It copies code, CIF, both company ids and name.
    /// </summary>
    internal Ralrolio.Evolution.Application.Dto.Empresas.EmpresaListDto ToEmpresaListDto() {
      var dto = new Ralrolio.Evolution.Application.Dto.Empresas.EmpresaListDto() {
        Codigo = CodigoEmpresa,
        NifCif = CifEmpresa,
        Id = IdEmpresa,
        EmpresaLaboralId = IdEmpresaLaboral,
        NombreEmpresa = NombreEmpresa
      };

      return dto;
    }

    /// <summary>
    /// Carries only the centre's code, id and name. PoblacionCentro and RepresentanteCentro are
    /// left out.
    /// </summary>
    internal CentroListDto ToCentroListDto() {
      var dto = new CentroListDto() {
        Codigo = CodigoCentro,
        Id = IdCentro,
        Nombre = NombreCentro
      };
      return dto;
    }

    public string GetFileName(DateTime fecha, string extension) {
      // Builds year_month_cif_company_centre_worker_file.extension, and the month is not
      // zero-padded. For example, month 3 with CIF "B1", company "7", centre "2", worker "15",
      // file 1 and extension "pdf" gives "<year>_3_B1_7_2_15_1.pdf". The extension should be
      // passed without its dot, because the format adds one.
      return string.Format("{0}_{1}_{2}_{3}_{4}_{5}_{6}.{7}", fecha.Year, fecha.Month, CifEmpresa.Safe(), CodigoEmpresa.Safe(), CodigoCentro.Safe(), CodigoTrabajador.Safe(), NumeroFicha, extension);
    }

    public override string ToString() {
      // Shows the worker code and NombreCompleto, formatted with the current culture.
      return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", CodigoTrabajador, NombreCompleto);
    }

    public int CompareTo(object obj) {
      // The argument is cast directly. A different type throws InvalidCastException, and null
      // fails when dto.CodigoTrabajador is read. A new CustomSort is created for each comparison.
      var dto = (TrabajadorListadoDto)obj;
      return new CustomSort().Compare(CodigoTrabajador, dto.CodigoTrabajador);
    }

    /// <summary>
    /// Remittance row: the amounts paid by kind (the row's Importe, which the transfer file and the
    /// saved remittance read, is their sum), the garnishment references, and how and to whom it is paid.
    /// </summary>
    public decimal ImporteNominas { get => importeNominas; set { importeNominas = value; SumarImportesRemesa(); } }
    /// <summary>
    /// Each amount setter, like ImporteNominas above, stores its part and recomputes Importe. There
    /// is no equality check and no notification for the part itself. Only Importe is announced, and
    /// only when the sum actually changes.
    /// </summary>
    public decimal ImportePagasExtra { get => importePagasExtra; set { importePagasExtra = value; SumarImportesRemesa(); } }
    public decimal ImporteFiniquitosLiquidacion { get => importeFiniquitosLiquidacion; set { importeFiniquitosLiquidacion = value; SumarImportesRemesa(); } }
    public decimal ImporteFiniquitosNomina { get => importeFiniquitosNomina; set { importeFiniquitosNomina = value; SumarImportesRemesa(); } }
    public decimal ImporteAnticipos { get => importeAnticipos; set { importeAnticipos = value; SumarImportesRemesa(); } }
    public decimal ImporteBonus { get => importeBonus; set { importeBonus = value; SumarImportesRemesa(); } }
    public decimal ImporteAtrasos { get => importeAtrasos; set { importeAtrasos = value; SumarImportesRemesa(); } }
    public decimal ImporteEmbargos { get => importeEmbargos; set { importeEmbargos = value; SumarImportesRemesa(); } }
    /// <summary>
    /// Backing fields for the eight remittance parts. They start at zero, so Importe equals the sum
    /// of whichever parts have been set.
    /// </summary>
    private decimal importeNominas, importePagasExtra, importeFiniquitosLiquidacion, importeFiniquitosNomina, importeAnticipos, importeBonus, importeAtrasos, importeEmbargos;
    private void SumarImportesRemesa() {
      // All eight parts are added, embargos included. For example, nominas 1000, pagas extra 500
      // and embargos 100 give Importe 1600. A value written straight to Importe is replaced the
      // next time any part is set.
      Importe = importeNominas + importePagasExtra + importeFiniquitosLiquidacion + importeFiniquitosNomina + importeAnticipos + importeBonus + importeAtrasos + importeEmbargos;
    }
    /// <summary>
    /// These two embargo amounts are not included in the sum, so setting them leaves Importe
    /// unchanged.
    /// </summary>
    public decimal ImporteEmbargosDietas { get; set; }
    public decimal ImporteEmbargosSalarios { get; set; }
    public string ReferenciaEmbargo { get; set; }
    public string ReferenciaDietas { get; set; }
    public string ReferenciaSueldos { get; set; }
    public string ConceptoRemesa { get; set; }
    /// <summary>
    /// The payment method enum is stored next to separate header and line strings. Nothing here
    /// keeps them consistent.
    /// </summary>
    public MetodoPagoEnum MetodoPago { get; set; }
    public string MetodoPagoCabecera { get; set; }
    public string MetodoPagoLinea { get; set; }
    /// <summary>
    /// Account for the remittance payment, distinct from CuentaPagoCentro.
    /// </summary>
    public CuentaBancoDto CuentaPagoRemesaDto { get; set; }
    public string Titular { get; set; }
    /// <summary>
    /// Card fields are plain auto-properties, copied by no conversion method here.
    /// </summary>
    public string NumeroTarjeta { get; set; }
    public string Token { get; set; }
    public DateTime? FechaCaducidadTarjeta { get; set; }
    public string Idioma { get; set; }
    public string Nacionalidad { get; set; }
    /// <summary>
    /// The worker's pension plans, each with its managing entity and concepts.
    /// </summary>
    public IList<Maestros.PlanPensionDto> PlanesPension { get; set; } = new List<Maestros.PlanPensionDto>();
    /// <summary>
    /// Period of a fixed-discontinuous worker's call to work, and whether it is the incorporation
    /// to the activity.
    /// </summary>
    public DateTime? FechaInicio { get; set; }
    /// <summary>
    /// Together with FechaInicio, forms the call-to-work period. Neither end is checked against the
    /// other here.
    /// </summary>
    public DateTime? FechaFin { get; set; }
    public bool IndicadorIncorporacionActividad { get; set; }
    /// <summary>
    /// NIF/CIF of the signing representative of the worker's centre.
    /// </summary>
    public string CifRepresentante { get; set; }
  }
}
