/*
 * Describes a container owned by a company: a code, a description, optional weight and dimensions,
 * and a list of PaqueteArticulo entries. Validation goes to EnvaseArticuloValidator, either
 * directly or through DefaultValidators with a rule-set name. WithCodigo, WithDescription and
 * WithCompany change the instance in place and return it, so setup can be written as one chained
 * expression.
 */
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos
{
    public class EnvaseArticulo : ValidatableEntity
    {
        #region Attributes

        private Empresa _empresa;
        private string _codigo;
        private string _descripcion;
        /// <summary>
        /// Nullable so that "not given" stays distinct from 0; each measure starts as null.
        /// </summary>
        private double? _peso;
        private double? _ancho;
        private double? _alto;
        private double? _largo;
        private double? _volumen;

        /// <summary>
        /// Has no initializer and the constructor is empty, so it is null until something assigns a
        /// list.
        /// </summary>
        private IList<PaqueteArticulo> _articulos;

        #endregion

        #region Constructor

        protected internal EnvaseArticulo() { }
        #endregion

        #region Properties

        public virtual Empresa Empresa
        {
            get { return _empresa; }
            set { _empresa = value; }
        }

        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        public double? Peso
        {
            get { return _peso; }
            set { _peso = value; }
        }

        public double? Ancho
        {
            get { return _ancho; }
            set { _ancho = value; }
        }

        public double? Alto
        {
            get { return _alto; }
            set { _alto = value; }
        }

        public double? Largo
        {
            get { return _largo; }
            set { _largo = value; }
        }

        /// <summary>
        /// Stored independently of Ancho, Alto and Largo; setting 2, 3 and 4 does not set Volumen
        /// to 24, and nothing here keeps them consistent.
        /// </summary>
        public double? Volumen
        {
            get { return _volumen; }
            set { _volumen = value; }
        }

        /// <summary>
        /// The setter keeps the caller's list object itself, so later changes to that list show
        /// through this property.
        /// </summary>
        public virtual IList<PaqueteArticulo> Articulos
        {
            get { return _articulos; }
            set { _articulos = value; }
        }

        #endregion


        public override InternalValidationResult Validate()
        {
            // A new validator is built per call, so no validator state is shared between calls.
            return new EnvaseArticuloValidator().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            // Passes null as the third argument next to ruleSet; which rules run is decided inside
            // DefaultValidators.
            return DefaultValidators.Validate(new EnvaseArticuloValidator(), this, null, ruleSet);
        }

        public EnvaseArticulo WithCodigo(string codigo)
        {
            this.Codigo = codigo;
            return this;
        }

        public EnvaseArticulo WithDescription(string descripcion)
        {
            this.Descripcion = descripcion;
            return this;
        }

        /// <summary>
        /// Returns this, so WithCodigo("C1").WithDescription("Caja").WithCompany(e) fills three
        /// properties on one instance.
        /// </summary>
        public EnvaseArticulo WithCompany(Empresa empresa)
        {
            this.Empresa = empresa;
            return this;
        }
    }
}
