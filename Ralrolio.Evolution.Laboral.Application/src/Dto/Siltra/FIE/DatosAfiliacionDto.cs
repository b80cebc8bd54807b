/*
 * Maps a fixed-width affiliation segment read by FileHelpers onto a header, the start and end
 * dates of the employment relationship and a reserved tail, and prints both dates as labelled
 * lines.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using FileHelpers;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    [FixedLengthRecord(FixedMode.AllowLessChars)]
    public class DatosAfiliacionDto
    {
        [FieldFixedLength(3)]
        public string CabeceraSegmento { get; set; }

        /// <summary>
        /// Start date takes characters 3-10 and end date 11-18, both converted by
        /// DateTimeFileConverter; the attributes bind to the property below because #region
        /// directives are ignored by the compiler.
        /// </summary>
        [FieldConverter(typeof(DateTimeFileConverter))]
        [FieldFixedLength(8)]
        #region FechaInicioRelacionLaboral
        /// <summary>
        /// Fecha de inicio de la relación laboral
        /// </summary>        
        public DateTime? FechaInicioRelacionLaboral { get; set; }
        #endregion


        [FieldConverter(typeof(DateTimeFileConverter))]
        [FieldFixedLength(8)]
        #region FechaExtincionRelacionLaboral
        /// <summary>
        /// Fecha de extinción de la relación laboral
        /// </summary>        
        public DateTime? FechaExtincionRelacionLaboral { get; set; }
        #endregion


        [FieldFixedLength(53)]
        #region Reservado
        /// <summary>
        /// Reservado
        /// </summary>        
        public string Reservado { get; set; }
        #endregion

        public override string ToString()
        {
            var result = string.Empty;

            // ToShortDateString follows the current culture's short date pattern; a missing date
            // leaves only the label.
            result += "F.inicio relación laboral: " + (FechaInicioRelacionLaboral.HasValue ? FechaInicioRelacionLaboral.Value.ToShortDateString() : string.Empty) + System.Environment.NewLine;
            result += "F.extinción relación laboral: " + (FechaExtincionRelacionLaboral.HasValue ? FechaExtincionRelacionLaboral.Value.ToShortDateString() : string.Empty);

            return result;
        }
    } 
}
