/*
 * Maps one 80-character fixed-width temporary incapacity (IT) segment through FileHelpers, and
 * exposes the same properties as a data contract. Field widths, taken in declaration order, fix
 * each column's position, and the converters turn coded columns into enums and dates. ToString
 * renders the parsed values as labelled lines. GetTipoSituacionPeriodo classifies the period from
 * the payment peculiarity and the contingency. CrearVariacionITListado20240611 combines this
 * record with company and worker data into a listing DTO.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE.FIE_20240611;

using System;
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using FileHelpers;

/// <summary>
/// AllowLessChars lets FileHelpers accept a line shorter than the summed widths (3+3+8+…+1+2 = 80).
/// Reordering or resizing any property shifts every later column.
/// </summary>
[FixedLengthRecord(FixedMode.AllowLessChars)]
[DataContract]
public class DatosIncapacidadTemporal_20240611Dto
{
    /// <summary>
    /// Segment header: it is parsed, but ToString leaves it out.
    /// </summary>
    [FieldFixedLength(3)]
    [DataMember]
    public string? CabeceraSegmento { get; set; }

    [FieldFixedLength(3)]
    [FieldConverter(typeof(EnumFileConverter<T10Enum>))]
    [DataMember]
    public T10Enum? EntidadResponsable { get; set; }

    /// <summary>
    /// Unlike the other dates this one is non-nullable, so ToString prints it directly with
    /// ToShortDateString.
    /// </summary>
    [FieldFixedLength(8)]
    [FieldConverter(typeof(DateTimeFileConverter))]
    [DataMember]
    public DateTime FechaBajaIT { get; set; }

    [FieldFixedLength(1)]
    [DataMember]
    public string? IndicadorRecaida { get; set; }

    [FieldFixedLength(8)]
    [FieldConverter(typeof(DateTimeFileConverter))]
    [DataMember]
    public DateTime? FechaProcesoInicial { get; set; }

    [FieldFixedLength(8)]
    [FieldConverter(typeof(DateTimeFileConverter))]
    [DataMember]
    public DateTime? FechaProcesoAnterior { get; set; }

    /// <summary>
    /// There is no converter, so FileHelpers' default integer conversion reads these four
    /// characters. ToString prints an absent value as an empty string.
    /// </summary>
    [FieldFixedLength(4)]
    [DataMember]
    public int? DiasAcumulados { get; set; }

    [FieldFixedLength(8)]
    [FieldConverter(typeof(DateTimeFileConverter))]
    [DataMember]
    public DateTime? FechaProcesoITInexistente { get; set; }

    [FieldFixedLength(2)]
    [FieldConverter(typeof(EnumFileConverter<T92Enum>))]
    [DataMember]
    public T92Enum? CausaITProcesoInexistente { get; set; }

    /// <summary>
    /// Non-nullable, and the main input of GetTipoSituacionPeriodo whenever the peculiarity does
    /// not decide the result.
    /// </summary>
    [FieldFixedLength(1)]
    [FieldConverter(typeof(EnumFileConverter<ContingenciaEnum>))]
    [DataMember]
    public ContingenciaEnum Contingencia { get; set; }

    [FieldFixedLength(1)]
    [FieldConverter(typeof(EnumFileConverter<IndicadorCarenciaEnum>))]
    [DataMember]
    public IndicadorCarenciaEnum? IndicadorCarencia { get; set; }

    [FieldFixedLength(1)]
    [FieldConverter(typeof(EnumFileConverter<TipoProcesoEnum>))]
    [DataMember]
    public TipoProcesoEnum? TipoProceso { get; set; }

    [FieldFixedLength(4)]
    [DataMember]
    public int? DuracionEstimada { get; set; }

    [FieldFixedLength(8)]
    [FieldConverter(typeof(DateTimeFileConverter))]
    [DataMember]
    public DateTime? FechaFinPagoDelegado { get; set; }

    [FieldFixedLength(2)]
    [FieldConverter(typeof(EnumFileConverter<T93Enum>))]
    [DataMember]
    public T93Enum? CausaFinPagoDelegado { get; set; }

    [FieldFixedLength(8)]
    [FieldConverter(typeof(DateTimeFileConverter))]
    [DataMember]
    public DateTime? FechaFinIT { get; set; }

    [FieldFixedLength(2)]
    [FieldConverter(typeof(EnumFileConverter<T94Enum>))]
    [DataMember]
    public T94Enum? CausaFinIT { get; set; }

    [FieldFixedLength(1)]
    [DataMember]
    public string? ParteBajaAnulado { get; set; }

    [FieldFixedLength(1)]
    [DataMember]
    public string? ParteAltaAnulado { get; set; }

    [FieldFixedLength(1)]
    [FieldConverter(typeof(EnumFileConverter<ModalidadPagoEnum>))]
    [DataMember]
    public ModalidadPagoEnum? ModalidadPago { get; set; }

    /// <summary>
    /// GetTipoSituacionPeriodo checks this first. Its switch handles three values, and any other
    /// value falls through to the contingency checks.
    /// </summary>
    [FieldFixedLength(2)]
    [FieldConverter(typeof(EnumFileConverter<ProcesoPeculiaridadPagoCotizacionEnum>))]
    [DataMember]
    public ProcesoPeculiaridadPagoCotizacionEnum? ProcesosPeculiaridadPagoCotizacion { get; set; }

    [FieldFixedLength(1)]
    [FieldConverter(typeof(EnumFileConverter<IndicadorITInternacionalEnum>))]
    [DataMember]
    public IndicadorITInternacionalEnum IndicadorITInternacional { get; set; }

    /// <summary>
    /// Trailing filler that completes the 80-character record.
    /// </summary>
    [FieldFixedLength(2)]
    [DataMember]
    public string? Reservado { get; set; }

    /// <summary>
    /// Builds a multi-line text with one labelled value per line, joined by Environment.NewLine,
    /// with no newline after the last line. Header and filler are skipped. An absent enum code
    /// prints as empty text, and a present one prints its description.
    /// </summary>
    public override string ToString() =>
        string.Empty +
        "Entidad responsable: " + (this.EntidadResponsable.HasValue ? EntidadResponsable.Value.GetDescription() : string.Empty) + Environment.NewLine +
        "Fecha baja IT: " + this.FechaBajaIT.ToShortDateString() + Environment.NewLine +
        "Indicador de recaída: " + this.IndicadorRecaida + Environment.NewLine +
        "Fecha proceso inicial: " + this.FechaProcesoInicial.SafeString() + Environment.NewLine +
        "Fecha proceso anterior: " + this.FechaProcesoAnterior.SafeString() + Environment.NewLine +
        "Días acumulados: " + this.DiasAcumulados.ToString() + Environment.NewLine +
        "Fecha proceso IT inexistente: " + this.FechaProcesoITInexistente.SafeString() + Environment.NewLine +
        "Causa IT proceso inexistente: " + (this.CausaITProcesoInexistente.HasValue ? CausaITProcesoInexistente.GetDescription() : string.Empty) + Environment.NewLine +
        "Contingencia: " + this.Contingencia.GetDescription() + Environment.NewLine +
        "Indicador de carencia: " + (this.IndicadorCarencia.HasValue ? IndicadorCarencia.GetDescription() : string.Empty) + Environment.NewLine +
        "Tipo de proceso: " + (this.TipoProceso.HasValue ? TipoProceso.GetDescription() : string.Empty) + Environment.NewLine +
        "Duración estimada: " + this.DuracionEstimada.SafeString() + Environment.NewLine +
        "Fecha fin pago delegado: " + this.FechaFinPagoDelegado.SafeString() + Environment.NewLine +
        "Causa fin pago delegado: " + (this.CausaFinPagoDelegado.HasValue ? this.CausaFinPagoDelegado.Value.GetDescription() : string.Empty) + Environment.NewLine +
        "Fecha fin IT: " + this.FechaFinIT.SafeString() + Environment.NewLine +
        "Causa fin IT: " + (this.CausaFinIT.HasValue ? this.CausaFinIT.Value.GetDescription() : string.Empty) + Environment.NewLine +
        "Parte de baja anulado: " + this.ParteBajaAnulado + Environment.NewLine +
        "Parte de alta anulado: " + this.ParteAltaAnulado + Environment.NewLine +
        "Modalidad de pago: " + (this.ModalidadPago.HasValue ? this.ModalidadPago.Value.GetDescription() : string.Empty) + Environment.NewLine +
        "Proc. con peculiariades en pago y cotización: " + (this.ProcesosPeculiaridadPagoCotizacion.HasValue ? this.ProcesosPeculiaridadPagoCotizacion.Value.GetDescription() : string.Empty) + Environment.NewLine +
        "Indicador de IT internacional: " + this.IndicadorITInternacional.GetDescription();
    /// <summary>
    /// Classifies the sick-leave period. The payment/contribution peculiarity decides first. When
    /// it is absent, or has a value not handled in the switch, the contingency decides: non-work
    /// accident or NULL gives EnfermedadComunOAccidenteNoLaboral, work accident or occupational
    /// disease gives AccidenteLaboral, and anything else gives EnfermedadComunOAccidenteNoLaboral.
    /// </summary>
    internal TipoSituacionPeriodoEnum GetTipoSituacionPeriodo()
    {
        // Example: SubsidioSSDesdeDiaDeBaja yields IT_PAGO_DIRECTO without looking at the
        // contingency. That case is the only route to IT_PAGO_DIRECTO.
        if (this.ProcesosPeculiaridadPagoCotizacion.HasValue)
        {
            switch (this.ProcesosPeculiaridadPagoCotizacion.Value)
            {
                case ProcesoPeculiaridadPagoCotizacionEnum.SubsidioSSDesdeDiaDeBaja:
                    return TipoSituacionPeriodoEnum.IT_PAGO_DIRECTO;
                // Contingency is checked before the waiting-period indicator. NoSeAcreditaCarencia
                // therefore only matters for contingencies other than the four named here.
                case ProcesoPeculiaridadPagoCotizacionEnum.SubsidioSSDesdeDiaSiguienteDeBaja:
                    {
                        if (this.Contingencia == ContingenciaEnum.AccidenteNoLaboral || this.Contingencia == ContingenciaEnum.NULL)
                        {
                            return TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral;
                        }

                        // Example: peculiarity SubsidioSSDesdeDiaSiguienteDeBaja with contingency
                        // EnfermedadProfesional returns AccidenteLaboral here.
                        if (this.Contingencia == ContingenciaEnum.AccidenteTrabajo || this.Contingencia == ContingenciaEnum.EnfermedadProfesional)
                        {
                            return TipoSituacionPeriodoEnum.AccidenteLaboral;
                        }

                        if (this.IndicadorCarencia.HasValue)
                        {
                            if (this.IndicadorCarencia.Value == IndicadorCarenciaEnum.NoSeAcreditaCarencia)
                            {
                                return TipoSituacionPeriodoEnum.IT_SIN_PRESTACION;
                            }
                        }

                        return TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral;
                    }

                // Always common illness, whatever the contingency.
                case ProcesoPeculiaridadPagoCotizacionEnum.ProcesoITDerivadoEnfermedadComún:
                    return TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral;
            }
        }

        // The fallback ignores IndicadorCarencia, so IT_SIN_PRESTACION can only be reached through
        // the SubsidioSSDesdeDiaSiguienteDeBaja branch.
        if (this.Contingencia == ContingenciaEnum.AccidenteNoLaboral || this.Contingencia == ContingenciaEnum.NULL)
        {
            return TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral;
        }

        if (this.Contingencia == ContingenciaEnum.AccidenteTrabajo || this.Contingencia == ContingenciaEnum.EnfermedadProfesional)
        {
            return TipoSituacionPeriodoEnum.AccidenteLaboral;
        }

        return TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral;
    }

    /// <summary>
    /// Creates the listing row for this IT record. The constructor receives this instance, and the
    /// method then adds the company name, worker name, NAF and CCC, plus the continuation data when
    /// it has been confirmed. These come from the company and worker DTOs.
    /// </summary>
    public VariacionPeriodoITListadoDto CrearVariacionITListado20240611(DatosINSSEmpresaDto dFichero, DatosTrabajadorDto dTrabajador)
    {
        var dto = new VariacionPeriodoITListadoDto(this);

        // The company and worker names are set only when their source parts exist. Otherwise the
        // dto keeps whatever its constructor set.
        if (dFichero.RazonSocial != null)
        {
            dto.Empresa = dFichero.RazonSocial.RazonSocial;
        }

        if (dTrabajador.ApellidosYNombre != null)
        {
            // The order is first name, then both surnames, separated by single spaces. A missing
            // part still leaves its space in place.
            dto.Trabajador = dTrabajador.ApellidosYNombre.Nombre + " " + dTrabajador.ApellidosYNombre.PrimerApellido + " " + dTrabajador.ApellidosYNombre.SegundoApellido;
        }

        // dTrabajador.Trabajador and dFichero.IdentificacionEmpresa are used without null checks,
        // so callers must provide them. Example: a province rendered as "8" and number 1234567
        // give "8" + "0001234567" = "80001234567", which is later padded to 12 characters as
        // "080001234567".
        var naf = dTrabajador.Trabajador.Provincia.ToString() + dTrabajador.Trabajador.Numero.ToString().PadLeft(10, '0');
        // The CCC is two province digits plus nine number digits, zero-filled, with all-zero parts
        // when a value is missing. Example: province 28 and number 1234567 give "28" + "001234567"
        // = "28001234567". PadLeft never truncates, so longer values widen the code.
        var ccc = (dFichero.IdentificacionEmpresa.Provincia.HasValue
            ? dFichero.IdentificacionEmpresa.Provincia.Value.ToString().Safe().PadLeft(2, '0')
            : "00") +
        (dFichero.IdentificacionEmpresa.Numero.HasValue
            ? dFichero.IdentificacionEmpresa.Numero.Value.ToString().Safe().PadLeft(9, '0')
            : "000000000");
        // Pads the NAF to at least 12 characters. A two-digit province already gives 12
        // characters, so the NAF stays unchanged.
        dto.NAF = naf.Safe().PadLeft(12, '0');
        dto.CCC = ccc;

        // The continuation data is copied only when it carries a confirmation-report date.
        // Otherwise the dto keeps its constructor value.
        if (dTrabajador.ContinuacionSituacionIT != null)
        {
            if (dTrabajador.ContinuacionSituacionIT.FechaParteConfirmacion.HasValue)
            {
                dto.ContinuacionSituacionIT = dTrabajador.ContinuacionSituacionIT;
            }
        }

        return dto;
    }
}
