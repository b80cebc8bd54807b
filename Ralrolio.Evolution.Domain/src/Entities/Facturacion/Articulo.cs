/*
 * Holds the data of an Articulo as a flat set of private fields, each exposed through a get/set
 * property that stores the value exactly as given, with no checks. Rules about those values are
 * applied only when one of the two Validate overloads runs, which hands the instance to a new
 * ArticuloValidation. Until then an instance can hold any combination of values. Three chaining
 * helpers set Codigo, Descripcion or Empresa and return the same instance, and ToString shows only
 * the description. Only code in this assembly or a derived type can call the constructor, because
 * it is protected internal.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using FluentValidation;
using Ralrolio.Evolution.Domain.Validation.Facturacion;
using FluentValidation.Internal;
using System.Collections.Generic;
using System;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion
{
    /// <summary>
    /// Overrides both Validate methods of ValidatableEntity; every other member is plain storage or
    /// a chaining helper, so any rule about these values lives in the validator, not here.
    /// </summary>
    public class Articulo : ValidatableEntity
    {
        #region Atributos

        /// <summary>
        /// No field is initialised, so numbers start at 0, bools at false, and nullable dates and
        /// object references at null until a setter assigns them.
        /// </summary>
        private Empresa _empresa;
        private string _codigo;
        private string _codigo2;
        private string _codigo3;
        private string _descripcion;
        private string _descripcionAmpliada;
        private string _ean;
        private TipoArticulo _tipo;
        private EstadoArticulo _estado;
        private ABC _abc;
        private Familia _familia;
        private Familia2 _familia2;
        private ClaseArticulo _claseArticulo;
        private IVA _iva;
        private IGIC _igic;
        private bool _inventariable;
        private bool _permiteStockNegativo;
        private Nullable<DateTime> _fechaCreacion;
        private Nullable<DateTime> _fechaModificacion;
        private Nullable<DateTime> _fechaUltimaSalida;
        private string _usuarioModificacion;
        /// <summary>
        /// The collection fields also start null, since the constructor creates no lists; code that
        /// adds a Nota or Traduccion to a fresh instance has to assign a list through the property
        /// first.
        /// </summary>
        private IList<Nota> _notas;
        private IList<Traduccion> _traducciones;
        /// <summary>
        /// Stock figures are doubles, so fractional quantities are accepted, and nothing here keeps
        /// _stock between _stockMinimo and _stockMaximo.
        /// </summary>
        private double _stockMinimo;
        private double _stockMaximo;
        private double _stock;
        private int _multiploConsumo;
        private int _multiploFabricacion;
        private int _serieMinimaRentable;
        private Almacen _almacenHabitual;
        private string _ubicacionHabitual;
        private UnidadDeMedida _unidadDeMedidaAlmacen;
        private Cliente _clientePrincipal;
        private Cliente _clienteExclusivo;
        private int _plazoGarantia;
        private UnidadDeMedida _unidadDeVenta;
        /// <summary>
        /// _unidadDeAlmacen and _unidadesDeAlmacen are two separate int fields, distinct from the
        /// UnidadDeMedida-typed unit fields; nothing links them.
        /// </summary>
        private int _unidadDeAlmacen;
        private IList<PaqueteArticulo> _sustituyeA;
        private IList<PaqueteArticulo> _sustituidoPor;
        private Proveedor _proveedorHabitual;
        private string _ultimoProveedor;
        /// <summary>
        /// Prices are doubles, which are binary floating point, so a value such as 0.1 is stored
        /// approximately and sums can show tiny rounding differences.
        /// </summary>
        private double _precioEnMonedaPropia;
        private double _precioEnDivisa;
        private Moneda _divisa;
        private UnidadDeMedida _unidadDeCompra;
        private int _unidadesDeAlmacen;
        private Nullable<DateTime> _fechaUltimaCompra;
        private Nullable<DateTime> _fechaUltimaEntrada;
        private int _diasAprovisionamiento;
        private int _diasSegurdad;
        private double _precioCosteEstandar;
        private double _precioCosteEstandarMOE;
        private double _ultimoPrecioCoste;
        private double _precioCosteMedio;
        private double _precioHIFO;
        private Nullable<DateTime> _fechaPrecioHIFO;
        private bool _fijarPrecioCosteEstandarExplosionValorada;
        private CuentaContableEmpresa _cuentaVentas;
        private CuentaContableEmpresa _cuentaCompras;
        private CuentaContableEmpresa _cuentaStock;
        private CuentaContableEmpresa _cuentaRappel;
        private CuentaContableEmpresa _cuentaDevolucion;
        private string _centroCosteVentas;
        private string _centroCosteCompras;
        private NomenclaturaCombinada _nomenclaturaCombinada;
        private RegimenEstadistico _regimenEstadistico;
        private NaturalezaTransaccion _naturalezaTransaccion;
        private CodigoAdicional _codigoAdicional;
        private int _factorConversionSupl;
        private bool _noIncluirEnInstrastat;
        private int _cuarentena;
        private int _caducidadMeses;
        private int _caducidadDias;
        private int _caducidadInternaMeses;
        private int _caducidadInternaDias;
        private string _numeroEspecificacion;
        private string _revision;
        private Nullable<DateTime> _fechaUltimaRevision;
        private bool _trazabilidad;
        private bool _lotificacionPropia;
        private string _prefijo;
        private int _ultimoNumeroLote;
        private string _sufijo;
        private string _formato;
        private int _unidadesMaximasDeLote;
        private TipoAsignacion _tipoAsignacion;
        private bool _tieneNumeroDeSerie;
        private string _numeroDeSerie;
        private double _pesoBruto;
        private double _pesoNeto;
        private double _volumen;
        private UnidadDeMedida _unidadVolumen;
        private EnvaseArticulo _envase;
        private int _cantidadPorEnvase;
        private double _largo;
        private double _ancho;
        private double _alto;
        private UnidadDeMedida _unidadesDimensiones;
        private IList<PaqueteEnvaseArticulo> _envases;
        private bool _esKit;
        private IList<PaqueteArticulo> _kits;
        private double _precioMedioPonderado;

        #endregion

        /// <summary>
        /// protected internal means only this assembly or derived types can call it. It sets
        /// nothing, so a new instance holds the defaults described on the fields.
        /// </summary>
        internal protected Articulo()
		{
		}

        #region Propiedades

        /// <summary>
        /// Every property whose type is not a string, number, bool or nullable date is virtual,
        /// like this one, and the others are not. A subclass can override only the virtual ones.
        /// </summary>
        public virtual Empresa Empresa
        {
            get { return _empresa; }
            set { _empresa = value; }
        }

        /// <summary>
        /// The setter accepts null, empty or duplicate codes; any check on them happens only inside
        /// Validate.
        /// </summary>
        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        public string Codigo2
        {
            get { return _codigo2; }
            set { _codigo2 = value; }
        }

        public string Codigo3
        {
            get { return _codigo3; }
            set { _codigo3 = value; }
        }

        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        public string DescripcionAmpliada
        {
            get { return _descripcionAmpliada; }
            set { _descripcionAmpliada = value; }
        }

        /// <summary>
        /// EAN is kept as a string, so leading zeros survive, and no check digit or length is
        /// verified here.
        /// </summary>
        public string EAN
        {
            get { return _ean; }
            set { _ean = value; }
        }

        public virtual TipoArticulo Tipo
        {
            get { return _tipo; }
            set { _tipo = value; }
        }

        public virtual EstadoArticulo Estado
        {
            get { return _estado; }
            set { _estado = value; }
        }

        public virtual ABC ABC
        {
            get { return _abc; }
            set { _abc = value; }
        }

        public virtual Familia Familia
        {
            get { return _familia; }
            set { _familia = value; }
        }

        public virtual Familia2 Familia2
        {
            get { return _familia2; }
            set { _familia2 = value; }
        }

        public virtual ClaseArticulo ClaseArticulo
        {
            get { return _claseArticulo; }
            set { _claseArticulo = value; }
        }

        public virtual IVA IVA
        {
            get { return _iva; }
            set { _iva = value; }
        }

        public virtual IGIC IGIC
        {
            get { return _igic; }
            set { _igic = value; }
        }

        public bool Inventariable
        {
            get { return _inventariable; }
            set { _inventariable = value; }
        }

        /// <summary>
        /// The flag is only stored; the Stock setter accepts negative values whatever it holds.
        /// </summary>
        public bool PermiteStockNegativo
        {
            get { return _permiteStockNegativo; }
            set { _permiteStockNegativo = value; }
        }

        /// <summary>
        /// The audit dates and UsuarioModificacion are not stamped automatically: changing any
        /// other property leaves FechaModificacion as it was.
        /// </summary>
        public Nullable<DateTime> FechaCreacion
        {
            get { return _fechaCreacion; }
            set { _fechaCreacion = value; }
        }

        public Nullable<DateTime> FechaModificacion
        {
            get { return _fechaModificacion; }
            set { _fechaModificacion = value; }
        }

        public Nullable<DateTime> FechaUltimaSalida
        {
            get { return _fechaUltimaSalida; }
            set { _fechaUltimaSalida = value; }
        }

        public string UsuarioModificacion
        {
            get { return _usuarioModificacion; }
            set { _usuarioModificacion = value; }
        }

        /// <summary>
        /// Assigning a list stores the caller's list reference, not a copy, so later changes the
        /// caller makes to that list are visible through this property.
        /// </summary>
        public virtual IList<Nota> Notas
        {
            get { return _notas; }
            set { _notas = value; }
        }

        public virtual IList<Traduccion> Traducciones
        {
            get { return _traducciones; }
            set { _traducciones = value; }
        }

        public double StockMinimo
        {
            get { return _stockMinimo; }
            set { _stockMinimo = value; }
        }

        public double StockMaximo
        {
            get { return _stockMaximo; }
            set { _stockMaximo = value; }
        }

        /// <summary>
        /// Stock is a stored number, not computed from movements in this class.
        /// </summary>
        public double Stock
        {
            get { return _stock; }
            set { _stock = value; }
        }

        public int MultiploConsumo
        {
            get { return _multiploConsumo; }
            set { _multiploConsumo = value; }
        }

        public int MultiploFabricacion
        {
            get { return _multiploFabricacion; }
            set { _multiploFabricacion = value; }
        }

        public int SerieMinimaRentable
        {
            get { return _serieMinimaRentable; }
            set { _serieMinimaRentable = value; }
        }

        public virtual Almacen AlmacenHabitual
        {
            get { return _almacenHabitual; }
            set { _almacenHabitual = value; }
        }

        public string UbicacionHabitual
        {
            get { return _ubicacionHabitual; }
            set { _ubicacionHabitual = value; }
        }

        public virtual UnidadDeMedida UnidadDeMedidaAlmacen
        {
            get { return _unidadDeMedidaAlmacen; }
            set { _unidadDeMedidaAlmacen = value; }
        }

        public virtual Cliente ClientePrincipal
        {
            get { return _clientePrincipal; }
            set { _clientePrincipal = value; }
        }

        public virtual Cliente ClienteExclusivo
        {
            get { return _clienteExclusivo; }
            set { _clienteExclusivo = value; }
        }

        public int PlazoGarantia
        {
            get { return _plazoGarantia; }
            set { _plazoGarantia = value; }
        }

        public virtual UnidadDeMedida UnidadDeVenta
        {
            get { return _unidadDeVenta; }
            set { _unidadDeVenta = value; }
        }

        /// <summary>
        /// Separate from UnidadDeMedidaAlmacen; changing one does not update the other.
        /// </summary>
        public int UnidadDeAlmacen
        {
            get { return _unidadDeAlmacen; }
            set { _unidadDeAlmacen = value; }
        }

        /// <summary>
        /// SustituyeA and SustituidoPor are independent lists. Adding an entry to one adds no
        /// reverse entry to the other, and nothing in this class mirrors them.
        /// </summary>
        public virtual IList<PaqueteArticulo> SustituyeA
        {
            get { return _sustituyeA; }
            set { _sustituyeA = value; }
        }

        public virtual IList<PaqueteArticulo> SustituidoPor
        {
            get { return _sustituidoPor; }
            set { _sustituidoPor = value; }
        }

        public virtual Proveedor ProveedorHabitual
        {
            get { return _proveedorHabitual; }
            set { _proveedorHabitual = value; }
        }

        /// <summary>
        /// UltimoProveedor is a string while ProveedorHabitual is a Proveedor reference; the two
        /// are never kept in step here.
        /// </summary>
        public string UltimoProveedor
        {
            get { return _ultimoProveedor; }
            set { _ultimoProveedor = value; }
        }

        /// <summary>
        /// PrecioEnMonedaPropia and PrecioEnDivisa are stored separately; nothing converts one into
        /// the other using Divisa.
        /// </summary>
        public double PrecioEnMonedaPropia
        {
            get { return _precioEnMonedaPropia; }
            set { _precioEnMonedaPropia = value; }
        }

        public double PrecioEnDivisa
        {
            get { return _precioEnDivisa; }
            set { _precioEnDivisa = value; }
        }

        public virtual Moneda Divisa
        {
            get { return _divisa; }
            set { _divisa = value; }
        }

        public virtual UnidadDeMedida UnidadDeCompra
        {
            get { return _unidadDeCompra; }
            set { _unidadDeCompra = value; }
        }

        public int UnidadesDeAlmacen
        {
            get { return _unidadesDeAlmacen; }
            set { _unidadesDeAlmacen = value; }
        }

        public Nullable<DateTime> FechaUltimaCompra
        {
            get { return _fechaUltimaCompra; }
            set { _fechaUltimaCompra = value; }
        }

        public Nullable<DateTime> FechaUltimaEntrada
        {
            get { return _fechaUltimaEntrada; }
            set { _fechaUltimaEntrada = value; }
        }

        public int DiasAprovisionamiento
        {
            get { return _diasAprovisionamiento; }
            set { _diasAprovisionamiento = value; }
        }

        public int DiasSegurdad
        {
            get { return _diasSegurdad; }
            set { _diasSegurdad = value; }
        }

        /// <summary>
        /// Each cost figure is an independent stored value, and none is recalculated from the
        /// others here. For example, setting UltimoPrecioCoste to 12.5 leaves PrecioCosteMedio and
        /// PrecioMedioPonderado unchanged.
        /// </summary>
        public double PrecioCosteEstandar
        {
            get { return _precioCosteEstandar; }
            set { _precioCosteEstandar = value; }
        }

        public double PrecioCosteEstandarMOE
        {
            get { return _precioCosteEstandarMOE; }
            set { _precioCosteEstandarMOE = value; }
        }

        public double UltimoPrecioCoste
        {
            get { return _ultimoPrecioCoste; }
            set { _ultimoPrecioCoste = value; }
        }

        public double PrecioCosteMedio
        {
            get { return _precioCosteMedio; }
            set { _precioCosteMedio = value; }
        }

        public double PrecioHIFO
        {
            get { return _precioHIFO; }
            set { _precioHIFO = value; }
        }

        /// <summary>
        /// Stays null until set, whatever PrecioHIFO holds; a PrecioHIFO of 0 does not clear it.
        /// </summary>
        public Nullable<DateTime> FechaPrecioHIFO
        {
            get { return _fechaPrecioHIFO; }
            set { _fechaPrecioHIFO = value; }
        }

        public bool FijarPrecioCosteEstandarExplosionValorada
        {
            get { return _fijarPrecioCosteEstandarExplosionValorada; }
            set { _fijarPrecioCosteEstandarExplosionValorada = value; }
        }

        public virtual CuentaContableEmpresa CuentaVentas
        {
            get { return _cuentaVentas; }
            set { _cuentaVentas = value; }
        }

        public virtual CuentaContableEmpresa CuentaCompras
        {
            get { return _cuentaCompras; }
            set { _cuentaCompras = value; }
        }

        public virtual CuentaContableEmpresa CuentaStock
        {
            get { return _cuentaStock; }
            set { _cuentaStock = value; }
        }

        public virtual CuentaContableEmpresa CuentaRappel
        {
            get { return _cuentaRappel; }
            set { _cuentaRappel = value; }
        }

        public virtual CuentaContableEmpresa CuentaDevolucion
        {
            get { return _cuentaDevolucion; }
            set { _cuentaDevolucion = value; }
        }

        public string CentroCosteVentas
        {
            get { return _centroCosteVentas; }
            set { _centroCosteVentas = value; }
        }

        public string CentroCosteCompras
        {
            get { return _centroCosteCompras; }
            set { _centroCosteCompras = value; }
        }

        public virtual NomenclaturaCombinada NomenclaturaCombinada
        {
            get { return _nomenclaturaCombinada; }
            set { _nomenclaturaCombinada = value; }
        }

        public virtual RegimenEstadistico RegimenEstadistico
        {
            get { return _regimenEstadistico; }
            set { _regimenEstadistico = value; }
        }

        public virtual NaturalezaTransaccion NaturalezaTransaccion
        {
            get { return _naturalezaTransaccion; }
            set { _naturalezaTransaccion = value; }
        }

        public virtual CodigoAdicional CodigoAdicional
        {
            get { return _codigoAdicional; }
            set { _codigoAdicional = value; }
        }

        public int FactorConversionSupl
        {
            get { return _factorConversionSupl; }
            set { _factorConversionSupl = value; }
        }

        public bool NoIncluirEnInstrastat
        {
            get { return _noIncluirEnInstrastat; }
            set { _noIncluirEnInstrastat = value; }
        }

        public int Cuarentena
        {
            get { return _cuarentena; }
            set { _cuarentena = value; }
        }

        /// <summary>
        /// Months and days are two separate ints that are never combined or normalised here, so 0
        /// months plus 45 days stays 45 days rather than becoming 1 month and 15 days.
        /// </summary>
        public int CaducidadMeses
        {
            get { return _caducidadMeses; }
            set { _caducidadMeses = value; }
        }

        public int CaducidadDias
        {
            get { return _caducidadDias; }
            set { _caducidadDias = value; }
        }

        public int CaducidadInternaMeses
        {
            get { return _caducidadInternaMeses; }
            set { _caducidadInternaMeses = value; }
        }

        public int CaducidadInternaDias
        {
            get { return _caducidadInternaDias; }
            set { _caducidadInternaDias = value; }
        }

        public string NumeroEspecificacion
        {
            get { return _numeroEspecificacion; }
            set { _numeroEspecificacion = value; }
        }

        public string Revision
        {
            get { return _revision; }
            set { _revision = value; }
        }

        public Nullable<DateTime> FechaUltimaRevision
        {
            get { return _fechaUltimaRevision; }
            set { _fechaUltimaRevision = value; }
        }

        public bool Trazabilidad
        {
            get { return _trazabilidad; }
            set { _trazabilidad = value; }
        }

        public bool LotificacionPropia
        {
            get { return _lotificacionPropia; }
            set { _lotificacionPropia = value; }
        }

        public string Prefijo
        {
            get { return _prefijo; }
            set { _prefijo = value; }
        }

        /// <summary>
        /// A plain stored counter: nothing in this class increments it or builds a lot code from
        /// Prefijo, Sufijo or Formato.
        /// </summary>
        public int UltimoNumeroLote
        {
            get { return _ultimoNumeroLote; }
            set { _ultimoNumeroLote = value; }
        }

        public string Sufijo
        {
            get { return _sufijo; }
            set { _sufijo = value; }
        }

        public string Formato
        {
            get { return _formato; }
            set { _formato = value; }
        }

        public int UnidadesMaximasDeLote
        {
            get { return _unidadesMaximasDeLote; }
            set { _unidadesMaximasDeLote = value; }
        }

        public virtual TipoAsignacion TipoAsignacion
        {
            get { return _tipoAsignacion; }
            set { _tipoAsignacion = value; }
        }

        /// <summary>
        /// TieneNumeroDeSerie and NumeroDeSerie are not tied together; either can be set without
        /// the other.
        /// </summary>
        public bool TieneNumeroDeSerie
        {
            get { return _tieneNumeroDeSerie; }
            set { _tieneNumeroDeSerie = value; }
        }

        public string NumeroDeSerie
        {
            get { return _numeroDeSerie; }
            set { _numeroDeSerie = value; }
        }

        public double PesoBruto
        {
            get { return _pesoBruto; }
            set { _pesoBruto = value; }
        }

        public double PesoNeto
        {
            get { return _pesoNeto; }
            set { _pesoNeto = value; }
        }

        public double Volumen
        {
            get { return _volumen; }
            set { _volumen = value; }
        }

        public virtual UnidadDeMedida UnidadVolumen
        {
            get { return _unidadVolumen; }
            set { _unidadVolumen = value; }
        }

        public virtual EnvaseArticulo Envase
        {
            get { return _envase; }
            set { _envase = value; }
        }

        public int CantidadPorEnvase
        {
            get { return _cantidadPorEnvase; }
            set { _cantidadPorEnvase = value; }
        }

        /// <summary>
        /// Largo, Ancho and Alto are bare numbers. Nothing converts them when UnidadesDimensiones
        /// changes, and Volumen is not derived from them: setting 2, 3 and 4 leaves Volumen at
        /// whatever it held, not 24.
        /// </summary>
        public double Largo
        {
            get { return _largo; }
            set { _largo = value; }
        }

        public double Ancho
        {
            get { return _ancho; }
            set { _ancho = value; }
        }

        public double Alto
        {
            get { return _alto; }
            set { _alto = value; }
        }

        public virtual UnidadDeMedida UnidadesDimensiones
        {
            get { return _unidadesDimensiones; }
            set { _unidadesDimensiones = value; }
        }

        public virtual IList<PaqueteEnvaseArticulo> Envases
        {
            get { return _envases; }
            set { _envases = value; }
        }

        /// <summary>
        /// EsKit is not derived from Kits, so EsKit can be true while Kits is null or empty, and
        /// the reverse.
        /// </summary>
        public bool EsKit
        {
            get { return _esKit; }
            set { _esKit = value; }
        }

        public virtual IList<PaqueteArticulo> Kits
        {
            get { return _kits; }
            set { _kits = value; }
        }

        public double PrecioMedioPonderado
        {
            get { return _precioMedioPonderado; }
            set { _precioMedioPonderado = value; }
        }

        #endregion

        /// <summary>
        /// Creates a new ArticuloValidation on every call and runs it against this instance.
        /// Because the setters never check anything, this is where invalid data surfaces, and it
        /// judges the values as they are at the moment of the call.
        /// </summary>
        public override InternalValidationResult Validate()
        {
            return new ArticuloValidation().Validate(this);
        }

        /// <summary>
        /// Passes a new ArticuloValidation, this instance, null and ruleSet to
        /// DefaultValidators.Validate, so which rules run depends on how DefaultValidators treats
        /// the given ruleSet name.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new ArticuloValidation(), this, null, ruleSet);
        }

        #region XTensions

        /// <summary>
        /// Sets Codigo and returns this same instance, not a copy, so calls chain:
        /// x.WithCodigo("A1").WithDescription("Tornillo") leaves both values on x.
        /// </summary>
        public Articulo WithCodigo(string codigo)
        {
            Codigo = codigo;
            return this;
        }

        /// <summary>
        /// Assigns Descripcion, which is the only value ToString shows.
        /// </summary>
        public Articulo WithDescription(string descripcion)
        {
            Descripcion = descripcion;
            return this;
        }

        /// <summary>
        /// Assigns through the virtual Empresa setter, so a subclass override of Empresa also runs
        /// here.
        /// </summary>
        public Articulo WithCompany(Empresa empresa)
        {
            Empresa = empresa;
            return this;
        }

        #endregion

        /// <summary>
        /// Shows only Descripcion, never the code or other fields; a null Descripcion gives an
        /// empty string, because interpolation formats null as empty.
        /// </summary>
        public override string ToString()
        {
            return $"{Descripcion}";
        }
    }
}
