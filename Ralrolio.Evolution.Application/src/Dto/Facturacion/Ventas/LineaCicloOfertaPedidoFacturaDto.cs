/*
 * Models the Oferta, Pedido, Factura and Albaran document lines as data objects, each mapped from
 * its domain entity, with one shared base class and four subclasses. The base keeps quantity,
 * price, five percentage discounts, tax references, warehouse, notes and up to three
 * representatives. Amounts and the combined discount are recomputed from quantity, price and
 * discounts whenever they are read. Setting quantity, price or a discount assigns Importe so that
 * bound views are told to reread it. The Pedido line derives its pending quantity from the served
 * quantity, and the other subclasses add a state and, for some, a delivered quantity or validity
 * date.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Maestros;
using System;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Ventas
{
    /// <summary>
    /// Shared line type for the sales cycle; subclasses add per-document state and quantities. The
    /// amount getters recompute from Cantidad, Precio and the five discounts on every read, so the
    /// backing fields only hold the last value read or assigned.
    /// </summary>
    [MapFrom(typeof(LineaCicloOPF))]
    public class LineaCicloOPFDto : BaseDto
    {
        private string codigoArticulo;

        private string descripcionArticulo;

        private double importe;
        private double importeSinDto;
        private double importeTrasDto1;
        private double importeTrasDto2;
        private double importeTrasDto3;
        private double importeTrasDto4;
        private double importeTrasDto5;
        /// <summary>
        /// Quantity and price are multiplied directly in every amount getter with no rounding, so a
        /// zero in either makes every amount zero whatever the discounts are.
        /// </summary>
        private double cantidad;
        private double precio;

        /// <summary>
        /// Each discount is a percentage of the running amount, and nothing here checks the range:
        /// 100 takes the amount to zero, a value above 100 makes it negative, and a negative value
        /// raises it.
        /// </summary>
        private double descuento1;
        private double descuento2;
        private double descuento3;
        private double descuento4;
        private double descuento5;

        private double descuentosAplicados;

        private AlmacenDto almacenSalida;

        private bool tieneRetenciones;

        private ArticuloDto articulo;
        private int garantia;
        private IVADto iva;
        private IGICDto igic;
        private double recargoEquivalencia;
        private DateTime? fechaEntregaOfertada;
        private ObservableCollection<NotaDto> notas;
        private RepresentanteComercialDto representante1;
        private RepresentanteComercialDto representante2;
        private RepresentanteComercialDto representante3;
        private TipoOperacionVentaDto tipoOperacionVentaIVA;
        private TipoOperacionVentaDto tipoOperacionVentaIGIC;
        /// <summary>
        /// Stored apart from tieneRetenciones; setting either one leaves the other unchanged.
        /// </summary>
        private double retenciones;

        /// <summary>
        /// Every subclass constructor chains here, so all four line types start with the same
        /// Garantia default.
        /// </summary>
        public LineaCicloOPFDto() : base()
        {
            // New lines start with a Garantia of 24.
            Garantia = 24;
        }

        public ArticuloDto Articulo
        {
            get => articulo;
            set { articulo = value; }
        }

        /// <summary>
        /// The getter reads the code from Articulo and returns an empty string when there is none,
        /// so a value assigned here is stored but never returned.
        /// </summary>
        public string CodigoArticulo
        {
            get
            {
                // With no Articulo the code is an empty string; otherwise it is Articulo.Codigo,
                // which may still be null.
                return Articulo == null ? string.Empty : Articulo.Codigo;
            }
            set
            {
                codigoArticulo = value;
                // Setting Articulo raises no notification, so a bound view refreshes the code only
                // when this setter runs.
                NotifyOfPropertyChange(() => CodigoArticulo);
            }
        }

        public string DescripcionArticulo
        {
            get
            {
                return this.descripcionArticulo;
            }
            set
            {
                this.descripcionArticulo = value;
                this.NotifyOfPropertyChange(() => this.DescripcionArticulo);
            }
        }

        /// <summary>
        /// Discounts are chained, each taken off what the previous ones left, not summed. Example:
        /// 10 units at 20.00 with 10% and 5% gives 200 → 180 → 171, not 170. Discounts of zero
        /// leave the amount unchanged.
        /// </summary>
        public double Importe
        {
            get
            {
                importe = Cantidad * Precio;
                // Each step keeps (1 − d/100) of the running amount, so the final Importe is the
                // same in whatever order the five discounts are listed, though the partial
                // ImporteTrasDto values do depend on that order.
                importe -= ((importe * Descuento1) / 100);
                importe -= ((importe * Descuento2) / 100);
                importe -= ((importe * Descuento3) / 100);
                importe -= ((importe * Descuento4) / 100);
                importe -= ((importe * Descuento5) / 100);
                return importe;
            }
            // Whatever is assigned here is overwritten by the next read; the setter serves only to
            // raise change notification so bound views read the getter again.
            set
            {
                this.importe = value;
                this.NotifyOfPropertyChange(() => this.Importe);
            }
        }

        public double ImporteSinDto
        {
            get
            {
                // Changing Cantidad or Precio notifies only Importe, so a view bound here rereads
                // the gross amount only when this setter raises its own notification.
                importeSinDto = Cantidad * Precio;
                return importeSinDto;
            }
            set
            {
                this.importeSinDto = value;
                this.NotifyOfPropertyChange(() => this.ImporteSinDto);
            }
        }

        /// <summary>
        /// Partial totals after the first one to five discounts, each repeating the chain up to its
        /// own step; ImporteTrasDto5 always equals Importe. Changing discounts raises no
        /// notification for these, only for Importe.
        /// </summary>
        public double ImporteTrasDto1
        {
            get
            {
                importeTrasDto1 = Cantidad * Precio;
                // Example: 10 units at 20.00 with a Descuento1 of 10 gives 200 − 20 = 180.
                importeTrasDto1 -= ((importeTrasDto1 * Descuento1) / 100);
                return importeTrasDto1;
            }
            set
            {
                this.importeTrasDto1 = value;
                this.NotifyOfPropertyChange(() => this.ImporteTrasDto1);
            }
        }

        public double ImporteTrasDto2
        {
            get
            {
                importeTrasDto2 = Cantidad * Precio;
                importeTrasDto2 -= ((importeTrasDto2 * Descuento1) / 100);
                // Continuing the chain, a Descuento2 of 5 takes 5% of 180, leaving 171.
                importeTrasDto2 -= ((importeTrasDto2 * Descuento2) / 100);
                return importeTrasDto2;
            }
            set
            {
                this.importeTrasDto2 = value;
                this.NotifyOfPropertyChange(() => this.ImporteTrasDto2);
            }
        }

        public double ImporteTrasDto3
        {
            get
            {
                importeTrasDto3 = Cantidad * Precio;
                importeTrasDto3 -= ((importeTrasDto3 * Descuento1) / 100);
                importeTrasDto3 -= ((importeTrasDto3 * Descuento2) / 100);
                importeTrasDto3 -= ((importeTrasDto3 * Descuento3) / 100);
                return importeTrasDto3;
            }
            set
            {
                this.importeTrasDto3 = value;
                this.NotifyOfPropertyChange(() => this.ImporteTrasDto3);
            }
        }

        public double ImporteTrasDto4
        {
            get
            {
                importeTrasDto4 = Cantidad * Precio;
                importeTrasDto4 -= ((importeTrasDto4 * Descuento1) / 100);
                importeTrasDto4 -= ((importeTrasDto4 * Descuento2) / 100);
                importeTrasDto4 -= ((importeTrasDto4 * Descuento3) / 100);
                importeTrasDto4 -= ((importeTrasDto4 * Descuento4) / 100);
                return importeTrasDto4;
            }
            set
            {
                this.importeTrasDto4 = value;
                this.NotifyOfPropertyChange(() => this.ImporteTrasDto4);
            }
        }

        public double ImporteTrasDto5
        {
            get
            {
                // This getter repeats the Importe chain step by step, and the two must follow the
                // same formula for ImporteTrasDto5 to keep matching Importe.
                importeTrasDto5 = Cantidad * Precio;
                importeTrasDto5 -= ((importeTrasDto5 * Descuento1) / 100);
                importeTrasDto5 -= ((importeTrasDto5 * Descuento2) / 100);
                importeTrasDto5 -= ((importeTrasDto5 * Descuento3) / 100);
                importeTrasDto5 -= ((importeTrasDto5 * Descuento4) / 100);
                importeTrasDto5 -= ((importeTrasDto5 * Descuento5) / 100);
                return importeTrasDto5;
            }
            set
            {
                this.importeTrasDto5 = value;
                this.NotifyOfPropertyChange(() => this.ImporteTrasDto5);
            }
        }

        public double Cantidad
        {
            get
            {
                return this.cantidad;
            }
            set
            {
                // Unlike the discount setters, this setter raises no notification for Cantidad
                // itself; only Importe is announced.
                this.cantidad = value;
                // Assigning Importe raises its change notification, so the bound total refreshes
                // when the quantity changes; the value 0 is never seen because the getter
                // recomputes.
                this.Importe = 0;
            }
        }

        public double Precio
        {
            get
            {
                return this.precio;
            }
            set
            {
                this.precio = value;
                // Same role as in Cantidad: forces the Importe notification after a price change.
                this.Importe = 0;
            }
        }

        public double Descuento1
        {
            get
            {
                return this.descuento1;
            }
            set
            {
                this.descuento1 = value;
                // The field is assigned before Importe is notified, so a listener on Importe
                // already reads the new discount. DescuentosAplicados also depends on it but gets
                // no notification.
                this.Importe = 0;
                this.NotifyOfPropertyChange(() => this.Descuento1);
            }
        }

        public double Descuento2
        {
            get
            {
                return this.descuento2;
            }
            set
            {
                this.descuento2 = value;
                this.Importe = 0;
                this.NotifyOfPropertyChange(() => this.Descuento2);
            }
        }

        public double Descuento3
        {
            get
            {
                return this.descuento3;
            }
            set
            {
                this.descuento3 = value;
                this.Importe = 0;
                this.NotifyOfPropertyChange(() => this.Descuento3);
            }
        }

        public double Descuento4
        {
            get
            {
                return this.descuento4;
            }
            set
            {
                this.descuento4 = value;
                this.Importe = 0;
                this.NotifyOfPropertyChange(() => this.Descuento4);
            }
        }

        public double Descuento5
        {
            get
            {
                return this.descuento5;
            }
            set
            {
                this.descuento5 = value;
                this.Importe = 0;
                this.NotifyOfPropertyChange(() => this.Descuento5);
            }
        }

        /// <summary>
        /// Equivalent single discount of the chain, rounded to two decimals. Example: 10% then 5%
        /// gives 100 − 100 × 0.9 × 0.95 = 14.5. Assigned values are ignored by the getter.
        /// </summary>
        public double DescuentosAplicados
        {
            get
            {
                // Each factor is the share that one discount keeps, and their product is what
                // survives all five. Any discount of 100 makes the result 100 whatever the others
                // are. Only this value is rounded, so applying it to the gross amount can differ
                // slightly from the unrounded chain in Importe.
                return Math.Round(100 - 100 * ((1 - Descuento1 / 100) * (1 - Descuento2 / 100) * (1 - Descuento3 / 100) * (1 - Descuento4 / 100) * (1 - Descuento5 / 100)), 2);
            }
            set
            {
                this.descuentosAplicados = value;
                this.NotifyOfPropertyChange(() => this.DescuentosAplicados);
            }
        }


       
        /// <summary>
        /// Holds a number assigned from outside; nothing here derives it from IVA, IGIC or the
        /// operation types.
        /// </summary>
        private double iVAUsado;

        public int Garantia
        {
            get => garantia;
            set { garantia = value; }
        }

        public double IVAUsado
        {
            get
            {
                return this.iVAUsado;
            }
            set
            {
                this.iVAUsado = value;
                this.NotifyOfPropertyChange(() => this.IVAUsado);
            }
        }

        public IVADto IVA
        {  
            get => iva;
            set { iva = value; }
        }

        public IGICDto IGIC
        {
            get => igic;
            set { igic = value; }
        }

        public double RecargoEquivalencia
        {
            get => recargoEquivalencia;
            set { recargoEquivalencia = value; }
        }


        public DateTime? FechaEntregaOfertada
        {
            get => fechaEntregaOfertada;
            set { fechaEntregaOfertada = value; }
        }

        /// <summary>
        /// Marked required for validation; a line without an outbound warehouse fails it.
        /// </summary>
        [IsRequired]
        public AlmacenDto AlmacenSalida
        {
            get
            {
                return this.almacenSalida;
            }
            set
            {
                this.almacenSalida = value;
                this.NotifyOfPropertyChange(() => this.AlmacenSalida);
            }
        }
        /// <summary>
        /// Neither the field nor the constructor creates the collection, so Notas is null until
        /// assigned.
        /// </summary>
        public ObservableCollection<NotaDto> Notas
        {
            get => notas;
            set { notas = value; }
        }

        public RepresentanteComercialDto Representante1
        {
            get => representante1;
            set { representante1 = value; }
        }

        public RepresentanteComercialDto Representante2
        {
            get => representante2;
            set { representante2 = value; }
        }

        public RepresentanteComercialDto Representante3
        {
            get => representante3;
            set { representante3 = value; }
        }

        public TipoOperacionVentaDto TipoOperacionVentaIVA
        {
            get => tipoOperacionVentaIVA;
            set { tipoOperacionVentaIVA = value; }
        }

        public TipoOperacionVentaDto TipoOperacionVentaIGIC
        {
            get => tipoOperacionVentaIGIC;
            set { tipoOperacionVentaIGIC = value; }
        }

        public bool TieneRetenciones
        {
            get
            {
                return this.tieneRetenciones;
            }
            set
            {
                this.tieneRetenciones = value;
                this.NotifyOfPropertyChange(() => this.TieneRetenciones);
            }
        }

        public double Retenciones
        {
            get => retenciones;
            set { retenciones = value; }
        }
    }

    /// <summary>
    /// Adds a state, a delivered quantity and a link to the LineaPedidoDto the line relates to;
    /// none of them raises change notification.
    /// </summary>
    [MapFrom(typeof(LineaAlbaran))]
    public class LineaAlbaranDto : LineaCicloOPFDto
    {
        private EstadoLineaAlbaranDto estado;
        private LineaPedidoDto lineaPedidoAsociada;

        /// <summary>
        /// Kept apart from Cantidad; nothing here compares the two or derives one from the other.
        /// </summary>
        private double cantidadEntregada;

        public LineaAlbaranDto() : base()
        {

        }

        public EstadoLineaAlbaranDto Estado
        {
            get => estado;
            set { estado = value; }
        }

        public LineaPedidoDto LineaPedidoAsociada
        {

            get => lineaPedidoAsociada;
            set { lineaPedidoAsociada = value; }
        }

        public double CantidadEntregada
        {
            get => cantidadEntregada;
            set { cantidadEntregada = value; }
        }
        public override string ToString()
        {
            // Shows only the state; string.Format turns a null Estado into an empty string rather
            // than throwing.
            return string.Format("{0}", this.Estado);
        }
    }

    /// <summary>
    /// Adds the same state and delivered quantity as LineaAlbaranDto, but has no link to an order
    /// line.
    /// </summary>
    [MapFrom(typeof(LineaFactura))]
    public class LineaFacturaDto : LineaCicloOPFDto
    {
        private EstadoLineaFacturaDto estado;

        private double cantidadEntregada;

        public LineaFacturaDto() : base() { }

        public EstadoLineaFacturaDto Estado
        {
            get => estado;
            set { estado = value; }
        }

        public double CantidadEntregada
        {
            get => cantidadEntregada;
            set { cantidadEntregada = value; }
        }

        public override string ToString()
        {
            // Same behaviour as the LineaAlbaranDto ToString: the state only, empty when Estado is
            // null.
            return string.Format("{0}", this.Estado);
        }
    }

    /// <summary>
    /// Carries its own FechaValidez per line, independent of the FechaValidez on the
    /// OfertaComercialDto header; nothing here copies one into the other.
    /// </summary>
    [MapFrom(typeof(LineaOferta))]
    public class LineaOfertaDto : LineaCicloOPFDto
    {
        private DateTime? fechaValidez;
        private EstadoLineaOfertaDto estado;

        public LineaOfertaDto() : base() { }

        public DateTime? FechaValidez
        {
            get => fechaValidez;
            set { fechaValidez = value; }
        }

        public EstadoLineaOfertaDto Estado
        {
            get => estado;
            set { estado = value; }
        }

        /// <summary>
        /// Throws if Articulo is null.
        /// </summary>
        public override string ToString()
        {
            // The description comes from the stored DescripcionArticulo, not from Articulo, so the
            // two parts can disagree.
            return string.Format("{0} - {1}", this.Articulo.Codigo, this.DescripcionArticulo);
        }
    }

    /// <summary>
    /// Adds served and pending quantities, four nullable dates and a state; of these, only
    /// CantidadPendiente raises change notification.
    /// </summary>
    [MapFrom(typeof(LineaPedido))]
    public class LineaPedidoDto : LineaCicloOPFDto
    {
        /// <summary>
        /// Both quantity fields start at 0, so a new line reports nothing pending until
        /// CantidadServida is assigned.
        /// </summary>
        private double cantidadServida;

        private double cantidadPendiente;

        private DateTime? fechaSalidaAlmacenReq;

        private DateTime? fechaSalidaAlmacenConf;

        private DateTime? fechaLlegadaClienteReq;

        private DateTime? fechaLlegadaClienteConf;

        private EstadoLineaPedidoDto estado;
        public LineaPedidoDto() : base() { }

        public double CantidadServida
        {
            get
            {
                return this.cantidadServida;
            }
            set
            {
                // Example: Cantidad 10 with 4 served gives CantidadPendiente 6, while serving 12
                // gives −2. CantidadPendiente is set through its property so its notification
                // fires, but CantidadServida itself raises none.
                this.cantidadServida = value;
                // Keeps CantidadPendiente as Cantidad minus what has been served. It is
                // recalculated only when CantidadServida is set, so a later change to Cantidad
                // leaves it stale until then.
                this.CantidadPendiente = this.Cantidad - this.cantidadServida;
            }
        }

        /// <summary>
        /// Validated as positive, so serving more than the ordered quantity makes the line fail
        /// validation.
        /// </summary>
        [Positive]
        public double CantidadPendiente
        {
            get
            {
                return this.cantidadPendiente;
            }
            set
            {
                // Assigning here directly bypasses the Cantidad minus CantidadServida rule, and
                // the assigned value stays until CantidadServida is next set.
                this.cantidadPendiente = value;
                this.NotifyOfPropertyChange(() => this.CantidadPendiente);
            }
        }

        public DateTime? FechaSalidaAlmacenReq
        {
            get => fechaSalidaAlmacenReq;
            set { fechaSalidaAlmacenReq = value; }
        }

        public DateTime? FechaSalidaAlmacenConf
        {
            get => fechaSalidaAlmacenConf;
            set { fechaSalidaAlmacenConf = value; }
        }

        public DateTime? FechaLlegadaClienteReq
        {
            get => fechaLlegadaClienteReq;
            set { fechaLlegadaClienteReq = value; }
        }

        public DateTime? FechaLlegadaClienteConf
        {
            get => fechaLlegadaClienteConf;
            set { fechaLlegadaClienteConf = value; }
        }

        public EstadoLineaPedidoDto Estado
        {
            get => estado;
            set { estado = value; }
        }
    }
}
