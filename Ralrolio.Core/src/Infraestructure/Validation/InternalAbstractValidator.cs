using FluentValidation;

namespace Ralrolio.Core.Infraestructure.Validation
{
    /// <summary>
    /// Base of the domain validators: a FluentValidation validator whose Validate gives an
    /// <see cref="InternalValidationResult"/>.
    /// </summary>
    public abstract class InternalAbstractValidator<T> : AbstractValidator<T>
    {
        /// <summary>
        /// The object last validated with this validator; null before the first validation.
        /// </summary>
        public T Instance { get; protected set; }

        public new InternalValidationResult Validate(T instance)
        {
            Instance = instance;
            return new InternalValidationResult(base.Validate(instance).Errors);
        }
    }
}
