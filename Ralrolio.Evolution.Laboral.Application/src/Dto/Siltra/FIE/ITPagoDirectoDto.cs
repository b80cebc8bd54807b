/*
 * Maps one fixed-width direct-payment segment through FileHelpers attributes. Fields are read in
 * declaration order with the given widths, which add up to 80 characters, and AllowLessChars lets
 * a shorter line still be read. Dates are converted by DateTimeFileConverter and entity codes by
 * EnumFileConverter. The payment base is split into an integer part and a decimal part. ToString
 * turns the parsed values into labelled lines for display.
 */
using System;
using FileHelpers;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE {
    [FixedLengthRecord(FixedMode.AllowLessChars)]
    public class ITPagoDirectoDto {

        [FieldFixedLength(3)]
        public string CabeceraSegmento { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(typeof (DateTimeFileConverter))]
        public DateTime? FechaInicioPagoDirecto { get; set; }

        /// <summary>
        /// This enum is not nullable, so FieldNullValue supplies default(T10Enum) as the null
        /// value. EntidadResponsableActual below is nullable instead and needs no such value.
        /// </summary>
        [FieldFixedLength(3)]
        [FieldConverter(typeof(EnumFileConverter<T10Enum>))]
        [FieldNullValue(default(T10Enum))]
        public T10Enum EntidadInicioPagoDirecto { get; set; }

        [FieldFixedLength(3)]
        [FieldConverter(typeof(EnumFileConverter<T10Enum>))]
        public T10Enum? EntidadResponsableActual { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        public DateTime? FechaInicioPagoEntidadResponsable { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        public DateTime? FechaFinPagoPagoDirecto { get; set; }

        /// <summary>
        /// Characters 34–37 hold the integer part of the base and characters 38–39 hold its two
        /// decimals. Each part is parsed by its own converter, and ToString joins them.
        /// </summary>
        [FieldFixedLength(4)]
        [FieldConverter(typeof(ParteEnteraFileConverter))]
        public int? ParteEntera { get; set; }

        [FieldFixedLength(2)]
        [FieldConverter(typeof(ParteDecimalFileConverter))]
        public int? ParteDecimal { get; set; }

        /// <summary>
        /// Pads the segment to exactly 80 characters. It is never printed, but removing it or
        /// changing its width changes what a full line must contain.
        /// </summary>
        [FieldFixedLength(41)]
        public string Reservado { get; set; }

        /// <summary>
        /// Prints one labelled line per field except CabeceraSegmento and Reservado. The nullable
        /// dates go through SafeString, and both entities go through GetDescription.
        /// </summary>
        public override string ToString() {
            string str = string.Empty;

            str += "Fecha inicio pago directo: " +
                FechaInicioPagoDirecto.SafeString() + Environment.NewLine;
            str += "Entidad inicio pago directo: " +
                EntidadInicioPagoDirecto.GetDescription() + Environment.NewLine;
            str += "Entidad responsable actual: " +
                EntidadResponsableActual.GetDescription() + Environment.NewLine;
            str += "F.inicio pago entidad responsable: " +
                FechaInicioPagoEntidadResponsable.SafeString() + Environment.NewLine;
            str += "Fecha fin pago directo: " +
                FechaFinPagoPagoDirecto.SafeString() + Environment.NewLine;
            // Only printed when both parts are present. The decimal part is padded to two
            // digits, so 1234 and 5 give "1234.05". This is the last line and has no trailing
            // newline.
            str += "Base reguladora pago directo:" +
                ((ParteEntera != null && ParteDecimal != null) ? ParteEntera + "." + ParteDecimal.Value.ToString("00") : string.Empty);

            return str;
        }

    }
}
