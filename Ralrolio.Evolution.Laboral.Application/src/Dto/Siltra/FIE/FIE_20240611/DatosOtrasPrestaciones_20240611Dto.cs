/*
 * Maps one fixed-width benefit segment through FileHelpers and as a data contract. The declared
 * widths add up to 70 characters and set each column's position in declaration order; the order of
 * attributes within a property does not matter. Converters turn the coded columns into enums,
 * dates and the partiality percentage. ToString lists the benefit fields one per line and skips
 * the header and both filler fields.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE.FIE_20240611;

using System;
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using FileHelpers;

[FixedLengthRecord(FixedMode.AllowLessChars)]
[DataContract]
public class DatosOtrasPrestaciones_20240611Dto
{
    [FieldFixedLength(3)]
    [DataMember]
    public string? CabeceraSegmento { get; set; }

    [FieldFixedLength(2)]
    [FieldConverter(typeof(EnumFileConverter<PrestacionEnum>))]
    [DataMember]
    public PrestacionEnum Prestacion { get; set; }

    [FieldFixedLength(1)]
    [FieldConverter(typeof(EnumFileConverter<T89Enum>))]
    [DataMember]
    public T89Enum? MotivoSolicitud { get; set; }

    [FieldFixedLength(3)]
    [FieldConverter(typeof(EnumFileConverter<T10Enum>))]
    [DataMember]
    public T10Enum? EntidadResponsable { get; set; }

    /// <summary>
    /// Both the event date and the payment start date are non-nullable, unlike the end date, so
    /// ToString formats them without a HasValue check.
    /// </summary>
    [FieldFixedLength(8)]
    [FieldConverter(typeof(DateTimeFileConverter))]
    [DataMember]
    public DateTime FechaHechoCausante { get; set; }

    [FieldFixedLength(8)]
    [FieldConverter(typeof(DateTimeFileConverter))]
    [DataMember]
    public DateTime FechaInicioPagoPrestacion { get; set; }

    [FieldFixedLength(8)]
    [FieldConverter(typeof(DateTimeFileConverter))]
    [DataMember]
    public DateTime? FechaFinPagoPrestacion { get; set; }

    [FieldFixedLength(2)]
    [FieldConverter(typeof(EnumFileConverter<T96Enum>))]
    [DataMember]
    public T96Enum? CausaFinPagoPrestacion { get; set; }

    [FieldFixedLength(6)]
    [DataMember]
    public string? Reservado { get; set; }

    /// <summary>
    /// Five characters read through DecimalFileConverter. ToString prints the value with default
    /// decimal formatting when present, and empty text when absent.
    /// </summary>
    [DataMember]
    [FieldFixedLength(5)]
    [FieldConverter(typeof(DecimalFileConverter))]
    public decimal? PorcentajeParcialidad { get; set; }

    [DataMember]
    [FieldFixedLength(1)]
    public string? AmpliacionSubsidioNYCM { get; set; }

    /// <summary>
    /// Non-nullable and with no converter, so FileHelpers' default integer conversion applies to
    /// these three characters.
    /// </summary>
    [FieldFixedLength(3)]
    [DataMember]
    public int DiasAmpliacionSubsidioNYCM { get; set; }

    [FieldFixedLength(20)]
    [DataMember]
    public string? Reservado2 { get; set; }

    /// <summary>
    /// The payment start date uses DateTime.ToString, which includes the time, while the event date
    /// uses ToShortDateString. The last line has no trailing newline.
    /// </summary>
    public override string ToString() =>
        string.Empty +
        "Prestación: " + this.Prestacion.GetDescription() + Environment.NewLine +
        "Motivo solicitud: " + (this.MotivoSolicitud.HasValue ? this.MotivoSolicitud.Value.GetDescription() : string.Empty) + Environment.NewLine +
        "Entidad responsable: " + (this.EntidadResponsable.HasValue ? this.EntidadResponsable.GetDescription() : string.Empty) + Environment.NewLine +
        "Fecha del hecho causante: " + this.FechaHechoCausante.ToShortDateString() + Environment.NewLine +
        "F.inicio pago prestación: " + this.FechaInicioPagoPrestacion.ToString() + Environment.NewLine +
        "Fecha fin pago prestación: " + this.FechaFinPagoPrestacion.SafeString() + Environment.NewLine +
        "Causa fin pago prestación: " + (this.CausaFinPagoPrestacion.HasValue ? this.CausaFinPagoPrestacion.Value.GetDescription() : string.Empty) + Environment.NewLine +
        "Porcentaje parcialidad: " + (this.PorcentajeParcialidad.HasValue ? this.PorcentajeParcialidad.ToString() : string.Empty) + Environment.NewLine +
        "Amplicacion del subsidio NYCM : " + this.AmpliacionSubsidioNYCM + Environment.NewLine +
        "Días de ampliación del subsidio NYCM : " + this.DiasAmpliacionSubsidioNYCM.ToString();
}
