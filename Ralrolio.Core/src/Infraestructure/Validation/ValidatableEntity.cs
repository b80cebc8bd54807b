using System;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Core.Infraestructure.Validation
{
    /// <summary>
    /// An entity that validates itself; entities with rules override Validate with their validator.
    /// </summary>
    [Serializable]
    public abstract class ValidatableEntity : Entity
    {
        public virtual InternalValidationResult Validate()
        {
            return new InternalValidationResult();
        }

        public virtual InternalValidationResult Validate(string ruleSet)
        {
            return Validate();
        }
    }
}
