using System;

namespace Ralrolio.Evolution.Domain.Entities.Clientes
{
    /// <summary>
    /// Client-specific billing, risk and delivery settings layered on the shared third-party data
    /// inherited from TerceroDatos.
    /// </summary>
    public class ClienteDatos : TerceroDatos
    {
        // Protected constructor for use by ORMs 
        protected internal ClienteDatos() { }

        /// <summary>
        /// Periodo de facturación.
        /// </summary>
        public virtual PeriodoFacturacion PeriodoFacturacion { get; set; }

        /// <summary>
        /// Límite de riesgo
        /// </summary>
        public string LimiteRiesgo { get; set; }

        /// <summary>
        /// Indica si la venta está asegurada para el cliente
        /// </summary>
        public bool Asegurado { get; set; }

        /// <summary>
        /// Código de la aseguradora
        /// </summary>
        public string Aseguradora { get; set; }

        /// <summary>
        /// Indica si el cliente realiza pagos por adelantado
        /// </summary>
        public bool PagoAdelantado { get; set; }

        /// <summary>
        ///  ''' Indica si debe pedirse entrega a cuenta al cliente siendo:
        ///'''             0-No
        /// '''            1-Parcial
        /// '''            2-Total
        /// ''' </summary>
        public string PedirEntregaACuenta { get; set; }

        /// <summary>
        /// Código del proveedor encargado de proceder a la descarga del departamento de logística del cliente
        /// </summary>
        public string CodigoProveedor { get; set; }


        /// <summary>
        /// Indica si en la facturacion deben agruparse los albaranes de un cliente.
        /// </summary>
        public bool PermiteAgruparAlbaranes { get; set; }


        /// <summary>
        /// Indica si el cliente permite la facturación parcial de pedidos
        /// </summary>
        public bool PermiteFacturacionParcial { get; set; }

        /// <summary>
        /// Indica si en la facturación deben agruparse las cuotas de una factura cuando sean a cargo de este cliente.
        /// </summary>
        public bool PermiteAgruparCuotas { get; set; }

        /// <summary>
        /// Cadena que indica donde deben imprimirse las copias de las facturas del cliente.
        /// </summary>
        public string CopiasFactura { get; set; }

        /// <summary>
        /// Cadena que indica donde deben imprimirse las copias de los albaranes del cliente.
        /// </summary>
        public string CopiasAlbaran { get; set; }

        /// <summary>
        /// Campaña a la que pertenece el cliente
        /// </summary>
        public string Campanya { get; set; }

        /// <summary>
        /// Sección del cliente.
        /// </summary>
        public virtual Departamento Departamento { get; set; }

        /// <summary>
        /// Grupo al que pertenece el cliente
        /// </summary>
        public virtual GrupoCliente Grupo { get; set; }

        /// <summary>
        /// Subgrupo al que pertenece el cliente
        /// </summary>
        public virtual SubgrupoCliente Subgrupo { get; set; }

        /// <summary>
        /// Ruta a la que pertenece el cliente
        /// </summary>
        public virtual RutaCliente Ruta { get; set; }

        /// <summary>
        /// Indica si se requiere un fichero con la indicación de expedición.
        /// </summary>
        public bool RequiereAvisoExpedicion { get; set; }

        /// <summary>
        /// Cuenta de correo en la que se enviará el fichero con la indicación de la expedición.
        /// </summary>
        public string EmailAvisoExpedicion { get; set; }

        /// <summary>
        /// Ruta al directorio del FTP en el que se dejan los ficheros EDI del cliente.
        /// </summary>
        public string RutaEdiFTP { get; set; }

        /// <summary>
        /// Indica si el cliente debe componer los albaranes con valoración.
        /// </summary>
        public bool ValorarAlbaranes { get; set; }



        /// <summary>
        /// Up to three optional payment days for the client; null means that slot is unused. No
        /// range is enforced here, so any day checks belong to whoever consumes them.
        /// </summary>
        public Nullable<Int32> DiaPago1 { get; set; }

        public Nullable<Int32> DiaPago2 { get; set; }

        public Nullable<Int32> DiaPago3 { get; set; }

        /// <summary>
        /// Optional holiday period for the client, start of the range. Nothing here checks that it
        /// precedes PeriodoVacacionalHasta or that both ends are set together.
        /// </summary>
        public Nullable<System.DateTime> PeriodoVacacionalDesde { get; set; }

        /// <summary>
        /// Optional end of the holiday period; it may be null while PeriodoVacacionalDesde has a
        /// value, so readers must handle either end missing.
        /// </summary>
        public Nullable<System.DateTime> PeriodoVacacionalHasta { get; set; }
    }
}
