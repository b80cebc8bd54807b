using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Ralrolio.Core.Infraestructure.Validation.DataAnnotations
{
    /// <summary>
    /// The text must be a well-formed IBAN: country letters, check digits and account, whose check
    /// (the first four characters moved to the end, letters as 10 to 35) leaves 1 modulo 97. An
    /// empty value passes when <c>allowEmpty</c>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class IBANIsValidAttribute : TranslatedValidationAttribute
    {
        private readonly bool allowEmpty;

        public IBANIsValidAttribute(bool allowEmpty = false)
            : base("IBANIsValid")
        {
            this.allowEmpty = allowEmpty;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            string iban = (value as string ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
            if (iban.Length == 0) return allowEmpty ? ValidationResult.Success : Error(validationContext);
            return IsValidIban(iban) ? ValidationResult.Success : Error(validationContext);
        }

        public static bool IsValidIban(string iban)
        {
            if (iban.Length < 15 || iban.Length > 34 || !iban.All(char.IsLetterOrDigit)) return false;
            if (!char.IsLetter(iban[0]) || !char.IsLetter(iban[1]) || !char.IsDigit(iban[2]) || !char.IsDigit(iban[3])) return false;
            string rearranged = iban.Substring(4) + iban.Substring(0, 4);
            string digits = string.Concat(rearranged.Select(c => char.IsDigit(c) ? c.ToString() : (c - 'A' + 10).ToString()));
            int remainder = 0;
            foreach (char digit in digits) remainder = (remainder * 10 + (digit - '0')) % 97;
            return remainder == 1;
        }
    }
}
