using System;
using System.Collections.Generic;
using System.Linq;
using FluentValidation.Results;

namespace Ralrolio.Core.Infraestructure.Validation
{
    /// <summary>
    /// The outcome of a validation: valid when it holds no errors.
    /// </summary>
    [Serializable]
    public class InternalValidationResult : ValidationResult
    {
        public InternalValidationResult()
        {
        }

        public InternalValidationResult(IEnumerable<ValidationFailure> failures) : base(failures)
        {
        }

        /// <summary>
        /// The error messages, one a line.
        /// </summary>
        public string GetErrorsAsString()
        {
            return string.Join(Environment.NewLine, Errors.Select(e => e.ErrorMessage));
        }
    }
}
