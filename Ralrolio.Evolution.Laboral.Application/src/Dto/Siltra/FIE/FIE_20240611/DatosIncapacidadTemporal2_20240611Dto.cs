/*
 * Maps one 80-character fixed-width temporary-incapacity segment of an FIE file onto typed
 * properties for FileHelpers, and renders it as labelled Spanish text. Fields are read in
 * declaration order, so their widths (3, 8, 1, 1, 8, 8, 8, 6, 2, 8, 8, 19) fix every column
 * offset. Changing a width or reordering properties shifts every later field. Dates, enum codes
 * and the amount are parsed by the listed converters rather than by FileHelpers' defaults.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE.FIE_20240611
{
    using System;

    using FileHelpers;

    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
    using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
    using System.Runtime.Serialization;

    [FixedLengthRecord(FixedMode.AllowLessChars)]
    [DataContract]
    public class DatosIncapacidadTemporal2_20240611Dto
    {
        public DatosIncapacidadTemporal2_20240611Dto() { }

        [FieldFixedLength(3)]
        [DataMember]
        public string CabeceraSegmento { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        [DataMember]
        public DateTime? FechaATEP { get; set; }

        /// <summary>
        /// A one-character code parsed into TipoAccidenteEnum by EnumFileConverter. The property is
        /// nullable, and ToString prints nothing when it has no value.
        /// </summary>
        [FieldFixedLength(1)]
        [FieldConverter(typeof(EnumFileConverter<TipoAccidenteEnum>))]
        [DataMember]
        public TipoAccidenteEnum? TipoAccidente { get; set; }

        [FieldFixedLength(1)]
        [FieldConverter(typeof(EnumFileConverter<TipoAsistenciaEnum>))]
        [DataMember]
        public TipoAsistenciaEnum? TipoAsistencia { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        [DataMember]
        public DateTime? FechaSiguienteRevisionMedicaParteBaja { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        [DataMember]
        public virtual DateTime? FechaAgotamiento545DiasIT { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        [DataMember]
        public DateTime? FechaEnvioPAPBPCINSS { get; set; }

        /// <summary>
        /// Six characters turned into a decimal by DecimalFileConverter. How those digits map to
        /// the amount, including any implied decimal places, is decided by that converter.
        /// </summary>
        [FieldFixedLength(6)]
        [FieldConverter(typeof(DecimalFileConverter))]
        [DataMember]
        public decimal? BaseReguladoraINSS { get; set; }

        [FieldFixedLength(2)]
        [FieldConverter(typeof(EnumFileConverter<T102Enum>))]
        [DataMember]
        public T102Enum? CodigoResolucionITINSS { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        [DataMember]
        public DateTime? FechaResolucionITINSS { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        [DataMember]
        public DateTime? FechaNotificacionDenegacionIPTrabajador { get; set; }

        /// <summary>
        /// FieldOptional lets a record end before this last 19-character block.
        /// </summary>
        [FieldOptional]
        [FieldFixedLength(19)]
        [DataMember]
        public string Reservado { get; set; }

        public override string ToString()
        {
            // Builds one label per line, joined by Environment.NewLine, with none after the last
            // line. Dates go through SafeString and enums through GetDescription. A null enum or
            // amount prints as empty text. The segment header and the reserved block are left out.
            return string.Empty
            + "Fecha AT/EP: " + FechaATEP.SafeString() + Environment.NewLine
            + "Tipo de accidente: " + (TipoAccidente.HasValue ? TipoAccidente.Value.GetDescription() : string.Empty) + Environment.NewLine
            + "Tipo de asistencia: " + (TipoAsistencia.HasValue ? TipoAsistencia.Value.GetDescription() : string.Empty) + Environment.NewLine
            + "Fecha sig. rev. médica parte de baja: " + FechaSiguienteRevisionMedicaParteBaja.SafeString() + Environment.NewLine
            + "Fecha agotamiento 545 días IT: " + FechaAgotamiento545DiasIT.SafeString() + Environment.NewLine
            + "Fecha de envío PB, PC o PA al INSS: " + FechaEnvioPAPBPCINSS.SafeString() + Environment.NewLine
            + "Base Reguladora: " + (BaseReguladoraINSS.HasValue ? BaseReguladoraINSS.ToString() : string.Empty) + Environment.NewLine
            + "Código de resolución IT emitida por el INSS: " + (CodigoResolucionITINSS.HasValue ? CodigoResolucionITINSS.Value.GetDescription() : string.Empty) + Environment.NewLine
            + "Fecha resolucion IT emitida por el INSS: " + FechaResolucionITINSS.SafeString() + Environment.NewLine
            + "Fecha notificación denegación IP al trabajador: " + FechaNotificacionDenegacionIPTrabajador.SafeString();
        }
    }
}
