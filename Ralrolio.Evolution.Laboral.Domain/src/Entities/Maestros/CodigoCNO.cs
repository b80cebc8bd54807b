/*
 * Holds a code and its description inside a GrupoCNO, with only Codigo in the domain signature.
 * Validation runs through CodigoCNOValidation, and the display form joins code and description.
 */
#region

using System;
using System.Globalization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// </summary>
    public class CodigoCNO : ValidatableEntity
    {
        /// <summary>
        /// </summary>
        protected internal CodigoCNO()
        {
        }

        /// <summary>
        /// </summary>
        [DomainSignature]
        public String Codigo { get; set; }

        /// <summary>
        /// </summary>
        public String Descripcion { get; set; }

        /// <summary>
        /// </summary>
        public virtual GrupoCNO GrupoCNO { get; set; }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override InternalValidationResult Validate()
        {
            // A new validator is built on every call, so repeated validations never share state.
            var validator = new CodigoCNOValidation();
            return validator.Validate(this);
        }

        /// <summary>
        /// </summary>
        /// <param name="ruleSet"></param>
        /// <returns></returns>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<CodigoCNO>(new CodigoCNOValidation(), this, null, ruleSet);
        }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Formats with the current culture, for example Codigo "A1" and Descripcion "Texto"
            // give "A1 - Texto"; a null part renders as empty text around the separator.
            return String.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Descripcion);
        }
    }
}
