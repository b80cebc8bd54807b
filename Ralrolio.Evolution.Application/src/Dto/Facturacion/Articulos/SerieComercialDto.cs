using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Facturacion;
using System.Globalization;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Articulos
{
    /// <summary>
    /// DTO de SerieComercial.
    /// </summary>
    [MapFrom(typeof(SerieComercial))]
    public class SerieComercialDto : BaseDto
    {
        /// <summary>
        /// Serie.
        /// </summary>
        private string serie;

        /// <summary>
        /// Serie.
        /// </summary>
        public string Serie { get => serie; set => serie = value; }

        /// <summary>
        /// Descripcion.
        /// </summary>
        private string descripcion;

        /// <summary>
        /// Descripcion.
        /// </summary>
        public string Descripcion { get => descripcion; set => descripcion = value; }

        /// <summary>
        /// Ventas.
        /// </summary>
        private bool ventas;

        /// <summary>
        /// Ventas.
        /// </summary>
        public bool Ventas
        {
            // Ventas and Compras each raise change notification, so a view can react when a series
            // is switched between the sales and purchase sides. The shown code does not keep the
            // two flags exclusive, so both can be true at once.
            get
            {
                return this.ventas;
            }
            set
            {
                // The field is stored before notifying so a handler that reads Ventas sees the new
                // flag.
                this.ventas = value;
                this.NotifyOfPropertyChange(() => this.Ventas);
            }
        }

        /// <summary>
        /// Compras.
        /// </summary>
        private bool compras;

        /// <summary>
        /// Compras.
        /// </summary>
        public bool Compras
        {
            get
            {
                return this.compras;
            }
            set
            {
                // The field is stored before notifying so a handler that reads Compras sees the
                // new flag.
                this.compras = value;
                this.NotifyOfPropertyChange(() => this.Compras);
            }
        }

        /// <summary>
        /// VentasUVCOferta.
        /// </summary>
        private int ventasUVCOferta;

        /// <summary>
        /// VentasUVCOferta.
        /// </summary>
        public int VentasUVCOferta { get => ventasUVCOferta; set => ventasUVCOferta = value; }

        /// <summary>
        /// VentasUVCPedido.
        /// </summary>
        private int ventasUVCPedido;

        /// <summary>
        /// VentasUVCPedido.
        /// </summary>
        public int VentasUVCPedido { get => ventasUVCPedido; set => ventasUVCPedido = value; }

        /// <summary>
        /// VentasUVCAlbaran.
        /// </summary>
        private int ventasUVCAlbaran;

        /// <summary>
        /// VentasUVCAlbaran.
        /// </summary>
        public int VentasUVCAlbaran { get => ventasUVCAlbaran; set => ventasUVCAlbaran = value; }

        /// <summary>
        /// VentasUVCFactura.
        /// </summary>
        private int ventasUVCFactura;

        /// <summary>
        /// VentasUVCFactura.
        /// </summary>
        public int VentasUVCFactura { get => ventasUVCFactura; set => ventasUVCFactura = value; }

        /// <summary>
        /// ComprasUVCPropuesta.
        /// </summary>
        private int comprasUVCPropuesta;

        /// <summary>
        /// ComprasUVCPropuesta.
        /// </summary>
        public int ComprasUVCPropuesta { get => comprasUVCPropuesta; set => comprasUVCPropuesta = value; }

        /// <summary>
        /// ComprasUVCPedido.
        /// </summary>
        private int comprasUVCPedido;

        /// <summary>
        /// ComprasUVCPedido.
        /// </summary>
        public int ComprasUVCPedido { get => comprasUVCPedido; set => comprasUVCPedido = value; }

        /// <summary>
        /// ComprasUVCAlbaran.
        /// </summary>
        private int comprasUVCAlbaran;

        /// <summary>
        /// ComprasUVCAlbaran.
        /// </summary>
        public int ComprasUVCAlbaran { get => comprasUVCAlbaran; set => comprasUVCAlbaran = value; }

        /// <summary>
        /// ComprasUVCFactura.
        /// </summary>
        private int comprasUVCFactura;

        /// <summary>
        /// ComprasUVCFactura.
        /// </summary>
        public int ComprasUVCFactura { get => comprasUVCFactura; set => comprasUVCFactura = value; }

        /// <summary>
        /// Impuesto.
        /// </summary>
        private ImpuestoDto impuesto;

        /// <summary>
        /// Impuesto.
        /// </summary>
        public ImpuestoDto Impuesto
        {
            // This reference raises change notification when it is replaced; edits inside the
            // ImpuestoDto it points to are not reported through this property.
            get
            {
                return this.impuesto;
            }
            set
            {
                // The new reference is stored before notifying, so a listener reading Impuesto
                // gets the new object.
                this.impuesto = value;
                this.NotifyOfPropertyChange(() => this.Impuesto);
            }
        }

        /// <summary>
        /// Predeterminada.
        /// </summary>
        private bool predeterminada;

        /// <summary>
        /// Predeterminada.
        /// </summary>
        public bool Predeterminada
        {
            // Only the flag on this instance is set. Nothing in the shown code clears
            // Predeterminada on other series, so more than one can be marked as default at the
            // same time.
            get
            {
                return this.predeterminada;
            }
            set
            {
                // The field is stored before notifying so a handler that reads Predeterminada sees
                // the new value.
                this.predeterminada = value;
                this.NotifyOfPropertyChange(() => this.Predeterminada);
            }
        }

        /// <summary>
        /// Activa.
        /// </summary>
        private bool activa;

        /// <summary>
        /// Activa.
        /// </summary>
        public bool Activa { get => activa; set => activa = value; }

        /// <summary>
        /// Empresa a la que contabiliza(para filtrar por cuentas de la empresa).
        /// </summary>
        private EmpresaDto empresaParaContabilizar;

        /// <summary>
        /// Empresa a la que contabiliza(para filtrar por cuentas de la empresa).
        /// </summary>
        public EmpresaDto EmpresaParaContabilizar
        {
            // A change raises notification, so anything filtered by this company's accounts can be
            // refreshed. ActividadParaContabilizar raises no notification, so replacing it does
            // not refresh the view.
            get
            {
                return this.empresaParaContabilizar;
            }
            set
            {
                // The new reference is stored before notifying so listeners filter by the new
                // company.
                this.empresaParaContabilizar = value;
                this.NotifyOfPropertyChange(() => this.EmpresaParaContabilizar);
            }
        }

        /// <summary>
        /// Actividad para la que contabiliza(para filtrar por cuentas de la actividad).
        /// </summary>
        private ActividadDto actividadParaContabilizar;

        /// <summary>
        /// Actividad para la que contabiliza(para filtrar por cuentas de la actividad).
        /// </summary>
        public ActividadDto ActividadParaContabilizar { get => actividadParaContabilizar; set => actividadParaContabilizar = value; }

        /// <summary>
        /// ToString.
        /// </summary>
        /// <returns>Serie - Descripcion .</returns>
        public override string ToString()
        {
            // Serie is shown first ("A - Ventas nacionales"), so lists are told apart by series
            // code; a null Serie or Descripcion is written as empty text.
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", this.Serie, this.Descripcion);
        }
    }
}
