using FluentValidation;

namespace Ralrolio.Core.Infraestructure.Validation
{
    /// <summary>
    /// Base of the domain validators: a FluentValidation validator whose Validate gives an
    /// <see cref="InternalValidationResult"/>.
    /// </summary>
    public abstract class InternalAbstractValidator<T> : AbstractValidator<T>
    {
        public new InternalValidationResult Validate(T instance)
        {
            return new InternalValidationResult(base.Validate(instance).Errors);
        }
    }
}
