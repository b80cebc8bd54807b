/*
 * Maps one 80-character fixed-width segment about other benefits to typed properties through
 * FileHelpers, then renders it as labelled text lines. Coded values go through enum converters and
 * dates through the date converter. Amounts and percentages arrive split into an integer part and
 * a decimal part, each in its own column with its own converter. They are joined again only in
 * ToString, and only when both parts are set.
 */
using System;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Core.Infraestructure.Utils;
using FileHelpers;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// Representa un segmento de datos personales de otras prestaciones.
    /// </summary>
    [FixedLengthRecord(FixedMode.AllowLessChars)]
    public class DatosOtrasPrestacionesDto
    {
        [FieldFixedLength(3)]
        public string CabeceraSegmento { get; set; }

        [FieldFixedLength(2)]
        [FieldConverter(typeof(EnumFileConverter<PrestacionEnum>))]
        public PrestacionEnum Prestacion { get; set; }

        [FieldFixedLength(1)]
        [FieldConverter(typeof(EnumFileConverter<T89Enum>))]
        public T89Enum? MotivoSolicitud { get; set; }

        [FieldFixedLength(3)]
        [FieldConverter(typeof(EnumFileConverter<T10Enum>))]
        public T10Enum EntidadResponsable { get; set; }

        [FieldConverter(typeof(DateTimeFileConverter))]
        [FieldFixedLength(8)]
        public DateTime FechaHechoCausante { get; set; }

        [FieldConverter(typeof(DateTimeFileConverter))]
        [FieldFixedLength(8)]
        public DateTime FechaInicioPagoPrestacion { get; set; }

        [FieldConverter(typeof(DateTimeFileConverter))]
        [FieldFixedLength(8)]
        public DateTime? FechaFinPagoPrestacion { get; set; }

        [FieldFixedLength(2)]
        [FieldConverter(typeof(EnumFileConverter<T96Enum>))]
        public T96Enum? CausaFinPagoPrestacion { get; set; }

        /// <summary>
        /// These four columns hold the integer part and the two columns that follow hold its
        /// decimals; together they form one amount, as ToString shows.
        /// </summary>
        [FieldFixedLength(4)]
        [FieldConverter(typeof(ParteEnteraFileConverter))]
        public int? BaseReguladoraParteEntera { get; set; }

        [FieldFixedLength(2)]
        [FieldConverter(typeof(ParteDecimalFileConverter))]
        public int? BaseReguladoraParteDecimal { get; set; }

        /// <summary>
        /// Three columns fit integer parts up to 999, paired with the two decimal columns below.
        /// </summary>
        [FieldConverter(typeof(ParteEnteraFileConverter))]
        [FieldFixedLength(3)]
        public int? PorcentajeParcialidadParteEntera { get; set; }

        [FieldFixedLength(2)]
        [FieldConverter(typeof(ParteDecimalFileConverter))]
        public int? PorcentajeParcialidadParteDecimal { get; set; }

        /// <summary>
        /// Filler that completes the 80 characters; it is not shown in ToString.
        /// </summary>
        [FieldFixedLength(34)]
        public string Reservado { get; set; }

        /// <summary>
        /// Builds one labelled line per value, leaving out CabeceraSegmento and Reservado; an unset
        /// nullable enum prints as empty text.
        /// </summary>
        public override string ToString()
        {
            var salida = string.Empty;
            salida += "Prestación" + Prestacion.GetDescription() + System.Environment.NewLine;
            salida += "Motivo solicitud" + (MotivoSolicitud.HasValue ? MotivoSolicitud.GetDescription() : string.Empty) + System.Environment.NewLine;
            salida += "Entidad responsable: " + EntidadResponsable.GetDescription() + System.Environment.NewLine;
            salida += "Fecha del hecho causante: " + FechaHechoCausante.ToShortDateString() + System.Environment.NewLine;
            salida += "F.inicio pago prestación: " + FechaInicioPagoPrestacion + System.Environment.NewLine;
            salida += "Fecha fin pago prestación: " + FechaFinPagoPrestacion.SafeString() + System.Environment.NewLine;
            salida += "Causa fin pago prestación: " + (CausaFinPagoPrestacion.HasValue ? CausaFinPagoPrestacion.GetDescription() : string.Empty) + System.Environment.NewLine;
            // Shown only when both parts have a value, joined with a dot. For example, 1234 and 56
            // give "1234.56". The decimal part is padded to two digits, so 5 gives "1234.05".
            salida += "Base reguladora: " + (BaseReguladoraParteEntera.HasValue && BaseReguladoraParteDecimal.HasValue ? BaseReguladoraParteEntera + "." + BaseReguladoraParteDecimal.Value.ToString("00") : string.Empty) + System.Environment.NewLine;
            // Follows the same both-or-nothing rule as the base reguladora, so 50 and 5 give
            // "50.05"; no newline is appended, so this is the last line of the text.
            salida += "Porcentaje parcialidad: " + (PorcentajeParcialidadParteEntera.HasValue && PorcentajeParcialidadParteDecimal.HasValue ? PorcentajeParcialidadParteEntera + "." + PorcentajeParcialidadParteDecimal.Value.ToString("00") : string.Empty);
            return salida;
        }
    }
}
