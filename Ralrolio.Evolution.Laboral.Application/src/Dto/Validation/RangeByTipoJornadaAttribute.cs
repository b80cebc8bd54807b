using System;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Validation
{
    /// <summary>
    /// The hours of a part-time working day must lie between 0 and the maximum that the kind of
    /// working day allows, read from another property of the same object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RangeByTipoJornadaAttribute : ValidationAttribute
    {
        private readonly string maximoProperty;

        public RangeByTipoJornadaAttribute(string maximoProperty)
            : base("El valor debe estar entre {1} y {2}.")
        {
            this.maximoProperty = maximoProperty;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null)
                return ValidationResult.Success;

            var property = validationContext.ObjectType.GetProperty(maximoProperty);
            var maximo = Convert.ToInt32(property.GetValue(validationContext.ObjectInstance, null));
            var horas = Convert.ToInt32(value);
            if (horas >= 0 && horas <= maximo)
                return ValidationResult.Success;

            return new ValidationResult(string.Format(ErrorMessageString, validationContext.DisplayName, 0, maximo),
                validationContext.MemberName == null ? null : new[] { validationContext.MemberName });
        }
    }
}
