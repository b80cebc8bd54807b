/*
 * Maps one 80-character fixed-width jubilación segment (a header, a one-character type code, an
 * economic-effects date and filler) to properties, and prints the type description and the date as
 * two lines of text.
 */
using System;
using FileHelpers;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// Representa un segmento de datos personales de la baja de jubilación.
    /// </summary>
    [FixedLengthRecord(FixedMode.AllowLessChars)]
    public class DatosJubilacionDto
    {
        [FieldFixedLength(3)]
        public string CabeceraSegmento { get; set; }

        [FieldConverter(typeof(EnumFileConverter<TipoJubilacionEnum>))]
        [FieldFixedLength(1)]
        public TipoJubilacionEnum TipoJubilacion { get; set; }

        [FieldConverter(typeof(DateTimeFileConverter))]
        [FieldFixedLength(8)]
        public DateTime FechaEfectosEconomicos { get; set; }

        /// <summary>
        /// Filler that completes the 80 characters; it is read but not printed.
        /// </summary>
        [FieldFixedLength(68)]
        public string Reservado { get; set; }

        public override string ToString()
        {
            var salida = string.Empty;
            salida += "Tipo de jubilación" + TipoJubilacion.GetDescription() + System.Environment.NewLine;
            // No newline follows the date, so the text ends on this line.
            salida += "F. de efectos económicos: " + FechaEfectosEconomicos.ToShortDateString() ;


            return salida;
        }
    }
}
