using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Ralrolio.Core.Infraestructure.Validation.DataAnnotations
{
    /// <summary>
    /// The list must hold at least the given number of items; a missing list holds none.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ListMinLengthAttribute : TranslatedValidationAttribute
    {
        private readonly int minLength;

        public ListMinLengthAttribute(int minLength)
            : base("ListMinLength")
        {
            this.minLength = minLength;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var items = value as IEnumerable;
            int count = items == null ? 0 : items.Cast<object>().Count();
            return count < minLength ? Error(validationContext) : ValidationResult.Success;
        }
    }
}
