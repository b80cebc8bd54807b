/*
 * Holds a shipping route owned by an Empresa, with a code and a description. It is validated
 * through ViaEnvioValidator and shown as its code and description.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Ventas;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas
{
    public class ViaEnvio : ValidatableEntity
    {
        private Empresa empresa;
        private string codigo;
        private string descripcion;


        #region Constructors
        protected internal ViaEnvio()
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
        #endregion Public Properties

        #region Validations

        public override InternalValidationResult Validate()
        {
            return new ViaEnvioValidator().Validate(this);
        }

        /// <summary>
        /// Each call builds a fresh validator and passes it, this object and the rule set name to
        /// DefaultValidators.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<ViaEnvio>(new ViaEnvioValidator(), this, null, ruleSet);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Formats with the current culture, which does not change string arguments: Codigo "MAR"
        /// and Descripcion "Maritimo" give "MAR - Maritimo", and null parts become empty.
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - {1}", this.Codigo, this.Descripcion);
        }
        #endregion Public Methods
    }
}
