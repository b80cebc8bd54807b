using System.Globalization;
using FileHelpers;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// Lee los importes y porcentajes de los ficheros FIE, escritos sin separador con las dos
    /// últimas cifras como decimales. Un campo en blanco queda sin valor.
    /// </summary>
    public class DecimalFileConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            string cifras = from == null ? string.Empty : from.Trim();
            if (cifras.Length == 0)
                return null;

            return decimal.Parse(cifras, NumberStyles.Integer, CultureInfo.InvariantCulture) / 100m;
        }
    }
}
