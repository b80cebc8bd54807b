using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using System;
using System.Collections.ObjectModel;
using SysEnum = System.Enum;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Ventas
{
    /// <summary>
    /// DTO para pedido de venta.
    /// </summary>
    [MapFrom(typeof(PedidoComercial))]
    public class PedidoComercialDto : CicloOPFDto
    {
        /// <summary>
        /// Crear albarán.
        /// </summary>
        private bool crearAlbaran;

        /// <summary>
        /// Crear albarán.
        /// </summary>
        public bool CrearAlbaran { get => crearAlbaran; set => crearAlbaran = value; }

        /// <summary>
        /// Albarán.
        /// </summary>
        private AlbaranComercialDto albaran;

        /// <summary>
        /// Albarán.
        /// </summary>
        public AlbaranComercialDto Albaran { get => albaran; set => albaran = value; }

        /// <summary>
        /// Estado del pedido de compra.
        /// </summary>
        private EstadoPedidoDto estado;

        /// <summary>
        /// Estado del pedido de compra.
        /// </summary>
        public EstadoPedidoDto Estado { get => estado; set => estado = value; }

        /// <summary>
        /// Fecha del pedido de compra.
        /// </summary>
        private DateTime? fechaPedido;

        /// <summary>
        /// Fecha del pedido de compra.
        /// </summary>
        [IsRequired]
        public DateTime? FechaPedido
        {
            // Only this setter and FechaLlegada's raise change notification in this class;
            // bindings to the other properties do not refresh when they are assigned in code.
            get
            {
                return this.fechaPedido;
            }
            set
            {
                // The field is stored before NotifyOfPropertyChange so that listeners reading
                // FechaPedido in the handler see the new value.
                this.fechaPedido = value;
                this.NotifyOfPropertyChange(() => this.FechaPedido);
            }
        }

        /// <summary>
        /// TransitTime PedidoComercial.
        /// </summary>
        private int transitTime;

        /// <summary>
        /// TransitTime PedidoComercial.
        /// </summary>
        public int TransitTime { get => transitTime; set => transitTime = value; }

        /// <summary>
        /// Fecha Expedicion PedidoComercial.
        /// </summary>
         
        private DateTime? fechaExpedicion;

        /// <summary>
        /// Fecha Expedicion PedidoComercial.
        /// </summary>
        public DateTime? FechaExpedicion { get => fechaExpedicion; set => fechaExpedicion = value; }

        /// <summary>
        /// Fecha de la llegada.
        /// </summary>
        private DateTime? fechaLlegada;
        /// <summary>
        /// Fecha de la llegada.
        /// </summary>
        public DateTime?  FechaLlegada
        {
            // Declared nullable so an arrival date can stay unset until it is known; a binding
            // reads null rather than DateTime.MinValue.
            get
            {
                return this.fechaLlegada;
            }
            set
            {
                // The field is stored before notifying so a handler that reads FechaLlegada gets
                // the new date.
                this.fechaLlegada = value;
                this.NotifyOfPropertyChange(() => this.FechaLlegada);
            }
        }

        /// <summary>
        /// Lineas del PedidoComercial.
        /// </summary>
        private ObservableCollection<LineaPedidoDto> lineas;

        /// <summary>
        /// Lineas del PedidoComercial.
        /// </summary>
        public ObservableCollection<LineaPedidoDto> Lineas { get => lineas; set => lineas = value; }
    }

    /// <summary>
    /// Listado de PedidoComercial.
    /// </summary>
    public class PedidoComercialListDto : CicloOPFListDto
    {
        /// <summary>
        /// Fecha de pedido.
        /// </summary>
        private DateTime? fechaPedido;

        /// <summary>
        /// Fecha del pedido.
        /// </summary>
        public DateTime? FechaPedido
        {
            // Plain list column: no change notification is raised, so the value is meant to be set
            // once when the row is filled.
            set { this.fechaPedido = value; }
            get { return this.fechaPedido; }
        }
    }
}
