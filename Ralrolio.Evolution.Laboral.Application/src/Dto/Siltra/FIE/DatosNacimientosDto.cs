/*
 * Maps one 80-character fixed-width nacimiento segment, made of a 3-character header, an
 * 8-character date and 69 characters of filler, and prints only the birth date.
 */
using System;
using FileHelpers;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// Representa un segmento de datos personales del nacimiento.
    /// </summary>
    [FixedLengthRecord(FixedMode.AllowLessChars)]
    public class DatosNacimientosDto
    {
        [FieldFixedLength(3)]
        public string CabeceraSegmento { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        public DateTime FechaNacimiento { get; set; }

        [FieldFixedLength(69)]
        public string Reservado { get; set; }

        public override string ToString()
        {
            var salida = string.Empty;
            // The date uses the current culture's short pattern, and no newline is added.
            salida += "F. nacimiento: " + FechaNacimiento.ToShortDateString() ;

            return salida;
        }
    }
}
