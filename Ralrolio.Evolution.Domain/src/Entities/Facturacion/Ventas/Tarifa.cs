/*
 * Models a tariff that belongs to an Empresa, with a code, a description, a currency and two
 * separate line collections, one for prices and one for discounts. It derives from
 * ValidatableEntity, sends validation to TarifaValidator, and offers fluent setters for code and
 * description that return the same instance. The two line lists are independent, and nothing links
 * a LineaTarifaPrecio to a LineaTarifaDescuento for the same article.
 */
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Ventas;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas
{
    public class Tarifa : ValidatableEntity
    {
        private Empresa empresa;
        private string codigo;
        private string descripcion;
        private Moneda moneda;
        /// <summary>
        /// Both lists are null until assigned, since the constructor sets nothing, so lists must be
        /// assigned before lines are added.
        /// </summary>
        private IList<LineaTarifaPrecio> lineasPrecio;
        private IList<LineaTarifaDescuento> lineasDescuento;


        #region Constructors
        protected internal Tarifa()
        {
           
        }
        #endregion Constructors

        #region Public Properties
        public virtual Empresa Empresa
        {
            get { return empresa; }
            set { empresa = value; }
        }
        public string Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }
        public virtual Moneda Moneda
        {
            get { return moneda; }
            set { moneda = value; }
        }
        public virtual IList<LineaTarifaPrecio> LineasPrecio
        {
            get { return lineasPrecio; }
            set { lineasPrecio = value; }
        }
        public virtual IList<LineaTarifaDescuento> LineasDescuento
        {
            get { return lineasDescuento; }
            set { lineasDescuento = value; }
        }
        #endregion Public Properties

        #region Validations

        /// <summary>
        /// A new TarifaValidator is created for each call, so no validator keeps state between
        /// calls.
        /// </summary>
        public override InternalValidationResult Validate()
        {
            return new TarifaValidator().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<Tarifa>(new TarifaValidator(), this, null, ruleSet);
        }
        #endregion

        #region Public Methods
        #endregion Public Methods
        #region Fluent interface

        /// <summary>
        /// Sets the Codigo field declared in this class and returns this for chaining; no
        /// validation runs here.
        /// </summary>
        public Tarifa WithCodigo(string codigo)
        {
            this.Codigo = codigo;
            return this;
        }

        public Tarifa WithDescription(string description)
        {
            this.Descripcion = description;
            return this;
        }
        #endregion Fluent interface
    }
}
