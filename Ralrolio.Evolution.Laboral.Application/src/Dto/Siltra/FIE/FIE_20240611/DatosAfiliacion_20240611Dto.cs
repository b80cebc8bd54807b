/*
 * Describes one 80-character fixed-width segment of an FIE file for FileHelpers: a 3-character
 * segment header, two 8-character dates parsed by DateTimeFileConverter, and 61 reserved
 * characters.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE.FIE_20240611
{
    using System;

    using FileHelpers;

    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
    using System.Runtime.Serialization;

    /// <summary>
    /// AllowLessChars lets FileHelpers accept a record whose last field is shorter than declared
    /// instead of rejecting it.
    /// </summary>
    [FixedLengthRecord(FixedMode.AllowLessChars)]
    [DataContract]
    public class DatosAfiliacion_20240611Dto
    {
        public DatosAfiliacion_20240611Dto() { }

        [FieldFixedLength(3)]
        [DataMember]
        public string CabeceraSegmento { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        [DataMember]
        public DateTime? FechaInicioRelacionLaboral { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        [DataMember]
        public DateTime? FechaExtincionRelacionLaboral { get; set; }

        [FieldFixedLength(61)]
        [DataMember]
        public string Reservado { get; set; }

        public override string ToString()
        {
            // Only the two dates are shown. Each is formatted with ToShortDateString under the
            // current culture and printed as empty text when null.
            return string.Empty
                + "F.inicio relación laboral: " + (FechaInicioRelacionLaboral.HasValue ? FechaInicioRelacionLaboral.Value.ToShortDateString() : string.Empty) + Environment.NewLine
                + "F.extinción relación laboral: " + (FechaExtincionRelacionLaboral.HasValue ? FechaExtincionRelacionLaboral.Value.ToShortDateString() : string.Empty);
        }
    }
}
