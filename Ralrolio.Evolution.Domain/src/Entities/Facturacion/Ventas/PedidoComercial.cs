/*
 * Models a commercial order on top of CicloOPF, adding an AlbaranComercial reference, a state,
 * order, dispatch and arrival dates, an integer transit time and the order lines. Validation goes
 * through PedidoComercialValidator. Fluent With methods set the inherited code, description and
 * company on the same instance for chaining. None of its properties derive values from one
 * another.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Ventas;
using Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas
{
    public class PedidoComercial : CicloOPF
    {
        private AlbaranComercial albaran;
        private EstadoPedido estado;
        /// <summary>
        /// The three dates are nullable and independent; null means the date is unset, and no order
        /// between them is enforced here.
        /// </summary>
        private DateTime? fechaPedido;
        /// <summary>
        /// Plain integer that starts at 0; it is not used to compute FechaExpedicion or
        /// FechaLlegada, so changing it leaves both dates as they were.
        /// </summary>
        private int transitTime;
        private DateTime? fechaExpedicion;
        private DateTime? fechaLlegada;

        #region Constructors
        protected internal PedidoComercial()
        {
           
        }
        #endregion Constructors

        #region Public Properties
        public virtual AlbaranComercial Albaran
        {
            get { return albaran; }
            set { albaran = value; }
        }
        public virtual EstadoPedido Estado
        {
            get { return estado; }
            set { estado = value; }
        }
        public DateTime? FechaPedido
        {
            get { return fechaPedido; }
            set { fechaPedido = value; }
        }
        public int TransitTime
        {
            get { return transitTime; }
            set { transitTime = value; }
        }
        public DateTime? FechaExpedicion
        {
            get { return fechaExpedicion; }
            set { fechaExpedicion = value; }
        }
        public DateTime? FechaLlegada
        {
            get { return fechaLlegada; }
            set { fechaLlegada = value; }
        }
        /// <summary>
        /// Declared among the properties rather than with the other fields, and null until assigned
        /// because the constructor sets nothing.
        /// </summary>
        private IList<LineaPedido> lineas;
        public virtual IList<LineaPedido> Lineas
        {
            get { return lineas; }
            set { lineas = value; }
        }

        #endregion Public Properties

        #region Validations

        public override InternalValidationResult Validate()
        {
            return new PedidoComercialValidator().Validate(this);
        }

        /// <summary>
        /// Builds a fresh PedidoComercialValidator on each call and hands it to DefaultValidators
        /// with this order and the rule set name.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<PedidoComercial>(new PedidoComercialValidator(), this, null, ruleSet);
        }
        #endregion

        #region Public Methods
        #endregion Public Methods

        #region Fluent interface

        public PedidoComercial WithCodigo(string codigo)
        {
            this.Codigo = codigo;
            return this;
        }

        public PedidoComercial WithDescription(string description)
        {
            this.Descripcion = description;
            return this;
        }
        /// <summary>
        /// Unlike OfertaComercial, this fluent interface has no WithSerieComercial, so the series
        /// must be set through the SerieComercial property.
        /// </summary>
        public PedidoComercial WithCompany(Empresa empresa)
        {
            this.Empresa = empresa;
            return this;
        }
        #endregion Fluent interface
    }
}
