/*
 * Maps one fixed-width segment of further temporary-incapacity data: dates of several causes, a
 * one-character procedure indicator and the start of a permanent-incapacity file. Each field's
 * position comes from the order of the properties, and the widths total 80 characters. Every date
 * uses DateTimeFileConverter. ToString lists the values with a label each and leaves out the
 * header and the reserved filler.
 */
using System;
using FileHelpers;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE {
    [FixedLengthRecord(FixedMode.AllowLessChars)]
    public class OtrosDatosITDto {

        [FieldFixedLength(3)]
        public string CabeceraSegmento { get; set; }

        /// <summary>
        /// Swapping the attributes on one property has no effect on the layout. Only the order of
        /// the properties fixes each field's offset, so moving a property shifts every field after
        /// it.
        /// </summary>
        [FieldConverter(typeof (DateTimeFileConverter))]
        [FieldFixedLength(8)]
        public DateTime? FechaInicioProcRevisionAltaMCSS { get; set; }

        [FieldConverter(typeof (DateTimeFileConverter))]
        [FieldFixedLength(8)]
        public DateTime? FechaCausa89 { get; set; }

        [FieldConverter(typeof(DateTimeFileConverter))]
        [FieldFixedLength(8)]
        public DateTime? FechaCausa90 { get; set; }

        [FieldConverter(typeof(DateTimeFileConverter))]
        [FieldFixedLength(8)]
        public DateTime? FechaCausa91 { get; set; }

        [FieldConverter(typeof(DateTimeFileConverter))]
        [FieldFixedLength(8)]
        public DateTime? FechaCausa92 { get; set; }

        /// <summary>
        /// Character 44, kept as raw text with no converter, and ToString prints it unchanged.
        /// </summary>
        [FieldFixedLength(1)]
        public string IndicadorProc1702 { get; set; }

        /// <summary>
        /// Causes 42 and 35 follow the indicator at characters 45–52 and 53–60. The layout is
        /// therefore not in cause-number order, and sorting these properties would misread the
        /// line.
        /// </summary>
        [FieldConverter(typeof(DateTimeFileConverter))]
        [FieldFixedLength(8)]
        public DateTime? FechaCausa42 { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        public DateTime? FechaCausa35 { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        public DateTime? FechaAgotamiento545DiasIT { get; set; }

        [FieldConverter(typeof(DateTimeFileConverter))]
        [FieldFixedLength(8)]
        public DateTime? FechaInicioExpedienteIP { get; set; }

        /// <summary>
        /// Four characters that bring the segment to 80 (3 + 8×4 + 1 + 8×4 + 4). They are not
        /// printed.
        /// </summary>
        [FieldFixedLength(4)]
        public string Reservado { get; set; }

        /// <summary>
        /// One label per line with a newline after each, except after the last date.
        /// </summary>
        public override string ToString() {
            string str = string.Empty;

            str += "F.inicio proc. rev. alta MCSS:" +
                FechaInicioProcRevisionAltaMCSS.SafeString() + Environment.NewLine;
            str += "Fecha causa 89: " +
                FechaCausa89.SafeString() + Environment.NewLine;
            str += "Fecha causa 90: " +
                FechaCausa90.SafeString() + Environment.NewLine;
            str += "Fecha causa 91: " +
                FechaCausa91.SafeString() + Environment.NewLine;
            str += "Fecha causa 92: " +
                FechaCausa92.SafeString() + Environment.NewLine;
            str += "Indicador proc. 170.2:" +
                IndicadorProc1702 + Environment.NewLine;
            str += "Fecha causa 42: " +
                FechaCausa42.SafeString() + Environment.NewLine;
            str += "Fecha causa 35: " +
                FechaCausa35.SafeString() + Environment.NewLine;
            str += "Fecha agotamiento 545 días de IT: " +
                FechaAgotamiento545DiasIT.SafeString() + Environment.NewLine;
            str += "Fecha inicio expediente IP: " +
                FechaInicioExpedienteIP.SafeString();
            return str;
        }

    }
}
