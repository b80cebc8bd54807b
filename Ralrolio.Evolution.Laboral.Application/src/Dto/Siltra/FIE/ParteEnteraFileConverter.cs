using System.Globalization;
using FileHelpers;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// Lee la parte entera de un importe de los ficheros FIE, que los dan en dos campos.
    /// Un campo en blanco queda sin valor.
    /// </summary>
    public class ParteEnteraFileConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            string cifras = from == null ? string.Empty : from.Trim();
            if (cifras.Length == 0)
                return null;

            return int.Parse(cifras, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
    }
}
