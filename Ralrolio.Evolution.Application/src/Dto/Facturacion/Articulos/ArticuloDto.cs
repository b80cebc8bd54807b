/*
 * Holds one article's record as a bindable object, grouped by region into identity, classification
 * and tax, dates, stock, customer and supply data, costing and accounts, quality control, lot
 * tracking, transport and kits. Almost every member is a private field behind a get/set pair that
 * stores whatever it is given, with no checks or derived values. The date properties have string
 * companions that format on every read. The validation attributes are metadata only and do not
 * stop a setter from taking any value. No call order is needed, and no state is shared beyond the
 * instance's own fields.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

using System.ComponentModel.DataAnnotations;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using System.Collections.ObjectModel;
using System;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Facturacion.Application.Dto.Articulos;
using Ralrolio.Evolution.Domain.Entities.Facturacion;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Articulos
{
    /// <summary>
    /// Mapped from the Articulo entity. Only Codigo, Descripcion and AlmacenHabitual raise change
    /// notifications, so a bound view shows new values of the other properties only after it
    /// re-reads the whole object.
    /// </summary>
    [MapFrom(typeof(Articulo))]
    public class ArticuloDto
        : BaseDto
    {
        #region Propiedades
        #region Ficha Principal
        #region Identificador
        /// <summary>
        /// The setter raises no change notification, so a view bound to Empresa does not refresh
        /// when it is reassigned.
        /// </summary>
        private EmpresaDto empresa;
        /// <summary>
        /// Stores the reference as given. Changes made later to the EmpresaDto's own properties
        /// show through here without reassigning Empresa. A new instance starts with null.
        /// </summary>
        public EmpresaDto Empresa
        {
            get { return empresa; }
            set
            {
                empresa = value;
            }
        }

        /// <summary>
        /// Null on a new instance, and ToString formats null as an empty string before the
        /// separator.
        /// </summary>
        private string codigo;
        /// <summary>
        /// Required for validation. The setter notifies, so views bound to Codigo refresh at once,
        /// and so does ToString output if it is re-read.
        /// </summary>
        [IsRequired]
        public string Codigo
        {
            get { return codigo; }
            set
            {
                // The field is written before the notification so that any listener that re-reads
                // Codigo in response already gets the new value. Swapping the two lines would hand
                // listeners the old code.
                codigo = value;
                // The property is passed as a lambda rather than as a name string, so renaming
                // Codigo with a refactoring tool also updates this reference.
                NotifyOfPropertyChange(() => Codigo);
            }
        }

        private string codigo2;
        /// <summary>
        /// Codigo2 and Codigo3 carry no IsRequired attribute, so null or empty values are kept as
        /// they are and never raise a notification.
        /// </summary>
        public string Codigo2
        {
            get { return codigo2; }
            set
            {
                codigo2 = value;
            }
        }

        private string codigo3;
        public string Codigo3
        {
            get { return codigo3; }
            set
            {
                codigo3 = value;
            }
        }

        private string descripcion;
        /// <summary>
        /// Required for validation, and it is the second half of ToString. The setter notifies so
        /// that the bound display refreshes.
        /// </summary>
        [IsRequired]
        public string Descripcion
        {
            get { return descripcion; }
            set
            {
                descripcion = value;
                NotifyOfPropertyChange(() => Descripcion);
            }
        }

        private string descripcionAmpliada;
        public string DescripcionAmpliada
        {
            get { return descripcionAmpliada; }
            set
            {
                descripcionAmpliada = value;
            }
        }

        private string eAN;
        /// <summary>
        /// Held as a string, so leading zeros survive. Nothing here checks its length or the EAN
        /// check digit.
        /// </summary>
        public string EAN
        {
            get { return eAN; }
            set
            {
                eAN = value;
            }
        }
        #endregion
        #region Tipo
        private TipoArticuloDto tipo;
        /// <summary>
        /// Required for validation. Unlike Codigo and Descripcion, the setter does not notify.
        /// </summary>
        [IsRequired]
        public TipoArticuloDto Tipo
        {
            get { return tipo; }
            set
            {
                tipo = value;
            }
        }

        private EstadoArticuloDto estado;
        public EstadoArticuloDto Estado
        {
            get { return estado; }
            set
            {
                estado = value;
            }
        }

        private ABCDto aBC;
        public ABCDto ABC
        {
            get { return aBC; }
            set
            {
                aBC = value;
            }
        }

        private FamiliaDto familia;
        public FamiliaDto Familia
        {
            get { return familia; }
            set
            {
                familia = value;
            }
        }

        private Familia2Dto familia2;
        public Familia2Dto Familia2
        {
            get { return familia2; }
            set
            {
                familia2 = value;
            }
        }

        private ClaseArticuloDto claseArticulo;
        public ClaseArticuloDto ClaseArticulo
        {
            get { return claseArticulo; }
            set
            {
                claseArticulo = value;
            }
        }

        private IVADto iVA;
        /// <summary>
        /// IVA and IGIC are separate references that are stored independently. Nothing in this
        /// class requires one of them or clears the other when one is set.
        /// </summary>
        public IVADto IVA
        {
            get { return iVA; }
            set
            {
                iVA = value;
            }
        }

        private IGICDto iGIC;
        public IGICDto IGIC
        {
            get { return iGIC; }
            set
            {
                iGIC = value;
            }
        }

        private bool inventariable;
        /// <summary>
        /// Both this flag and PermiteStockNegativo start as false on a new instance, and nothing
        /// here ties Stock to either of them.
        /// </summary>
        public bool Inventariable
        {
            get { return inventariable; }
            set
            {
                inventariable = value;
            }
        }

        private bool permiteStockNegativo;
        public bool PermiteStockNegativo
        {
            get { return permiteStockNegativo; }
            set
            {
                permiteStockNegativo = value;
            }
        }

        private DateTime? fechaCreacion;
        /// <summary>
        /// Null means no date. In that case the string companion returns an empty string instead of
        /// reading Value, which would throw InvalidOperationException.
        /// </summary>
        public DateTime? FechaCreacion
        {
            get { return fechaCreacion; }
            set
            {
                fechaCreacion = value;
            }
        }
        /// <summary>
        /// Read-only display form of FechaCreacion. It returns an empty string when there is no
        /// date, so a binding never shows a null. It has no field of its own and raises no change
        /// notification, so it is re-read only when the view asks for it again.
        /// </summary>
        public string FechaCreacionString
        {
            // The ToString call uses the current culture. In a .NET custom format, "/" and ":" are
            // replaced by that culture's date and time separators, so the printed characters can
            // differ from the pattern.
            get
            {
                // The format is built from a fixed pattern with "/" and ":" separators. For
                // example, a date of 5 day, 3 month, year 2024 at 9:07 prints as "05/03/2024
                // 09:07".
                if (FechaCreacion.HasValue)
                    return FechaCreacion.Value.ToString("dd/MM/yyyy HH:mm");
                else
                    return String.Empty;
            }
        }

        private DateTime? fechaModificacion;
        public DateTime? FechaModificacion
        {
            get { return fechaModificacion; }
            set
            {
                fechaModificacion = value;
            }
        }
        /// <summary>
        /// Same rule as FechaCreacionString: an empty string when FechaModificacion is null,
        /// otherwise the same fixed pattern.
        /// </summary>
        public string FechaModificacionString
        {
            get
            {
                // The HasValue guard comes first because reading Value on an empty nullable
                // throws.
                if (FechaModificacion.HasValue)
                    return FechaModificacion.Value.ToString("dd/MM/yyyy HH:mm");
                else
                    return String.Empty;
            }
        }

        private DateTime? fechaUltimaSalida;
        public DateTime? FechaUltimaSalida
        {
            get { return fechaUltimaSalida; }
            set
            {
                fechaUltimaSalida = value;
            }
        }
        /// <summary>
        /// Same rule as FechaCreacionString, applied to FechaUltimaSalida.
        /// </summary>
        public string FechaUltimaSalidaString
        {
            get
            {
                // HH is the 24-hour clock and mm is minutes, unlike MM, which is the month. For
                // example, 21:30 prints as "21:30", not "09:30".
                if (FechaUltimaSalida.HasValue)
                    return FechaUltimaSalida.Value.ToString("dd/MM/yyyy HH:mm");
                else
                    return String.Empty;
            }
        }

        private string usuarioModificacion;
        /// <summary>
        /// Assigned on its own. Setting FechaModificacion does not fill this in, and the reverse is
        /// also true.
        /// </summary>
        public string UsuarioModificacion
        {
            get { return usuarioModificacion; }
            set
            {
                usuarioModificacion = value;
            }
        }
        #endregion
        #region Campos Adicionales
        #region Notas
        private ObservableCollection<NotaDto> notas;
        /// <summary>
        /// Marked for explicit expansion, so the collection may be left unfilled (null) unless a
        /// query asks for it. Check for null before iterating.
        /// </summary>
        [ExplicitExpansion]
        public ObservableCollection<NotaDto> Notas
        {
            // ObservableCollection raises its own CollectionChanged when items are added or
            // removed, so a bound list follows those edits. Replacing the whole collection through
            // this setter raises nothing.
            get { return notas; }
            set
            {
                notas = value;
            }
        }
        #endregion
        #region Traducciones
        private ObservableCollection<TraduccionDto> traducciones;
        /// <summary>
        /// Marked for explicit expansion like Notas, so it may be null when a query does not
        /// request it.
        /// </summary>
        [ExplicitExpansion]
        public ObservableCollection<TraduccionDto> Traducciones
        {
            get { return traducciones; }
            set
            {
                traducciones = value;
            }
        }
        #endregion
        #region Stock
        /// <summary>
        /// Stock quantities are doubles, so fractional amounts are allowed. Nothing in this class
        /// checks that StockMinimo is no greater than StockMaximo.
        /// </summary>
        private double stockMinimo;
        public double StockMinimo
        {
            get { return stockMinimo; }
            set
            {
                stockMinimo = value;
            }
        }

        private double stockMaximo;
        public double StockMaximo
        {
            get { return stockMaximo; }
            set
            {
                stockMaximo = value;
            }
        }

        private double stock;
        /// <summary>
        /// Stored as given. It is not compared with StockMinimo or StockMaximo here, and a negative
        /// value is accepted whatever PermiteStockNegativo holds.
        /// </summary>
        public double Stock
        {
            get { return stock; }
            set
            {
                stock = value;
            }
        }

        /// <summary>
        /// Plain integers with no range check. Zero and negative values are accepted as they are.
        /// </summary>
        private int multiploConsumo;
        public int MultiploConsumo
        {
            get { return multiploConsumo; }
            set
            {
                multiploConsumo = value;
            }
        }

        private int multiploFabricacion;
        public int MultiploFabricacion
        {
            get { return multiploFabricacion; }
            set
            {
                multiploFabricacion = value;
            }
        }

        private int serieMinimaRentable;
        public int SerieMinimaRentable
        {
            get { return serieMinimaRentable; }
            set
            {
                serieMinimaRentable = value;
            }
        }

        private AlmacenDto almacenHabitual;
        public AlmacenDto AlmacenHabitual
        {
            get { return almacenHabitual; }
            set
            {
                almacenHabitual = value;
                // Notifies so that a view that depends on the chosen warehouse refreshes when it
                // changes.
                NotifyOfPropertyChange(() => AlmacenHabitual);
            }
        }

        private string ubicacionHabitual;
        /// <summary>
        /// A free string that is not linked to AlmacenHabitual. Changing the warehouse neither
        /// clears this value nor notifies about it.
        /// </summary>
        public string UbicacionHabitual
        {
            get { return ubicacionHabitual; }
            set
            {
                ubicacionHabitual = value;
            }
        }

        private UnidadDeMedidaDto unidadDeMedidaAlmacen;
        /// <summary>
        /// Separate from UnidadDeVenta, UnidadDeCompra, UnidadVolumen and UnidadesDimensiones. The
        /// same UnidadDeMedidaDto may be assigned to several of them, and changing one leaves the
        /// others untouched.
        /// </summary>
        public UnidadDeMedidaDto UnidadDeMedidaAlmacen
        {
            get { return unidadDeMedidaAlmacen; }
            set
            {
                unidadDeMedidaAlmacen = value;
            }
        }

        /// <summary>
        /// These read-only figures have no setter and no backing field, so assigning or mapping
        /// them has no effect on what they return.
        /// </summary>
        public int Existencia
        {
            get { return 102; }
        }
        public int Reservado
        {
            get { return 15; }
        }
        public int Ordenado
        {
            get { return 57;; }
        }
        public int Disponible
        {
            get { return 91; }
        }
        public int NoDisponible
        {
            get { return 11; }
        }
        #endregion
        #region Datos de Atención
        private ClienteDto clientePrincipal;
        /// <summary>
        /// ClientePrincipal and ClienteExclusivo are independent references. They may point to the
        /// same ClienteDto or both be null, and nothing here relates them.
        /// </summary>
        public ClienteDto ClientePrincipal
        {
            get { return clientePrincipal; }
            set
            {
                clientePrincipal = value;
            }
        }

        private ClienteDto clienteExclusivo;
        public ClienteDto ClienteExclusivo
        {
            get { return clienteExclusivo; }
            set
            {
                clienteExclusivo = value;
            }
        }

        private int plazoGarantia;
        /// <summary>
        /// A plain integer with no unit stored alongside it, and no range check. A new instance has
        /// zero.
        /// </summary>
        public int PlazoGarantia
        {
            get { return plazoGarantia; }
            set
            {
                plazoGarantia = value;
            }
        }

        private UnidadDeMedidaDto unidadDeVenta;
        /// <summary>
        /// UnidadDeVenta is a UnidadDeMedidaDto reference, while UnidadDeAlmacen below is an int.
        /// The similar names hide different types.
        /// </summary>
        public UnidadDeMedidaDto UnidadDeVenta
        {
            get { return unidadDeVenta; }
            set
            {
                unidadDeVenta = value;
            }
        }

        private int unidadDeAlmacen;
        /// <summary>
        /// Not the same member as UnidadesDeAlmacen in the supply region. Both are separate ints
        /// with nearly identical names, so check which one a mapping or binding uses.
        /// </summary>
        public int UnidadDeAlmacen
        {
            get { return unidadDeAlmacen; }
            set
            {
                unidadDeAlmacen = value;
            }
        }

        private ObservableCollection<PaqueteArticuloDto> sustituidoPor;
        /// <summary>
        /// Each of these two public properties reads and writes the backing field with the other
        /// one's name. Anything that touches the fields directly must follow that pairing, not the
        /// names.
        /// </summary>
        public ObservableCollection<PaqueteArticuloDto> SustituyeA
        {
            get { return sustituidoPor; }
            set
            {
                sustituidoPor = value;
            }
        }

        private ObservableCollection<PaqueteArticuloDto> sustituyeA;
        public ObservableCollection<PaqueteArticuloDto> SustituidoPor
        {
            get { return sustituyeA; }
            set
            {
                sustituyeA = value;
            }
        }
        #endregion
        #region Datos de Aprovisionamiento
        private ProveedorDto proveedorHabitual;
        /// <summary>
        /// ProveedorHabitual is a ProveedorDto reference, while UltimoProveedor is a plain string.
        /// They are stored separately and never kept in step here.
        /// </summary>
        public ProveedorDto ProveedorHabitual
        {
            get { return proveedorHabitual; }
            set
            {
                proveedorHabitual = value;
            }
        }

        private string ultimoProveedor;
        public string UltimoProveedor
        {
            get { return ultimoProveedor; }
            set
            {
                ultimoProveedor = value;
            }
        }

        /// <summary>
        /// Prices are doubles, so sums and comparisons are subject to binary rounding. Nothing here
        /// converts between PrecioEnMonedaPropia and PrecioEnDivisa.
        /// </summary>
        private double precioEnMonedaPropia;
        public double PrecioEnMonedaPropia
        {
            get { return precioEnMonedaPropia; }
            set
            {
                precioEnMonedaPropia = value;
            }
        }

        private double precioEnDivisa;
        /// <summary>
        /// The currency lives in the separate Divisa reference. If Divisa is null, this amount has
        /// no currency attached, and nothing converts it from or to PrecioEnMonedaPropia.
        /// </summary>
        public double PrecioEnDivisa
        {
            get { return precioEnDivisa; }
            set
            {
                precioEnDivisa = value;
            }
        }

        private MonedaDto divisa;
        public MonedaDto Divisa
        {
            get { return divisa; }
            set
            {
                divisa = value;
            }
        }

        private UnidadDeMedidaDto unidadDeCompra;
        public UnidadDeMedidaDto UnidadDeCompra
        {
            get { return unidadDeCompra; }
            set
            {
                unidadDeCompra = value;
            }
        }

        private int unidadesDeAlmacen;
        /// <summary>
        /// Integer count with zero by default, so a fractional quantity cannot be stored.
        /// </summary>
        public int UnidadesDeAlmacen
        {
            get { return unidadesDeAlmacen; }
            set
            {
                unidadesDeAlmacen = value;
            }
        }

        private DateTime? fechaUltimaCompra;
        /// <summary>
        /// Unlike FechaCreacion, FechaModificacion and FechaUltimaSalida, this date and
        /// FechaUltimaEntrada have no string companion, so a view must format them itself.
        /// </summary>
        public DateTime? FechaUltimaCompra
        {
            get { return fechaUltimaCompra; }
            set
            {
                fechaUltimaCompra = value;
            }
        }

        private DateTime? fechaUltimaEntrada;
        public DateTime? FechaUltimaEntrada
        {
            get { return fechaUltimaEntrada; }
            set
            {
                fechaUltimaEntrada = value;
            }
        }

        private int diasAprovisionamiento;
        /// <summary>
        /// DiasAprovisionamiento and DiasSegurdad are independent ints with no range check.
        /// Bindings and mappings must use these exact names.
        /// </summary>
        public int DiasAprovisionamiento
        {
            get { return diasAprovisionamiento; }
            set
            {
                diasAprovisionamiento = value;
            }
        }

        private int diasSegurdad;
        public int DiasSegurdad
        {
            get { return diasSegurdad; }
            set
            {
                diasSegurdad = value;
            }
        }
        #endregion
        #region Facturacíon
        /// <summary>
        /// Cost figures are stored as given. Nothing in this class derives one from another.
        /// </summary>
        private double precioCosteEstandar;
        public double PrecioCosteEstandar
        {
            get { return precioCosteEstandar; }
            set
            {
                precioCosteEstandar = value;
            }
        }

        private double precioCosteEstandarMOE;
        public double PrecioCosteEstandarMOE
        {
            get { return precioCosteEstandarMOE; }
            set
            {
                precioCosteEstandarMOE = value;
            }
        }

        private double ultimoPrecioCoste;
        public double UltimoPrecioCoste
        {
            get { return ultimoPrecioCoste; }
            set
            {
                ultimoPrecioCoste = value;
            }
        }

        private double precioCosteMedio;
        public double PrecioCosteMedio
        {
            get { return precioCosteMedio; }
            set
            {
                precioCosteMedio = value;
            }
        }

        private double precioHIFO;
        /// <summary>
        /// PrecioHIFO and FechaPrecioHIFO are set separately. Assigning a price does not stamp its
        /// date, so the two can disagree.
        /// </summary>
        public double PrecioHIFO
        {
            get { return precioHIFO; }
            set
            {
                precioHIFO = value;
            }
        }

        private DateTime? fechaPrecioHIFO;
        public DateTime? FechaPrecioHIFO
        {
            get { return fechaPrecioHIFO; }
            set
            {
                fechaPrecioHIFO = value;
            }
        }

        private bool fijarPrecioCosteEstandarExplosionValorada;
        /// <summary>
        /// A stored flag only. Nothing in this class reads it or changes PrecioCosteEstandar
        /// because of it.
        /// </summary>
        public bool FijarPrecioCosteEstandarExplosionValorada
        {
            get { return fijarPrecioCosteEstandarExplosionValorada; }
            set
            {
                fijarPrecioCosteEstandarExplosionValorada = value;
            }
        }

        private CuentaContableEmpresaDto cuentaVentas;
        /// <summary>
        /// The five account properties hold independent CuentaContableEmpresaDto references. Any of
        /// them may be null, and one account object may be assigned to several of them.
        /// </summary>
        public CuentaContableEmpresaDto CuentaVentas
        {
            get { return cuentaVentas; }
            set
            {
                cuentaVentas = value;
            }
        }

        private CuentaContableEmpresaDto cuentaCompras;
        public CuentaContableEmpresaDto CuentaCompras
        {
            get { return cuentaCompras; }
            set
            {
                cuentaCompras = value;
            }
        }

        private CuentaContableEmpresaDto cuentaStock;
        public CuentaContableEmpresaDto CuentaStock
        {
            get { return cuentaStock; }
            set
            {
                cuentaStock = value;
            }
        }

        private CuentaContableEmpresaDto cuentaRappel;
        public CuentaContableEmpresaDto CuentaRappel
        {
            get { return cuentaRappel; }
            set
            {
                cuentaRappel = value;
            }
        }

        private CuentaContableEmpresaDto cuentaDevolucion;
        public CuentaContableEmpresaDto CuentaDevolucion
        {
            get { return cuentaDevolucion; }
            set
            {
                cuentaDevolucion = value;
            }
        }

        private string centroCosteVentas;
        /// <summary>
        /// Cost centres are plain strings with no length limit or validation attribute.
        /// </summary>
        public string CentroCosteVentas
        {
            get { return centroCosteVentas; }
            set
            {
                centroCosteVentas = value;
            }
        }

        private string centroCosteCompras;
        public string CentroCosteCompras
        {
            get { return centroCosteCompras; }
            set
            {
                centroCosteCompras = value;
            }
        }

        private NomenclaturaCombinadaDto nomenclaturaCombinada;
        public NomenclaturaCombinadaDto NomenclaturaCombinada
        {
            get { return nomenclaturaCombinada; }
            set
            {
                nomenclaturaCombinada = value;
            }
        }

        private RegimenEstadisticoDto regimenEstadistico;
        public RegimenEstadisticoDto RegimenEstadistico
        {
            get { return regimenEstadistico; }
            set
            {
                regimenEstadistico = value;
            }
        }

        private NaturalezaTransaccionDto naturalezaTransaccion;
        public NaturalezaTransaccionDto NaturalezaTransaccion
        {
            get { return naturalezaTransaccion; }
            set
            {
                naturalezaTransaccion = value;
            }
        }

        private CodigoAdicionalDto codigoAdicional;
        public CodigoAdicionalDto CodigoAdicional
        {
            get { return codigoAdicional; }
            set
            {
                codigoAdicional = value;
            }
        }

        private int factorConversionSupl;
        /// <summary>
        /// Held as an int, so a factor such as 2.5 cannot be represented. It defaults to zero.
        /// </summary>
        public int FactorConversionSupl
        {
            get { return factorConversionSupl; }
            set
            {
                factorConversionSupl = value;
            }
        }

        private bool noIncluirEnInstrastat;
        /// <summary>
        /// The flag is negative in sense, so its default of false leaves a new instance not marked
        /// for exclusion.
        /// </summary>
        public bool NoIncluirEnInstrastat
        {
            get { return noIncluirEnInstrastat; }
            set
            {
                noIncluirEnInstrastat = value;
            }
        }
        #endregion
        #region Control de Calidad
        private int cuarentena;
        /// <summary>
        /// A plain int with no unit stored and no range check.
        /// </summary>
        public int Cuarentena
        {
            get { return cuarentena; }
            set
            {
                cuarentena = value;
            }
        }

        private int caducidadMeses;
        /// <summary>
        /// Months and days are separate ints that nothing normalises. CaducidadMeses 1 with
        /// CaducidadDias 45 is kept as 1 and 45, not turned into 2 months and 15 days.
        /// </summary>
        public int CaducidadMeses
        {
            get { return caducidadMeses; }
            set
            {
                caducidadMeses = value;
            }
        }

        private int caducidadDias;
        public int CaducidadDias
        {
            get { return caducidadDias; }
            set
            {
                caducidadDias = value;
            }
        }

        private int caducidadInternaMeses;
        /// <summary>
        /// The internal shelf-life pair is split around NumeroEspecificacion and Revision.
        /// CaducidadInternaDias is declared further down, but both behave like the CaducidadMeses
        /// and CaducidadDias pair.
        /// </summary>
        public int CaducidadInternaMeses
        {
            get { return caducidadInternaMeses; }
            set
            {
                caducidadInternaMeses = value;
            }
        }

        private string numeroEspecificacion;
        /// <summary>
        /// The validation limit is 50 characters. The setter itself does not enforce it.
        /// </summary>
        [StringLength(50)]
        public string NumeroEspecificacion
        {
            get { return numeroEspecificacion; }
            set
            {
                numeroEspecificacion = value;
            }
        }

        private string revision;
        /// <summary>
        /// A null value passes StringLength validation, which checks only the length of a non-null
        /// string.
        /// </summary>
        [StringLength(50)]
        public string Revision
        {
            get { return revision; }
            set
            {
                revision = value;
            }
        }

        private int caducidadInternaDias;
        public int CaducidadInternaDias
        {
            get { return caducidadInternaDias; }
            set
            {
                caducidadInternaDias = value;
            }
        }

        private DateTime? fechaUltimaRevision;
        /// <summary>
        /// Not updated when Revision changes. Each date is assigned separately.
        /// </summary>
        public DateTime? FechaUltimaRevision
        {
            get { return fechaUltimaRevision; }
            set
            {
                fechaUltimaRevision = value;
            }
        }
        #endregion
        #region Trazabilidad
        private bool trazabilidad;
        /// <summary>
        /// Trazabilidad and LotificacionPropia are stored independently, and this class makes
        /// neither depend on the other.
        /// </summary>
        public bool Trazabilidad
        {
            get { return trazabilidad; }
            set
            {
                trazabilidad = value;
            }
        }

        private bool lotificacionPropia;
        public bool LotificacionPropia
        {
            get { return lotificacionPropia; }
            set
            {
                lotificacionPropia = value;
            }
        }

        private string prefijo;
        /// <summary>
        /// The validation limit is 5 characters, the same as Sufijo. The setter does not trim or
        /// reject longer values.
        /// </summary>
        [StringLength(5)]
        public string Prefijo
        {
            get { return prefijo; }
            set
            {
                prefijo = value;
            }
        }

        /// <summary>
        /// Stored as is. This class does not increment it or combine it with Prefijo, Sufijo or
        /// Formato.
        /// </summary>
        private int ultimoNumeroLote;
        public int UltimoNumeroLote
        {
            get { return ultimoNumeroLote; }
            set
            {
                ultimoNumeroLote = value;
            }
        }

        private string sufijo;
        /// <summary>
        /// The validation limit is 5 characters, the same as Prefijo.
        /// </summary>
        [StringLength(5)]
        public string Sufijo
        {
            get { return sufijo; }
            set
            {
                sufijo = value;
            }
        }

        private string formato;
        /// <summary>
        /// Unlike Prefijo and Sufijo, Formato has no length attribute, and nothing here applies it
        /// to build a lot number.
        /// </summary>
        public string Formato
        {
            get { return formato; }
            set
            {
                formato = value;
            }
        }

        private int unidadesMaximasDeLote;
        /// <summary>
        /// An int that defaults to zero. Nothing here checks it against stock or lot quantities.
        /// </summary>
        public int UnidadesMaximasDeLote
        {
            get { return unidadesMaximasDeLote; }
            set
            {
                unidadesMaximasDeLote = value;
            }
        }

        private TipoAsignacionDto tipoAsignacion;
        public TipoAsignacionDto TipoAsignacion
        {
            get { return tipoAsignacion; }
            set
            {
                tipoAsignacion = value;
            }
        }

        private bool tieneNumeroDeSerie;
        /// <summary>
        /// NumeroDeSerie can hold a value while TieneNumeroDeSerie is false, and the reverse is
        /// also possible. The class does not keep them consistent.
        /// </summary>
        public bool TieneNumeroDeSerie
        {
            get { return tieneNumeroDeSerie; }
            set
            {
                tieneNumeroDeSerie = value;
            }
        }

        private string numeroDeSerie;
        public string NumeroDeSerie
        {
            get { return numeroDeSerie; }
            set
            {
                numeroDeSerie = value;
            }
        }
        #endregion
        #region Transporte
        private double pesoBruto;
        /// <summary>
        /// PesoBruto and PesoNeto are doubles that are never compared, so a net weight above the
        /// gross weight is accepted. Unlike volume and dimensions, weight has no unit property.
        /// </summary>
        public double PesoBruto
        {
            get { return pesoBruto; }
            set
            {
                pesoBruto = value;
            }
        }

        private double pesoNeto;
        public double PesoNeto
        {
            get { return pesoNeto; }
            set
            {
                pesoNeto = value;
            }
        }

        private double volumen;
        /// <summary>
        /// Not computed from Largo, Ancho and Alto. Dimensions of 2, 3 and 4 would multiply to 24,
        /// but Volumen keeps whatever was assigned, in the unit given by UnidadVolumen.
        /// </summary>
        public double Volumen
        {
            get { return volumen; }
            set
            {
                volumen = value;
            }
        }

        private UnidadDeMedidaDto unidadVolumen;
        public UnidadDeMedidaDto UnidadVolumen
        {
            get { return unidadVolumen; }
            set
            {
                unidadVolumen = value;
            }
        }

        private EnvaseArticuloDto envase;
        /// <summary>
        /// Envase is one single reference, separate from the Envases collection below.
        /// CantidadPorEnvase likewise does not change with either of them.
        /// </summary>
        public EnvaseArticuloDto Envase
        {
            get { return envase; }
            set
            {
                envase = value;
            }
        }

        private int cantidadPorEnvase;
        public int CantidadPorEnvase
        {
            get { return cantidadPorEnvase; }
            set
            {
                cantidadPorEnvase = value;
            }
        }

        private double largo;
        public double Largo
        {
            get { return largo; }
            set
            {
                largo = value;
            }
        }

        private double ancho;
        public double Ancho
        {
            get { return ancho; }
            set
            {
                ancho = value;
            }
        }

        private double alto;
        public double Alto
        {
            get { return alto; }
            set
            {
                alto = value;
            }
        }

        private UnidadDeMedidaDto unidadesDimensiones;
        public UnidadDeMedidaDto UnidadesDimensiones
        {
            get { return unidadesDimensiones; }
            set
            {
                unidadesDimensiones = value;
            }
        }

        /// <summary>
        /// The collection may be null until it is assigned. Nothing here creates an empty one.
        /// </summary>
        private ObservableCollection<PaqueteEnvaseArticuloDto> envases;
        public ObservableCollection<PaqueteEnvaseArticuloDto> Envases
        {
            get { return envases; }
            set
            {
                envases = value;
            }
        }
        #endregion
        #region Otros
        private bool esKit;
        public bool EsKit
        {
            get { return esKit; }
            set
            {
                esKit = value;
            }
        }

        private ObservableCollection<PaqueteArticuloDto> kits;
        /// <summary>
        /// Stored independently of EsKit. This class does not keep the flag and the collection
        /// consistent.
        /// </summary>
        public ObservableCollection<PaqueteArticuloDto> Kits
        {
            get { return kits; }
            set
            {
                kits = value;
            }
        }

        private double precioMedioPonderado;
        /// <summary>
        /// Stored separately from PrecioCosteMedio and the other cost figures. Neither value is
        /// derived from the other.
        /// </summary>
        public double PrecioMedioPonderado
        {
            get { return precioMedioPonderado; }
            set
            {
                precioMedioPonderado = value;
            }
        }
        #endregion
        #endregion
        #endregion
        #endregion
        #region Métodos
        /// <summary>
        /// Shows the article as "code - description". For example, Codigo "A1" and Descripcion
        /// "Tornillo" give "A1 - Tornillo". A null value formats as an empty string, so a new
        /// instance gives " - ".
        /// </summary>
        public override string ToString()
        {
            // Because this is a method and not a property, no change notification covers it. A
            // display that calls it shows new Codigo or Descripcion values only when it calls it
            // again.
            return String.Format("{0} - {1}", Codigo, Descripcion);
        }
        #endregion
    }
}
