using System;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Core.Infraestructure.Validation.DataAnnotations
{
    /// <summary>
    /// The value must be less than another property's (e.g. a birth date before today); it passes
    /// while either is missing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class LessThanAttribute : TranslatedValidationAttribute
    {
        private readonly string otherProperty;

        public LessThanAttribute(string otherProperty)
            : base("LessThan")
        {
            this.otherProperty = otherProperty;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var other = OtherValue(validationContext, otherProperty) as IComparable;
            if (value == null || other == null) return ValidationResult.Success;
            return ((IComparable)value).CompareTo(other) >= 0 ? Error(validationContext) : ValidationResult.Success;
        }
    }
}
