using System.Linq;
using System.Text.RegularExpressions;

namespace Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification
{
    /// <summary>
    /// The check characters of the Spanish tax identifiers: NIF (DNI number and letter), NIE
    /// (X, Y or Z, number and letter) and CIF (entity letter, seven digits, control character).
    /// </summary>
    public static class NifCifValidationFunctions
    {
        private const string NifLetters = "TRWAGMYFPDXBNJZSQVHLCKE";
        private const string CifControlLetters = "JABCDEFGHI";

        /// <summary>
        /// The letter of the number the NIF holds, or an empty string when it holds none.
        /// </summary>
        public static string CalculateNifCharacter(string nif)
        {
            string digits = new string((nif ?? string.Empty).Where(char.IsDigit).ToArray());
            long number;
            if (digits.Length == 0 || !long.TryParse(digits, out number)) return string.Empty;
            return NifLetters[(int)(number % 23)].ToString();
        }

        public static bool ValidateNIF(this string nif)
        {
            string value = Normalize(nif);
            return Regex.IsMatch(value, "^[0-9]{8}[A-Z]$") && CalculateNifCharacter(value.Substring(0, 8)) == value.Substring(8);
        }

        public static bool ValidateNIE(this string nie)
        {
            string value = Normalize(nie);
            if (!Regex.IsMatch(value, "^[XYZ][0-9]{7}[A-Z]$")) return false;
            string number = "XYZ".IndexOf(value[0]) + value.Substring(1, 7);
            return CalculateNifCharacter(number) == value.Substring(8);
        }

        public static bool ValidateCIF(this string cif)
        {
            string value = Normalize(cif);
            if (!Regex.IsMatch(value, "^[ABCDEFGHJNPQRSUVW][0-9]{7}[0-9A-J]$")) return false;
            int sum = 0;
            for (int i = 0; i < 7; i++)
            {
                int digit = value[i + 1] - '0';
                if (i % 2 == 0)
                {
                    digit *= 2;
                    digit = digit / 10 + digit % 10;
                }
                sum += digit;
            }
            int control = (10 - sum % 10) % 10;
            char given = value[8];
            // Some entity kinds carry the control as a letter, others as a digit; the rest take either.
            if ("PQRSNW".IndexOf(value[0]) >= 0) return given == CifControlLetters[control];
            if ("ABEH".IndexOf(value[0]) >= 0) return given == (char)('0' + control);
            return given == CifControlLetters[control] || given == (char)('0' + control);
        }

        private static string Normalize(string value)
        {
            return (value ?? string.Empty).Trim().ToUpperInvariant();
        }
    }
}
