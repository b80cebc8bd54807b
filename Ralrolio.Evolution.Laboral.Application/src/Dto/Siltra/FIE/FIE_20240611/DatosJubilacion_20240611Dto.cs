/*
 * Maps one 80-character fixed-width retirement segment (3+1+1+8+67) through FileHelpers and as a
 * data contract, with converters turning the coded columns into enums and a date. ToString prints
 * the resolution type, retirement type and economic effects date on separate lines. It leaves out
 * the header and filler and prints an absent date as empty text.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE.FIE_20240611;

using System;
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils;
using FileHelpers;

[FixedLengthRecord(FixedMode.AllowLessChars)]
[DataContract]
public class DatosJubilacion_20240611Dto
{
    [FieldFixedLength(3)]
    [DataMember]
    public string? CabeceraSegmento { get; set; }

    [FieldFixedLength(1)]
    [FieldConverter(typeof(EnumFileConverter<TipoResolucionEnum>))]
    [DataMember]
    public TipoResolucionEnum TipoResolucion { get; set; }

    [FieldFixedLength(1)]
    [FieldConverter(typeof(EnumFileConverter<TipoJubilacionEnum>))]
    [DataMember]
    public TipoJubilacionEnum TipoJubilacion { get; set; }

    [FieldFixedLength(8)]
    [FieldConverter(typeof(DateTimeFileConverter))]
    [DataMember]
    public DateTime? FechaEfectosEconomicos { get; set; }

    [FieldFixedLength(67)]
    [DataMember]
    public string? Reservado { get; set; }

    public override string ToString() =>
        string.Empty +
        "Tipo de resolución: " + this.TipoResolucion.GetDescription() + Environment.NewLine +
        "Tipo de jubilación: " + this.TipoJubilacion.GetDescription() + Environment.NewLine +
        "F. de efectos económicos: " + (this.FechaEfectosEconomicos.HasValue ? this.FechaEfectosEconomicos.Value.ToShortDateString() : string.Empty);
}
