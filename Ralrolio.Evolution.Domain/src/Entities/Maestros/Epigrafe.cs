using System;

using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Validation;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    

    /// <summary>
    /// Represents un Epigrafe entity.
    /// </summary>
    public class Epigrafe : ValidatableEntity
    {

        #region Private fields

        /// <summary>
        /// Seccion is not part of the domain signature; only Codigo identifies an Epigrafe, so
        /// equal codes in different sections compare as the same entity.
        /// </summary>
        private SeccionEnum _seccion;
        private String _codigo;
        private String _nombre;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Epigrafe"/> class.
        /// </summary>
        /// <remarks>
        /// Required by NHibernate.
        /// </remarks>
        protected internal Epigrafe()
        {
            // Protected constructor for use by ORMs 
        }

        #endregion

        #region Public Properties

        public SeccionEnum Seccion
        {
            get { return _seccion; }
            set { _seccion = value; }
        }

        [DomainSignature]
        public String Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        public String Nombre
        {
            get { return _nombre; }
            set { _nombre = value; }
        }
        #endregion

        #region Explicit Validate Methods

        /// <summary>
        /// Searches for at least one broken rule, and returns true if an invalid item is found.
        /// </summary>
        /// <returns>The <see cref="InternalValidationResult"/>.</returns>
        public override InternalValidationResult Validate()
        {
            // Runs the default rules of EpigrafeValidation; the overload below restricts them to a
            // named rule set.
            return new EpigrafeValidation().Validate(this);
        }

        /// <summary>
        /// Searches for at least one broken rule, and returns true if an invalid item is found.
        /// </summary>
        /// <param name="ruleSet">The rule set.</param>
        /// <returns>The <see cref="InternalValidationResult"/>.</returns>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new EpigrafeValidation(), this, null, ruleSet);
        }

        #endregion

        #region Base class overrides

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // For example, Codigo "651" with Nombre "Comercio" renders as "651 - Comercio";
            // Seccion is not shown, so entries from different sections can look identical.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Nombre);
        }

        #endregion
    }
}
