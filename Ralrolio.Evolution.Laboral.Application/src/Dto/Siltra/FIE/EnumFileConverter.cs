using System;
using System.Linq;
using FileHelpers;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// Lee un código de los ficheros FIE como el miembro del enumerado cuyo [Value] es ese código.
    /// Un código en blanco queda sin valor, salvo que un miembro tenga el código en blanco.
    /// </summary>
    /// <typeparam name="T">Enumerado del campo.</typeparam>
    public class EnumFileConverter<T> : ConverterBase where T : struct, Enum
    {
        public override object StringToField(string from)
        {
            string codigo = from == null ? string.Empty : from.Trim();
            foreach (T valor in EnumExtensions.GetEnumValues<T>().Where(v => ((Enum)(object)v).GetStringValue() == codigo))
                return valor;

            if (codigo.Length == 0)
                return null;

            throw new ConvertException(codigo, typeof(T), "El código no pertenece a " + typeof(T).Name);
        }
    }
}
