/*
 * Maps one 80-character fixed-width direct-payment segment (3+8+3+3+8+8+47) through FileHelpers
 * and as a data contract, with converters for the dates and entity codes. ToString prints the
 * dates and entities one per line and ends with a newline after the last line.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE.FIE_20240611;

using System;
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using FileHelpers;

[FixedLengthRecord(FixedMode.AllowLessChars)]
[DataContract]
public class ITPagoDirecto_20240611Dto
{
    [FieldFixedLength(3)]
    [DataMember]
    public string? CabeceraSegmento { get; set; }

    [FieldFixedLength(8)]
    [FieldConverter(typeof(DateTimeFileConverter))]
    [DataMember]
    public DateTime? FechaInicioPagoDirecto { get; set; }

    /// <summary>
    /// FieldNullValue gives FileHelpers default(T10Enum) to use when this column is empty, so the
    /// non-nullable property still gets a value.
    /// </summary>
    [FieldFixedLength(3)]
    [FieldNullValue(default(T10Enum))]
    [FieldConverter(typeof(EnumFileConverter<T10Enum>))]
    [DataMember]
    public T10Enum EntidadInicioPagoDirecto { get; set; }

    [FieldFixedLength(3)]
    [FieldConverter(typeof(EnumFileConverter<T10Enum>))]
    [DataMember]
    public T10Enum? EntidadResponsableActual { get; set; }

    [FieldFixedLength(8)]
    [FieldConverter(typeof(DateTimeFileConverter))]
    [DataMember]
    public DateTime? FechaInicioPagoEntidadResponsable { get; set; }

    [FieldFixedLength(8)]
    [FieldConverter(typeof(DateTimeFileConverter))]
    [DataMember]
    public DateTime? FechaFinPagoPagoDirecto { get; set; }

    [FieldFixedLength(47)]
    [DataMember]
    public string? Reservado { get; set; }

    /// <summary>
    /// Both entity values are described through GetDescription without a HasValue check. The header
    /// and filler are not printed.
    /// </summary>
    public override string ToString() =>
        string.Empty +
        "Fecha inicio pago directo: " + this.FechaInicioPagoDirecto.SafeString() + Environment.NewLine +
        "Entidad inicio pago directo: " + EntidadInicioPagoDirecto.GetDescription() + Environment.NewLine +
        "Entidad responsable actual: " + EntidadResponsableActual.GetDescription() + Environment.NewLine +
        "F.inicio pago entidad responsable: " + this.FechaInicioPagoEntidadResponsable.SafeString() + Environment.NewLine +
        "Fecha fin pago directo: " + this.FechaFinPagoPagoDirecto.SafeString() + Environment.NewLine;
}
