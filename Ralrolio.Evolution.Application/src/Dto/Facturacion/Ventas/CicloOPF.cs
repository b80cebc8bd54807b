/*
 * Defines the data-transfer types for the CicloOPF sales document cycle. CicloOPFDto is a shared
 * header holding company, customer, warehouse, tariffs, discount and surcharge figures,
 * representatives, notes and audit fields. AlbaranComercialDto and FacturaComercialDto extend that
 * header with their own state, a date and their lines. Lighter list types carry only display
 * strings, and small types hold tariff bands and code/description states. Each MapFrom attribute
 * pairs a class with a domain entity. Most header setters call NotifyOfPropertyChange, reached
 * through BaseDto, while the derived, list and state types mostly store values without notifying,
 * and no type here computes totals or checks ranges.
 */
using System; 
using System.Collections.ObjectModel;

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Facturacion.Application.Dto.Facturacion;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Ventas
{
    /// <summary>
    /// The shared header for AlbaranComercialDto and FacturaComercialDto, which inherit every
    /// property below and add their own state, date and lines.
    /// </summary>
    [MapFrom(typeof(CicloOPF))]
    public class CicloOPFDto: BaseDto
    {
        private EmpresaDto empresa;
        private AlmacenDto almacenOrigen;
        private DomicilioTerceroDto domicilioDestino;
        private string codigo; 
        private string descripcion;
        private DateTime? fechaOferta;
        private DateTime? fechaEntrega; 
        private SerieComercialDto serieComercial;
        private ClienteDto cliente;
        private IdiomaDto idioma; 
        private MonedaDto moneda;
        private FormaPagoTerceroDto formaPago;
        private TipoDocumentoDto tipoEfecto;
        private TarifaDto tarifaPrecios;
        private TarifaDto tarifaDescuentos;
        private ViaEnvioDto viaEnvio; 
        /// <summary>
        /// The Double discount and surcharge figures below have no range check, so negative or very
        /// large values are stored as given. How each figure is applied is decided by the code that
        /// reads it.
        /// </summary>
        private Double dtoProntoPago;
        private Double dtoArticulo;
        private Double dtoComercial1;
        private Double dtoComercial2;
        private Double rappel;
        private Double dtoAdicional1;
        private Double dtoAdicional2;
        private Double dtoImporteAnticipo;
        private Double dtoImporteAbono;
        private Double rappelAdicional;
        private Double recFinanciacion;
        private Double recIVA;
        private Double recRecargoEquivalencia;
        private Double recPortes;
        private RepresentanteComercialDto representante1;
        private RepresentanteComercialDto representante2;
        private RepresentanteComercialDto representante3;
        /// <summary>
        /// Starts null, not empty. Replacing the whole collection through Notas raises a
        /// notification, but adding or removing items raises only the collection's own
        /// CollectionChanged event.
        /// </summary>
        private ObservableCollection<NotaDto> notas;
        private String referencia;
        private double contravalor;
        private TipoOperacionVentaIVADto tipoOperacionVentaIVA;
        private TipoOperacionVentaIGICDto tipoOperacionVentaIGIC;
        private string observaciones;
        /// <summary>
        /// Audit fields are plain settable values. Nothing in this class stamps them; they hold
        /// whatever the mapper or caller assigns.
        /// </summary>
        private Nullable<DateTime> fechaGrabado;
        private Nullable<DateTime> fechaUltimaModificacion;
        private string usuarioGrabado;
        private PieCicloOPFDto pie;

        /// <summary>
        /// Assigns nothing, so a new instance has null references and 0 for every Double until a
        /// mapper or caller fills it. Callers must handle a null Cliente, Notas or Pie before
        /// dereferencing them.
        /// </summary>
        public CicloOPFDto()
        {
        } 
        
		/// <summary>
		/// Unlike most setters in this class, this setter calls no change notification when the
		/// company is replaced.
		/// </summary>
		public EmpresaDto Empresa
		{
			get { return empresa; }
			set { empresa = value; }
		}

        public AlmacenDto AlmacenOrigen
        {
            get { return almacenOrigen; }
            // The field is assigned before NotifyOfPropertyChange, so a handler that reads the
            // property sees the new value. The literal must match the property name exactly, and
            // the same holds for every notifying setter below, so renaming a property means
            // updating its string.
            set { almacenOrigen = value; NotifyOfPropertyChange("AlmacenOrigen"); }
        }

        public DomicilioTerceroDto DomicilioDestino
        {
            get { return domicilioDestino; }
            set { domicilioDestino = value; NotifyOfPropertyChange("DomicilioDestino"); }
        }
          
        public string Codigo
        {
            get { return codigo; }
            set { codigo = value; NotifyOfPropertyChange("Codigo"); }
        }
          
        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; NotifyOfPropertyChange("Descripcion"); }
        }
         
        /// <summary>
        /// Marked IsRequired from the project's validation attributes. The setter itself still
        /// accepts null, so the rule bites only where that validation is run.
        /// </summary>
        [IsRequired]
        public DateTime? FechaOferta
        {
            get { return fechaOferta; }
            set { fechaOferta = value; NotifyOfPropertyChange("FechaOferta"); }
        }
         
        /// <summary>
        /// No order against FechaOferta is enforced, so a FechaEntrega earlier than FechaOferta is
        /// stored as given.
        /// </summary>
        public DateTime? FechaEntrega
        {
            get { return fechaEntrega; }
            set { fechaEntrega = value; NotifyOfPropertyChange("FechaEntrega"); }
        }

        public SerieComercialDto SerieComercial
        {
            get { return serieComercial; }
            set { serieComercial = value; NotifyOfPropertyChange("SerieComercial"); }
        }

        public ClienteDto Cliente
        {
            get { return cliente; }
            set { cliente = value; NotifyOfPropertyChange("Cliente"); }
        }
        
         
        public IdiomaDto Idioma
        {
            get { return idioma; }
            set { idioma = value; NotifyOfPropertyChange("Idioma"); }
        }
         
        public MonedaDto Moneda
        {
            get { return moneda; }
            set { moneda = value; NotifyOfPropertyChange("Moneda"); }
        }
         
       
        public FormaPagoTerceroDto FormaPago
        {
            get { return formaPago; }
            set { formaPago = value; NotifyOfPropertyChange("FormaPago"); }
        }

        public TipoDocumentoDto TipoEfecto
        {
            get { return tipoEfecto; }
            set { tipoEfecto = value; NotifyOfPropertyChange("TipoEfecto"); }
        }

        /// <summary>
        /// TarifaPrecios and TarifaDescuentos share the TarifaDto type, so nothing in the types
        /// stops the same tariff being assigned to both, or the two being swapped.
        /// </summary>
        public TarifaDto TarifaPrecios
        {
            get { return tarifaPrecios; }
            set { tarifaPrecios = value; NotifyOfPropertyChange("TarifaPrecios"); }
        }

        public TarifaDto TarifaDescuentos
        {
            get { return tarifaDescuentos; }
            set { tarifaDescuentos = value; NotifyOfPropertyChange("TarifaDescuentos"); }
        }
        
        public ViaEnvioDto ViaEnvio
        {
            get { return viaEnvio; }
            set { viaEnvio = value; NotifyOfPropertyChange("ViaEnvio"); }
        }
        
         
        public Double DtoProntoPago
        {
            get { return dtoProntoPago; }
            set { dtoProntoPago = value; NotifyOfPropertyChange("DtoProntoPago"); }
        }
         
        public Double DtoArticulo
        {
            get { return dtoArticulo; }
            set { dtoArticulo = value; NotifyOfPropertyChange("DtoArticulo"); }
        }
         
        public Double DtoComercial1
        {
            get { return dtoComercial1; }  
            set { dtoComercial1 = value; NotifyOfPropertyChange("DtoComercial1"); }
        }
         
        public Double DtoComercial2
        {
            get { return dtoComercial2; }
            set { dtoComercial2 = value; NotifyOfPropertyChange("DtoComercial2"); }
        }

        public Double Rappel
        {
            get { return rappel; }
            set { rappel = value; NotifyOfPropertyChange("Rappel"); }
        }

        public Double DtoAdicional1
        {
            get { return dtoAdicional1; }
            set { dtoAdicional1 = value; NotifyOfPropertyChange("DtoAdicional1"); }
        }
         
        public Double DtoAdicional2
        {
            get { return dtoAdicional2; }
            set { dtoAdicional2 = value; NotifyOfPropertyChange("DtoAdicional2"); }
        }

        public Double DtoImporteAnticipo
        {
            get { return dtoImporteAnticipo; }  
            set { dtoImporteAnticipo = value; NotifyOfPropertyChange("DtoImporteAnticipo"); }
        }

        public Double DtoImporteAbono
        {
            get { return dtoImporteAbono; }
            set { dtoImporteAbono = value; NotifyOfPropertyChange("DtoImporteAbono"); }
        }
         
        public Double RappelAdicional
        {
            get { return rappelAdicional; }
            set { rappelAdicional = value; NotifyOfPropertyChange("RappelAdicional"); }
        }
         
        public Double RecFinanciacion
        {
            get { return recFinanciacion; }
            set { recFinanciacion = value; NotifyOfPropertyChange("RecFinanciacion"); }
        }
         
        public Double RecIVA
        {
            get { return recIVA; }
            set { recIVA = value; NotifyOfPropertyChange("RecIVA"); }
        }

        public Double RecRecargoEquivalencia
        {
            get { return recRecargoEquivalencia; }
            set { recRecargoEquivalencia = value; NotifyOfPropertyChange("RecRecargoEquivalencia"); }
        }

        public Double RecPortes
        {
            get { return recPortes; }
            set { recPortes = value; NotifyOfPropertyChange("RecPortes"); }
        }

        /// <summary>
        /// Three independent slots that may each be null. Nothing links them, so the same
        /// representative may fill more than one.
        /// </summary>
        public RepresentanteComercialDto Representante1
        {
            get { return representante1; }
            set { representante1 = value; NotifyOfPropertyChange("Representante1"); }
        }

        public RepresentanteComercialDto Representante2
        {
            get { return representante2; }
            set { representante2 = value; NotifyOfPropertyChange("Representante2"); }
        }

        public RepresentanteComercialDto Representante3
        {
            get { return representante3; }
            set { representante3 = value; NotifyOfPropertyChange("Representante3"); }
        }
                
        public ObservableCollection<NotaDto> Notas
        {
            get { return notas; }
            set { notas = value; NotifyOfPropertyChange("Notas"); }
        }
         
        public String Referencia
        {
            get { return referencia; }
            set { referencia = value; NotifyOfPropertyChange("Referencia"); }
        }
         
        /// <summary>
        /// Kept as a bare Double with no link to Moneda; assigning a different Moneda does not
        /// recompute it.
        /// </summary>
        public Double Contravalor
        {
            get { return contravalor; }
            set { contravalor = value; NotifyOfPropertyChange("Contravalor"); }
        }
         
        /// <summary>
        /// This setter and the IGIC one below raise no notification, unlike their neighbours. Both
        /// operation types can be set at the same time, because the class does not make them
        /// exclusive.
        /// </summary>
        public TipoOperacionVentaIVADto TipoOperacionVentaIVA
        {
			get { return tipoOperacionVentaIVA; }
			set { tipoOperacionVentaIVA = value; }
		}

        public TipoOperacionVentaIGICDto TipoOperacionVentaIGIC       
		{
			get { return tipoOperacionVentaIGIC; }
			set { tipoOperacionVentaIGIC = value; }
		} 
         
        public string Observaciones
        {
            get { return observaciones; }
            set { observaciones = value; NotifyOfPropertyChange("Observaciones"); }
        }

        public Nullable<DateTime> FechaGrabado
        {
            get { return fechaGrabado; }
            set { fechaGrabado = value; NotifyOfPropertyChange("FechaGrabado"); }
        }

        public Nullable<DateTime> FechaUltimaModificacion
        {
            get { return fechaUltimaModificacion; }
            set { fechaUltimaModificacion = value; NotifyOfPropertyChange("FechaUltimaModificacion"); }
        }
         
        public string UsuarioGrabado
        {
            get { return usuarioGrabado; }
            set { usuarioGrabado = value; NotifyOfPropertyChange("UsuarioGrabado"); }
        }

        /// <summary>
        /// Replacing Pie notifies, but edits made inside the PieCicloOPFDto instance do not pass
        /// through this setter.
        /// </summary>
        public PieCicloOPFDto Pie
        {
            get { return pie; }
            set { pie = value; NotifyOfPropertyChange("Pie"); }
        }
		
        /// <summary>
        /// Writes code, " - ", then description: Codigo "A1" and Descripcion "Venta" give "A1 -
        /// Venta". Null values format as empty text, so a blank instance gives " - ".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Descripcion); 
        }
    } 
    
    /// <summary>
    /// Adds a state, a delivery date, lines, a flag and an optional invoice link to the header. Of
    /// its own properties only Factura raises a change notification; the inherited header setters
    /// still notify as before.
    /// </summary>
    [MapFrom(typeof(AlbaranComercial))]
    public class AlbaranComercialDto : CicloOPFDto
    {
        private EstadoAlbaranDto estado;
        private DateTime? fechaEntregaAlbaran;
        private ObservableCollection<LineaAlbaranDto> lineas;
        /// <summary>
        /// Defaults to false. This class does not act on the flag and does not create Factura when
        /// it is set.
        /// </summary>
        private Boolean crearFactura;
        private FacturaComercialDto factura;
        
        /// <summary>
        /// Runs the base constructor, which assigns nothing, so inherited and own fields all start
        /// at their defaults.
        /// </summary>
        public AlbaranComercialDto(): base() 
        {
        }
        
        public EstadoAlbaranDto Estado
        {
        	get { return estado; }
        	set { estado = value; }
        }
         
        public DateTime? FechaEntregaAlbaran
        {
            get { return fechaEntregaAlbaran; }
            set { fechaEntregaAlbaran = value; }
        }
         
        /// <summary>
        /// Marked ExplicitExpansion, unlike the other members. The collection starts null, and item
        /// edits raise only the collection's own events because this setter does not notify.
        /// </summary>
        [ExplicitExpansion]
        public ObservableCollection<LineaAlbaranDto> Lineas
        {
            get { return lineas; }
            set { lineas = value; }
        }
         
        public Boolean CrearFactura
        {
            get { return crearFactura; }
            set { crearFactura = value; }
        }
         
        public FacturaComercialDto Factura
        {
            get { return factura; }
            set { factura = value; NotifyOfPropertyChange("Factura"); }
        }
        
         /// <summary>
         /// Shows the delivery date instead of Codigo. A null FechaEntregaAlbaran formats as empty
         /// text, giving " - Descripcion". A set date is rendered by DateTime.ToString in the
         /// current culture, so the same instance prints differently under different cultures.
         /// </summary>
         public override string ToString()
        {
            return string.Format("{0} - {1}", FechaEntregaAlbaran.ToString(), Descripcion); 
        }

    }
    
    
    /// <summary>
    /// A flattened row for lists in which customer, series and state are reduced to plain strings.
    /// None of its setters notify, so a row must be rebuilt or reassigned to show new values.
    /// </summary>
    public class CicloOPFListDto: BaseDto
    {
        private String codigo;
         
        private String descripcion;
         
        private String serieComercial;
         
        private String cliente;
         
        private String estado;
        
        public String Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
         
        public String Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }
         
        public String SerieComercial
        {
            get { return serieComercial; }
            set { serieComercial = value; }
        }
         
        public String Cliente
        {
            get { return cliente; }
            set { cliente = value; }
        }
         
        public String Estado
        {
            get { return estado; }
            set { estado = value; }
        }
        
        public override string ToString()
        {
            // Passes CurrentCulture explicitly, but with two string arguments the culture leaves
            // the text unchanged: "A1" and "Venta" give "A1 - Venta" in any culture.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Descripcion);
        }
    }
    
    /// <summary>
    /// Adds the delivery date to the list row. ToString is inherited, so the date does not appear
    /// in the row's text.
    /// </summary>
    public class AlbaranComercialListDto: CicloOPFListDto
    {
        private DateTime? fechaEntregaAlbaran;
        
        public DateTime? FechaEntregaAlbaran
        {
            get { return fechaEntregaAlbaran; }
            set { fechaEntregaAlbaran = value; }
        }
    }
    
    
    /// <summary>
    /// One band of a discount tariff line, bounded by Desde and Hasta, with five Double discount
    /// slots. Values are stored as given: nothing orders Desde against Hasta or checks for overlap
    /// with other bands.
    /// </summary>
    [MapFrom(typeof(EscaladoLineaTarifaDescuento))]
    public class EscaladoLineaTarifaDescuentoDto: BaseDto
    {
        private Int32 desde;
         
        private Int32 hasta;
         
        private Double descuento1;
         
        private Double descuento2;
         
        private Double descuento3;
         
        private Double descuento4;
         
        private Double descuento5;
        
         /// <summary>
         /// Shows only the band bounds, so Desde 10 and Hasta 49 give "10 - 49" and none of the
         /// five discounts appear.
         /// </summary>
         public override string ToString()
        {
            return string.Format("{0} - {1}", Desde, Hasta); 
        }
        
        
        public Int32 Desde
        {
            get { return desde; }
            set { desde = value; }
        }
         
        public Int32 Hasta
        {
            get { return hasta; }
            set { hasta = value; }
        }
         
        public Double Descuento1
        {
            get { return descuento1; }
            set { descuento1 = value; }
        }
         
        public Double Descuento2
        {
            get { return descuento2; }
            set { descuento2 = value; }
        }
         
        public Double Descuento3
        {
            get { return descuento3; }
            set { descuento3 = value; }
        }
         
        public Double Descuento4
        {
            get { return descuento4; }
            set { descuento4 = value; }
        }
         
        public Double Descuento5
        {
            get { return descuento5; }
            set { descuento5 = value; }
        }
    }
    
    
    /// <summary>
    /// Has the same band bounds as the discount tiers but a single Precio. Its ToString likewise
    /// shows only the bounds, so two bands with equal bounds and different prices print
    /// identically.
    /// </summary>
    [MapFrom(typeof(EscaladoLineaTarifaPrecio))]
    public class EscaladoLineaTarifaPrecioDto: BaseDto
    {
        private Int32 desde;
        
        private Int32 hasta;
        
        private Double precio;

        
         public override string ToString()
        {
            return string.Format("{0} - {1}", Desde, Hasta); 
        }        
        
        public Int32 Desde
        {
            get { return desde; }
            set { desde = value; }
        }
         
        public Int32 Hasta
        {
            get { return hasta; }
            set { hasta = value; }
        }
         
        public Double Precio
        {
            get { return precio; }
            set { precio = value; }
        }
    }
    
    
    /// <summary>
    /// This and each following Estado…Dto class share one shape: a code, a description and a "code
    /// - description" ToString, with no change notification. Each maps from its own entity, so they
    /// are distinct types and not interchangeable.
    /// </summary>
    [MapFrom(typeof(EstadoAlbaran))]
    public class EstadoAlbaranDto: BaseDto
    {
        private String codigo;
         
        private String descripcion;
        
         public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Descripcion); 
        }        
        
        public String Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
         
        public String Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }
    }
    
    /// <summary>
    /// The type held by FacturaComercialDto.Estado.
    /// </summary>
    [MapFrom(typeof(EstadoFactura))]
    public class EstadoFacturaDto: BaseDto
    {
        private String codigo;
        
        private String descripcion;

         public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Descripcion); 
        }        
        
        public String Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
         
        public String Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }
    }

    /// <summary>
    /// Same shape as the states above; a null Codigo and Descripcion print as " - ".
    /// </summary>
    [MapFrom(typeof(EstadoLineaAlbaran))]
    public class EstadoLineaAlbaranDto: BaseDto
    {
        private String codigo;
        
        private String descripcion;

         public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Descripcion); 
        }        
        
        public String Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
         
        public String Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }
    }
    
    [MapFrom(typeof(EstadoLineaFactura))]
    public class EstadoLineaFacturaDto: BaseDto
    {
        private String codigo;
         
        private String descripcion;

        public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Descripcion); 
        }        
        
        public String Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
         
        public String Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }
    }
    
    [MapFrom(typeof(EstadoLineaOferta))]
    public class EstadoLineaOfertaDto: BaseDto
    {
        private String codigo;
         
        private String descripcion;

         public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Descripcion); 
        }        
        
        public String Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
         
        public String Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }
    }

    [MapFrom(typeof(EstadoLineaPedido))]
    public class EstadoLineaPedidoDto: BaseDto
    {
        private String codigo;
         
        private String descripcion;

         public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Descripcion); 
        }        
        
        public String Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
         
        public String Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }
    }
    
    [MapFrom(typeof(EstadoOferta))]
    public class EstadoOfertaDto: BaseDto
    {
        private String codigo;
        
        private String descripcion;

         public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Descripcion); 
        }        
        
        public String Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
         
        public String Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }
    }
    
    [MapFrom(typeof(EstadoPedido))]
    public class EstadoPedidoDto: BaseDto
    {
        private String codigo;
         
        private String descripcion;

         public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Descripcion); 
        }        
        
        public String Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
         
        public String Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }
    }

    /// <summary>
    /// Extends the header with a state, a required date and lines, and implements IFacturaDto. Its
    /// own setters raise no notification, while the inherited header setters still do. The empty
    /// constructor runs the base constructor implicitly.
    /// </summary>
    [MapFrom(typeof(FacturaComercial))]
    public class FacturaComercialDto: CicloOPFDto, Ralrolio.Evolution.Application.Dto.Interfaces.IFacturaDto
    {
        private EstadoFacturaDto estado;
        private DateTime? fechaEntregaFactura;
        private ObservableCollection<LineaFacturaDto> lineas;
        
        public FacturaComercialDto()
        {
        }
        
        public EstadoFacturaDto Estado
        {
        	get { return estado; }
        	set { estado = value; }
        }
         
		/// <summary>
		/// Carries IsRequired like the inherited FechaOferta, so an instance has two required
		/// dates. The setter accepts null just the same.
		/// </summary>
		[IsRequired]
        public DateTime? FechaEntregaFactura
        {
            get { return fechaEntregaFactura; }
            set { fechaEntregaFactura = value; }
        }
         
        [ExplicitExpansion]
        public ObservableCollection<LineaFacturaDto> Lineas
        {
            get { return lineas; }
            set { lineas = value; }
        }
         
        /// <summary>
        /// Same layout as AlbaranComercialDto: Codigo is not shown, and a null FechaEntregaFactura
        /// gives " - Descripcion".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", FechaEntregaFactura.ToString(), Descripcion);             
        }
    }
    
    /// <summary>
    /// The list-row counterpart of FacturaComercialDto. It adds only the date, and the inherited
    /// ToString ignores that date.
    /// </summary>
    public class FacturaComercialListDto: CicloOPFListDto
    {
        private DateTime? fechaEntregaFactura;
        
        public DateTime? FechaEntregaFactura
        {
            get { return fechaEntregaFactura; }
            set { fechaEntregaFactura = value; }
        }
    }
}
