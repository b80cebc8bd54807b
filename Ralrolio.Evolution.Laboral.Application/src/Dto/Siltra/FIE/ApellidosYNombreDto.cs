/*
 * Maps a fixed-width line read with FileHelpers onto a header, two surnames, a given name and a
 * reserved tail, and prints the three name parts as labelled lines.
 */
using System;
using Ralrolio.Core.Infraestructure.Utils;
using FileHelpers;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// Fields are read in declaration order and their widths add to 80 characters (header 0-2,
    /// first surname 3-22, second surname 23-42, name 43-57, reserved 58-79); AllowLessChars
    /// accepts shorter lines.
    /// </summary>
    [FixedLengthRecord(FixedMode.AllowLessChars)]
    public class ApellidosYNombreDto
    {
        [FieldFixedLength(3)]
        public string CabeceraSegmento { get; set; }

        [FieldFixedLength(20)]
        #region Primer apellido
        /// <summary>
        /// Primer apellido
        /// </summary>        
        public  string PrimerApellido { get; set; }
        #endregion


        [FieldFixedLength(20)]
        #region Segundo apellido
        /// <summary>
        /// Segundo apellido
        /// </summary>        
        public  string SegundoApellido { get; set; }
        #endregion


        [FieldFixedLength(15)]
        #region Nombre
        /// <summary>
        /// Nombre
        /// </summary>        
        public  string Nombre { get; set; }
        #endregion


        [FieldFixedLength(22)]
        #region Reservado
        /// <summary>
        /// Reservado
        /// </summary>        
        public  string Reservado { get; set; }
        #endregion

        /// <summary>
        /// Header and reserved text are not printed; the three name parts go on separate lines with
        /// no trailing break.
        /// </summary>
        public override string ToString()
        {
            var result = string.Empty;

            result += "Primer apellido: " + PrimerApellido + System.Environment.NewLine;
            result += "Segundo apellido: " + SegundoApellido + System.Environment.NewLine;
            result += "Nombre: " + Nombre;

            return result;
        }
    }
}
