/*
 * Maps one fixed-width segment of incapacidad temporal data to typed properties through
 * FileHelpers attributes, and renders it as labelled text. FileHelpers reads the fields in
 * declaration order, taking each width from FieldFixedLength and turning dates and coded values
 * through the named converters. The widths add up to 80 characters. ToString only reads the
 * properties, so it works on a parsed instance or a hand-built one.
 */
using System;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Core.Infraestructure.Utils;
using FileHelpers;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// AllowLessChars lets FileHelpers accept a line shorter than the 80 characters that the widths
    /// add up to, instead of failing.
    /// </summary>
    [FixedLengthRecord(FixedMode.AllowLessChars)]
    public class DatosIncapacidadTemporalDto
    {
        /// <summary>
        /// Columns are positional: inserting, removing or reordering a property, or changing a
        /// width, shifts every field that follows.
        /// </summary>
        [FieldFixedLength(3)]
        public string CabeceraSegmento { get; set; }

        [FieldConverter(typeof(EnumFileConverter<T10Enum>))]
        [FieldFixedLength(3)]
        public T10Enum? EntidadResponsable { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(typeof (DateTimeFileConverter))]
        public DateTime FechaBajaIT { get; set; }

        [FieldFixedLength(1)]
        public string IndicadorRecaida { get; set; }

        [FieldConverter(typeof(DateTimeFileConverter))]
        [FieldFixedLength(8)]
        public DateTime? FechaProcesoInicial { get; set; }

        [FieldConverter(typeof(DateTimeFileConverter))]
        [FieldFixedLength(8)]
        public DateTime? FechaProcesoAnterior { get; set; }

        /// <summary>
        /// No converter is named here, so FileHelpers' default integer conversion reads the four
        /// characters.
        /// </summary>
        [FieldFixedLength(4)]
        public int? DiasAcumulados { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        public DateTime? FechaProcesoITInexistente { get; set; }

        [FieldFixedLength(2)]
        [FieldConverter(typeof(EnumFileConverter<T92Enum>))]
        public T92Enum? CausaITProcesoInexistente { get; set; }

        [FieldConverter(typeof(EnumFileConverter<ContingenciaEnum>))]
        [FieldFixedLength(1)]
        public ContingenciaEnum Contingencia { get; set; }

        [FieldFixedLength(1)]
        [FieldConverter(typeof(EnumFileConverter<IndicadorCarenciaEnum>))]
        public IndicadorCarenciaEnum IndicadorCarencia { get; set; }

        [FieldConverter(typeof(EnumFileConverter<TipoProcesoEnum>))]
        [FieldFixedLength(1)]
        public TipoProcesoEnum? TipoProceso { get; set; }

        [FieldFixedLength(4)]
        public int? DuracionEstimada { get; set; }

        [FieldConverter(typeof(DateTimeFileConverter))]
        [FieldFixedLength(8)]
        public DateTime? FechaFinPagoDelegado { get; set; }

        [FieldFixedLength(2)]
        [FieldConverter(typeof(EnumFileConverter<T93Enum>))]
        public T93Enum? CausaFinPagoDelegado { get; set; }

        [FieldConverter(typeof(DateTimeFileConverter))]
        [FieldFixedLength(8)]
        public DateTime? FechaFinIT { get; set; }

        [FieldFixedLength(2)]
        [FieldConverter(typeof(EnumFileConverter<T94Enum>))]
        public T94Enum? CausaFinIT { get; set; }

        /// <summary>
        /// From here to the end the fields are optional, so a line that stops after CausaFinIT, at
        /// 74 characters, still parses and leaves these unset; any field added after them must stay
        /// optional too.
        /// </summary>
        [FieldFixedLength(1)]
        [FieldOptional()]
        public string ParteBajaAnulado { get; set; }

        [FieldConverter(typeof(EnumFileConverter<ModalidadPagoEnum>))]
        [FieldOptional()]
        [FieldFixedLength(1)]
        public ModalidadPagoEnum? ModalidadPago { get; set; }

        /// <summary>
        /// Filler that completes the 80 characters; it is read but, like CabeceraSegmento, not
        /// printed by ToString.
        /// </summary>
        [FieldOptional()]
        [FieldFixedLength(6)]
        public string Reservado { get; set; }

        /// <summary>
        /// Builds one "label: value" line per property except CabeceraSegmento and Reservado, each
        /// ended by Environment.NewLine; nullable enums print an empty value when unset, and a null
        /// string or int? concatenates as empty text.
        /// </summary>
        public override string ToString()
        {
            var salida = string.Empty;
            salida += "Entidad responsable: " + (EntidadResponsable.HasValue ? EntidadResponsable.Value.GetDescription() : string.Empty) + System.Environment.NewLine;
            // ToShortDateString follows the current culture, so the same date reads differently on
            // machines with other regional settings.
            salida += "Fecha baja IT: " + FechaBajaIT.ToShortDateString() + System.Environment.NewLine;
            salida += "Indicador de recaída: " + IndicadorRecaida + System.Environment.NewLine;
            salida += "Fecha proceso inicial: " + FechaProcesoInicial.SafeString() + System.Environment.NewLine;
            salida += "Fecha proceso anterior: " + FechaProcesoAnterior.SafeString() + System.Environment.NewLine;
            salida += "Días acumulados: " + DiasAcumulados + System.Environment.NewLine;
            salida += "Fecha proceso IT inexistente: " + FechaProcesoITInexistente.SafeString() + System.Environment.NewLine;
            salida += "Causa IT proceso inexistente: " + (CausaITProcesoInexistente.HasValue ? CausaITProcesoInexistente.GetDescription() : string.Empty) + System.Environment.NewLine;
            salida += "Contingencia: " + Contingencia.GetDescription() + System.Environment.NewLine;
            salida += "Indicador de carencia: " + IndicadorCarencia.GetDescription() + System.Environment.NewLine;
            salida += "Tipo de proceso: " + (TipoProceso.HasValue ? TipoProceso.GetDescription() : string.Empty) + System.Environment.NewLine;
            salida += "Duración estimada: " + DuracionEstimada.SafeString() + System.Environment.NewLine;
            salida += "Fecha fin pago delegado: " + FechaFinPagoDelegado.SafeString() + System.Environment.NewLine;
            salida += "Causa fin pago delegado: " + (CausaFinPagoDelegado.HasValue ? CausaFinPagoDelegado.Value.GetDescription() : string.Empty) + System.Environment.NewLine;
            salida += "Fecha fin IT: " + FechaFinIT.SafeString() + System.Environment.NewLine;
            salida += "Causa fin IT: " + (CausaFinIT.HasValue ? CausaFinIT.Value.GetDescription() : string.Empty) + System.Environment.NewLine;
            salida += "Parte de baja anulado: " + ParteBajaAnulado + System.Environment.NewLine;
            salida += "Modalidad de pago: " + (ModalidadPago.HasValue ? ModalidadPago.Value.GetDescription() : string.Empty) + System.Environment.NewLine;

            return salida;
        }
    }
}
