/*
 * Validates a worker's payment account. The IBAN must be present, and a Spanish one must carry
 * check digits that match ones recomputed from its embedded domestic account code. The SWIFT code
 * is only length-checked. Valida_IBAN passes the account through genera_iban and HallarIBAN down
 * to CalcularModulo, which does the mod-97 arithmetic on a digit string.
 */
using System;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Trabajadores
{
    public class DatosCCCPagoValidation : InternalAbstractValidator<DatosCCCPago>
    {
        #region Constructors

        public DatosCCCPagoValidation(Ficha ficha = null)
        {
            RuleFor(x => x.CodigoIban).Must(ValidarIban).WithMessage(Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("IbanInvalido"));
            RuleFor(x => x.CodigoSwift).Must(ValidarSwift).WithMessage(Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("SwiftInvalido"));
        }

        #endregion

        #region Operaciones privadas

        private bool ValidarSwift(DatosCCCPago datosCCC, string swift)
        {
            // Accepts 8 to 11 characters without inspecting their content.
            return swift.Safe().Length >= 8 && swift.Safe().Length <= 11;
        }

        private bool ValidarIban(DatosCCCPago datosCCC, string iban)
        {
            return Valida_IBAN(iban);
        }

        private bool Valida_IBAN(string iban)
        {
            if (string.IsNullOrEmpty(iban))
            {
                return false;
            }

            var codigo_IBAN = iban.Replace(".", "").ToUpper();

            // IBANs from other countries pass with no check-digit test, as does a value made only
            // of dots.
            if (codigo_IBAN.Length == 0 || !codigo_IBAN.StartsWith("ES"))
            {
                return true;
            }

            // All 22 characters after the prefix must be digits, which keeps the int.Parse calls
            // in CalcularModulo from throwing.
            if (codigo_IBAN.Length != 24 || !codigo_IBAN.Substring(2).All(c => c >= '0' && c <= '9'))
            {
                return false;
            }

            // Splits the 20 digits into entity (4), branch (4), control (2) and account (10).
            string generadoIBAN = genera_iban(codigo_IBAN.Substring(4, 4), codigo_IBAN.Substring(8, 4), codigo_IBAN.Substring(12, 2), codigo_IBAN.Substring(14, 10));

            return codigo_IBAN.Substring(0, 4).CompareTo(generadoIBAN) == 0;
        }

        private string CalcularModulo(string Numero, int Modulo)
        {
            Numero = Numero.Trim();

            int Valor_Numero = 0;

            for (int j = 0; j < Numero.Length; j++)
            {
                // Works one digit at a time, so numbers too long for a long still reduce: for
                // "12345" mod 97 the remainder goes 1, 12, 26, 70, 26.
                Valor_Numero = (int)(long.Parse(Valor_Numero + int.Parse(Numero.Substring(j, 1)).ToString()) % Modulo);
            }

            return Valor_Numero.ToString();
        }

        private string HallarIBAN(string CCC)
        {
            // Subtracts the remainder from 98 and left-pads the result to two digits, so a
            // remainder of 91 gives "07".
            string DC_IBAN = (98 - int.Parse(CalcularModulo(CCC + "142800", 97))).ToString();

            if (DC_IBAN.Length == 1)
            {
                DC_IBAN = "0" + DC_IBAN;
            }

            return "ES" + DC_IBAN;
        }

        private string genera_iban(string ps_entidad, string ps_sucursal, string ps_dc, string ps_cuenta)
        {
            return HallarIBAN(ps_entidad + ps_sucursal + ps_dc + ps_cuenta);
        }

        #endregion
    }
}
