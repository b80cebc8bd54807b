using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Facturacion.Ventas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Compras;
using Ralrolio.Evolution.Facturacion.Application.Dto.Facturacion;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Core.Application.Dto.Base;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using System;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Compras
{
    using Dto = Ralrolio.Evolution.Application.Resources.Dto.Facturacion.CicloCompraDto;

    #region Referencias

    #endregion Referencias

    /// <summary>
    /// Reference-preserving contract: an object reached twice, such as a shared supplier or
    /// currency, is written once and referenced after that. This lets the invoice subclass
    /// serialize with the same graph.
    /// </summary>
    [MapFrom(typeof(CicloCompra))]
    [DataContract(IsReference = true)]
    public class CicloCompraDto : BaseDto
    {
        #region Atributos

        /// <summary>
        /// Backing fields exist only for the properties that raise change notifications; the
        /// remaining members are auto-properties that do not notify bound screens.
        /// </summary>
        private ProveedorDto proveedor;
        private SerieComercialDto serieComercial;
        private string codigo;
        private IdiomaDto idioma;
        private MonedaDto moneda;
        private FormaPagoTerceroDto formaPago;
        private TipoDocumentoDto tipoEfecto;
        private ViaEnvioDto viaEnvio;
        private ObservableCollection<NotaDto> notas;
        private TipoOperacionCompraIVADto porcIVA;
        private AgenciaTransporteDto agenciaTransporte;
        private PorteDto porte;
        private string observaciones_1;
        private string observaciones_2;
        private DomicilioTerceroDto domicilioOrigen;
        private AlmacenDto almacenDestino;
        private PieCicloOPFDto pie;

        #endregion Atributos

        #region Propiedades

        /// <summary>
        /// Estado del ciclo de compra
        /// RELACION 1:1 Obligatoria
        /// </summary>
        [InverseProperty("CicloCompra_Estado")]
        [DataMember]
        public EstadoCicloCompraDto Estado { get; set; }

        /// <summary>
        /// Compañía
        /// RELACION 1:1 Obligatoria
        /// </summary>
        [DataMember]
        public EmpresaDto Empresa { get; set; }

        /// <summary>
        /// Proveedor
        /// RELACION 1:1 Obligatoria
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "Proveedor")]
        public ProveedorDto Proveedor
        {
            get { return this.proveedor; }
            // The change is raised after the field is stored, so listeners already read the new
            // value.
            set { this.proveedor = value; this.NotifyOfPropertyChange("Proveedor"); }
        }

        /// <summary>
        /// Serie Comercial
        /// RELACION 1:1 Obligatoria
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "SerieComercial")]
        public SerieComercialDto SerieComercial
        {
            get { return this.serieComercial; }
            set { this.serieComercial = value; this.NotifyOfPropertyChange("SerieComercial"); }
        }

        /// <summary>
        /// Id del ciclo de compra
        /// STRING 30 Obligatorio
        /// </summary>
        [DomainSignature]
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "Codigo")]
        public string Codigo
        {
            // The code is marked as domain signature and is also what ToString returns, so lists
            // show this value.
            get { return this.codigo; }
            set { this.codigo = value; this.NotifyOfPropertyChange("Codigo"); }
        }

        /// <summary>
        /// Idioma
        /// RELACION 1:1
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "Idioma")]
        public IdiomaDto Idioma
        {
            get { return this.idioma; }
            set { this.idioma = value; this.NotifyOfPropertyChange("Idioma"); }
        }

        /// <summary>
        /// Moneda
        /// RELACION 1:1 Obligatoria
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "Moneda")]
        public MonedaDto Moneda
        {
            get { return this.moneda; }
            set { this.moneda = value; this.NotifyOfPropertyChange("Moneda"); }
        }

        /// <summary>
        /// Forma de pago
        /// RELACION 1:1
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "FormaPago")]
        public FormaPagoTerceroDto FormaPago
        {
            get { return this.formaPago; }
            set { this.formaPago = value; this.NotifyOfPropertyChange("FormaPago"); }
        }

        /// <summary>
        /// Tipo de documento (Efectos)
        /// RELACION 1:1
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "TipoEfecto")]
        public TipoDocumentoDto TipoEfecto
        {
            get { return this.tipoEfecto; }
            set { this.tipoEfecto = value; this.NotifyOfPropertyChange("TipoEfecto"); }
        }

        /// <summary>
        /// Via de envío
        /// RELACION 1:1
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "ViaEnvio")]
        public ViaEnvioDto ViaEnvio
        {
            get { return this.viaEnvio; }
            set { this.viaEnvio = value; this.NotifyOfPropertyChange("ViaEnvio"); }
        }

        /// <summary>
        /// Nota
        /// RELACION Opcional
        /// RELACION 1:N
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "Notas")]
        public ObservableCollection<NotaDto> Notas
        {
            // The collection is replaced as a whole here; adding or removing notes raises the
            // collection's own events, not this property's.
            get { return this.notas; }
            set { this.notas = value; this.NotifyOfPropertyChange("Notas"); }
        }

        /// <summary>
        /// Lineas del ciclo de compra
        /// RELACION Obligatoria
        /// RELACION 1:N
        /// </summary>
        [InverseProperty("CicloCompra_Lineas")]
        [DataMember]
        public ObservableCollection<LineaCicloCompraDto> Lineas { get; set; }

        /// <summary>
        /// Id de referencia del ciclo de compra
        /// STRING 50 Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "Referencia")]
        public string Referencia { get; set; }

        /// <summary>
        /// Día de pago 1
        /// NUMERIC 2 Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "DiaPago1")]
        public Nullable<Int32> DiaPago1 { get; set; }

        /// <summary>
        /// Día de pago 2
        /// NUMERIC 2 Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "DiaPago2")]
        public Nullable<Int32> DiaPago2 { get; set; }

        /// <summary>
        /// Día de pago 3
        /// NUMERIC 2 Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "DiaPago3")]
        public Nullable<Int32> DiaPago3 { get; set; }

        /// <summary>
        /// Porcentaje del IVA que se aplica en el ciclo de compra
        /// RELACION Obligatoria
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "PorcIVA")]
        public TipoOperacionCompraIVADto PorcIVA
        {
            // This holds a VAT operation type object rather than a number; the rate is read
            // through that object.
            get { return this.porcIVA; }
            set { this.porcIVA = value; this.NotifyOfPropertyChange("PorcIVA"); }
        }

        /// <summary>
        /// Porcentaje de recargo
        /// DECIMAL Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "PorcRecargo")]
        public decimal PorcRecargo { get; set; }

        /// <summary>
        /// Porcentaje de descuento por pronto pago
        /// DECIMAL Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "PorcDescPPago")]
        public decimal PorcDescPPago { get; set; }

        /// <summary>
        /// Porcentaje de descuento comercial 1
        /// DECIMAL Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "PorcDescCial1")]
        public decimal PorcDescCial1 { get; set; }

        /// <summary>
        /// Porcentaje de descuento comercial 2
        /// DECIMAL Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "PorcDescCial2")]
        public decimal PorcDescCial2 { get; set; }

        /// <summary>
        /// Porcentaje de descuento comercial 3
        /// DECIMAL Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "PorcDescCial3")]
        public decimal PorcDescCial3 { get; set; }

        /// <summary>
        /// Porcentaje de descuento comercial 4
        /// DECIMAL Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "PorcDescCial4")]
        public decimal PorcDescCial4 { get; set; }

        /// <summary>
        /// Porcentaje de descuento comercial 5
        /// DECIMAL Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "PorcDescCial5")]
        public decimal PorcDescCial5 { get; set; }

        /// <summary>
        /// Porcentaje de financiación
        /// DECIMAL Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "PorcFinanciacion")]
        public decimal PorcFinanciacion { get; set; }

        /// <summary>
        /// Porcentaje de descuento por artículo
        /// DECIMAL Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "PorcDescArticulo")]
        public decimal PorcDescArticulo { get; set; }

        /// <summary>
        /// Porcentaje de rappel
        /// DECIMAL Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "PorcRappel")]
        public decimal PorcRappel { get; set; }

        /// <summary>
        /// Porcentaje de portes
        /// DECIMAL Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "PorcPortes")]
        public decimal PorcPortes { get; set; }

        /// <summary>
        /// Agencia de transporte
        /// RELACION Opcional
        /// RELACION 1:1
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "AgenciaTransporte")]
        public AgenciaTransporteDto AgenciaTransporte
        {
            // Transport agency, carriage, origin address, destination warehouse and footer notify
            // on change; the plain string and date fields beside them do not.
            get { return this.agenciaTransporte; }
            set { this.agenciaTransporte = value; this.NotifyOfPropertyChange("AgenciaTransporte"); }
        }

        /// <summary>
        /// Porte
        /// RELACION Opcional
        /// RELACION 1:1
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "Porte")]
        public PorteDto Porte
        {
            get { return this.porte; }
            set { this.porte = value; this.NotifyOfPropertyChange("Porte"); }
        }

        /// <summary>
        /// Observaciones
        /// STRING 1000 Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "Observaciones_1")]
        public string Observaciones_1
        {
            get { return this.observaciones_1; }
            set { this.observaciones_1 = value; this.NotifyOfPropertyChange("Observaciones_1"); }
        }

        /// <summary>
        /// Observaciones
        /// STRING 254 Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "Observaciones_2")]
        public string Observaciones_2
        {
            get { return this.observaciones_2; }
            set { this.observaciones_2 = value; this.NotifyOfPropertyChange("Observaciones_2"); }
        }

        /// <summary>
        /// Embalaje
        /// STRING 30 Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "Embalaje")]
        public string Embalaje { get; set; }

        /// <summary>
        /// 
        /// STRING 20 Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "TipoProveedor")]
        public string TipoProveedor { get; set; }

        /// <summary>
        /// 
        /// NUMERIC 15,2 Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "Contravalor")]
        public double Contravalor { get; set; }

        /// <summary>
        /// Domicilio de origen
        /// RELACION Opcional
        /// RELACION 1:1
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "DomicilioOrigen")]
        public DomicilioTerceroDto DomicilioOrigen
        {
            get { return this.domicilioOrigen; }
            set { this.domicilioOrigen = value; this.NotifyOfPropertyChange("DomicilioOrigen"); }
        }

        /// <summary>
        /// Almacén de destino
        /// RELACION Opcional
        /// RELACION 1:1
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "AlmacenDestino")]
        public AlmacenDto AlmacenDestino
        {
            get { return this.almacenDestino; }
            set { this.almacenDestino = value; this.NotifyOfPropertyChange("AlmacenDestino"); }
        }

        /// <summary>
        /// Origen de la mercancía
        /// STRING 30 Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "OrigenMercancia")]
        public string OrigenMercancia { get; set; }

        /// <summary>
        /// Destino de la mercancía
        /// STRING 30 Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "DestinoMercancia")]
        public string DestinoMercancia { get; set; }

        /// <summary>
        /// Fecha de recepción prevista
        /// DATE Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "FechaRecepcionPrevista")]
        public Nullable<DateTime> FechaRecepcionPrevista { get; set; }

        /// <summary>
        /// Fecha de recepcion confirmada
        /// DATE Opcional
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "FechaRecepcionConfirmada")]
        public Nullable<DateTime> FechaRecepcionConfirmada { get; set; }

        /// <summary>
        /// Fecha de recepcion real
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "FechaRecepcionReal")]
        public Nullable<DateTime> FechaRecepcionReal { get; set; }

        /// <summary>
        /// Pie del ciclo de compra
        /// RELACION Opcional
        /// RELACION 1:1
        /// </summary>
        [DataMember]
        [Display(ResourceType = typeof(Dto), Name = "Pie")]
        public PieCicloOPFDto Pie
        {
            get { return this.pie; }
            set { this.pie = value; this.NotifyOfPropertyChange("Pie"); }
        }

        /// <summary>
        /// Fecha de alta de un registro en base de datos.
        /// DATE Obligatorio
        /// </summary>
        [DataMember]
        public Nullable<DateTime> FechaAlta { get; set; }

        /// <summary>
        /// Fecha de última modificación de un registro en base de datos.
        /// DATE Obligatorio
        /// </summary>
        [DataMember]
        public Nullable<DateTime> FechaUltimaModificacion { get; set; }

        /// <summary>
        /// Usuario que ha dado de alta el registro.
        /// STRING 30 Obligatorio
        /// </summary>
        [DataMember]
        public string UsuarioAlta { get; set; }

        /// <summary>
        /// Usuario que ha modificado el registro por última vez.
        /// STRING 30 Obligatorio
        /// </summary>
        [DataMember]
        public string UsuarioModificacion { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// <para type="description">
        /// Constructor 
        /// </para>
        /// </summary>
        public CicloCompraDto()
        {
        }

        #endregion Constructor

        /// <summary>
        /// Returns the code directly, so a cycle with no code yet yields null.
        /// </summary>
        public override string ToString()
        {
            return Codigo;
        }
    }
}
