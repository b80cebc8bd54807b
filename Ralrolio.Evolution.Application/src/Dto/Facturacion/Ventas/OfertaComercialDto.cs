/*
 * Describes a quote header mapped from the OfertaComercial entity, building on CicloOPFDto with a
 * state, a validity date, lines, revisions and a linked order. Most setters raise a property
 * change notification. CrearPedido and GenerarRevision are plain flags without one. ToValidate
 * appends the lines to whatever the base getter returns, so the header and its lines are validated
 * together. A lighter list shape holds only the offer and validity dates.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Ventas
{
    [MapFrom(typeof(OfertaComercial))]
    public class OfertaComercialDto : CicloOPFDto
    {
        private EstadoOfertaDto estadoOferta;

        private DateTime? fechaValidez;

        private ObservableCollection<LineaOfertaDto> lineas;

        private ObservableCollection<OfertaComercialDto> revisiones;

        private PedidoComercialDto pedido;

        /// <summary>
        /// Request flags stored without change notification. Nothing in this class reads them.
        /// </summary>
        private bool crearPedido;
        private bool generarRevision;

        public OfertaComercialDto() : base()
        {

        }
        public EstadoOfertaDto Estado
        {
            get
            {
                return this.estadoOferta;
            }
            set
            {
                this.estadoOferta = value;
                this.NotifyOfPropertyChange(() => this.Estado);
            }
        }

        public DateTime? FechaValidez
        {
            get
            {
                return this.fechaValidez;
            }
            set
            {
                this.fechaValidez = value;
                this.NotifyOfPropertyChange(() => this.FechaValidez);
            }
        }

        /// <summary>
        /// Lineas and Revisiones are filled only when expanded explicitly, so either can be null on
        /// a loaded quote.
        /// </summary>
        [ExplicitExpansion]
        public ObservableCollection<LineaOfertaDto> Lineas
        {
            get
            {
                return this.lineas;
            }
            set
            {
                this.lineas = value;
                this.NotifyOfPropertyChange(() => this.Lineas);
            }
        }

        /// <summary>
        /// Each revision is itself an OfertaComercialDto, so it can carry its own lines and
        /// revisions.
        /// </summary>
        [ExplicitExpansion]
        public ObservableCollection<OfertaComercialDto> Revisiones
        {
            get
            {
                return this.revisiones;
            }
            set
            {
                this.revisiones = value; this.NotifyOfPropertyChange(() => this.Revisiones);
            }

        }

        public bool CrearPedido
        {
            get => crearPedido;
            set { crearPedido = value; }
        }

        public PedidoComercialDto Pedido
        {
            get
            {
                return this.pedido;
            }
            set
            {
                this.pedido = value; this.NotifyOfPropertyChange(() => this.Pedido);
            }

        }

        public bool GenerarRevision
        {
            get => generarRevision;
            set { generarRevision = value; }
        }

        /// <summary>
        /// Adds every quote line to the base set so the lines are validated with the header. Adds
        /// no lines if Lineas was not expanded and is still null.
        /// </summary>
        public override IList<BaseDtoWithTypeId<int>> ToValidate
        {
            get
            {
                IList<BaseDtoWithTypeId<int>> result = base.ToValidate;
                // ToList copies Lineas before the loop, so the loop walks a snapshot. Each line is
                // added to the same list the base getter returned.
                this.Lineas?.ToList().ForEach(x => result.Add(x));
                return result;
            }
        }
        public override string ToString()
        {
            // Returns Descripcion directly, so a null description gives null here, unlike the
            // tariff lines, which give an empty string.
            return this.Descripcion;
        }
    }

    /// <summary>
    /// Listing shape: adds only the offer and validity dates to CicloOPFListDto, with no lines and
    /// no change notification.
    /// </summary>
    public class OfertaComercialListDto : CicloOPFListDto
    {
        private DateTime? fechaOferta;
        private DateTime? fechaValidez;
        public DateTime? FechaOferta
        {
            get => fechaOferta;
            set { fechaOferta = value; }
        }


        public DateTime? FechaValidez
        {
            get => fechaValidez;
            set { fechaValidez = value; }
        }
    }

}
