/*
 * Models a commercial offer on top of CicloOPF, adding a state, an optional validity date, its
 * lines, a list of further OfertaComercial revisions and a PedidoComercial reference. Validation
 * goes to OfertaComercialValidator. A small fluent interface sets inherited fields and returns the
 * same instance so calls can be chained.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Ventas;
using Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas
{
    public class OfertaComercial : CicloOPF
    {
        private EstadoOferta estado;
        private DateTime? fechaValidez;
        private IList<LineaOferta> lineas;
        /// <summary>
        /// Revisions are themselves OfertaComercial objects, so each can hold its own revisions and
        /// the structure can nest to any depth.
        /// </summary>
        private IList<OfertaComercial> revisiones;
        private PedidoComercial pedido;

        #region Constructors
        protected internal OfertaComercial()
        {
           
        }
        #endregion Constructors

        #region Public Properties
        public virtual EstadoOferta Estado
        {
            get { return estado; }
            set { estado = value; }
        }
        public DateTime? FechaValidez
        {
            get { return fechaValidez; }
            set { fechaValidez = value; }
        }
        public virtual IList<LineaOferta> Lineas
        {
            get { return lineas; }
            set { lineas = value; }
        }
        public virtual IList<OfertaComercial> Revisiones
        {
            get { return revisiones; }
            set { revisiones = value; }
        }
        public virtual PedidoComercial Pedido
        {
            get { return pedido; }
            set { pedido = value; }
        }
        #endregion Public Properties

        #region Validations

        /// <summary>
        /// Creates a new validator on every call, so no validator state carries over from one
        /// validation to the next.
        /// </summary>
        public override InternalValidationResult Validate()
        {
            return new OfertaComercialValidator().Validate(this);
        }

        /// <summary>
        /// Passes a fresh validator, this offer, null and the rule set name to DefaultValidators.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<OfertaComercial>(new OfertaComercialValidator(), this, null, ruleSet);
        }
        #endregion
        #region Fluent interface

        /// <summary>
        /// Sets the inherited Codigo and returns this same object, so
        /// offer.WithCodigo("X").WithDescription("Y") changes one instance; no validation runs.
        /// </summary>
        public OfertaComercial WithCodigo(string codigo)
        {
            this.Codigo = codigo;
            return this;
        }

        public OfertaComercial WithDescription(string description)
        {
            this.Descripcion = description;
            return this;
        }
        public OfertaComercial WithCompany(Empresa empresa)
        {
            this.Empresa = empresa;
            return this;
        }
        public OfertaComercial WithSerieComercial(SerieComercial serie)
        {
            this.SerieComercial = serie;
            return this;
        }
        #endregion Fluent interface
    }
}
