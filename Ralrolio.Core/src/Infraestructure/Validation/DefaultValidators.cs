using System.Linq;
using FluentValidation;

namespace Ralrolio.Core.Infraestructure.Validation
{
    /// <summary>
    /// Runs a validator over an instance, restricted to the named rule sets.
    /// </summary>
    public static class DefaultValidators
    {
        /// <summary>
        /// Validates <paramref name="instance"/> with the rules of the given rule sets (null
        /// entries are skipped; with none, the rules outside any rule set).
        /// </summary>
        public static InternalValidationResult Validate<T>(IValidator<T> validator, T instance, params string[] ruleSet)
        {
            string[] ruleSets = (ruleSet ?? new string[0]).Where(r => r != null).ToArray();
            var result = ruleSets.Length == 0
                ? validator.Validate(instance)
                : validator.Validate(instance, options => options.IncludeRuleSets(ruleSets));
            return new InternalValidationResult(result.Errors);
        }
    }
}
