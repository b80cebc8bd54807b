using System;
using System.Globalization;
using FileHelpers;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// Lee las fechas de los ficheros FIE, de ocho posiciones con el formato AAAAMMDD.
    /// Una fecha en blanco o a ceros queda sin valor.
    /// </summary>
    public class DateTimeFileConverter : ConverterBase
    {
        public override object StringToField(string from)
        {
            string fecha = from == null ? string.Empty : from.Trim();
            if (fecha.Length == 0 || fecha.Trim('0').Length == 0)
                return null;

            return DateTime.ParseExact(fecha, "yyyyMMdd", CultureInfo.InvariantCulture);
        }
    }
}
