namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Indica la situacion familiar del Trabajador
    /// </summary>
    [DataContract]
    public enum SITUACION_FAMILIAR
    {
        [EnumMember]
        SolteroViudoDivorciadoSeparado,

        [EnumMember]
        CasadoConyugeCargo,

        [EnumMember]
        CasadoSinConyugeCargo,
        // The names of the yearly calculations: the exemption limits each applies tell the situation.
        [System.ComponentModel.Description("SolteroViudoDivorciadoSeparado")]
        SOLTERO = SolteroViudoDivorciadoSeparado,
        [System.ComponentModel.Description("SolteroViudoDivorciadoSeparado")]
        SITUACION_FAMILIAR_CONTRIBUYENTE = SolteroViudoDivorciadoSeparado,
        [System.ComponentModel.Description("SolteroViudoDivorciadoSeparado")]
        INICIAL = SolteroViudoDivorciadoSeparado,
        [System.ComponentModel.Description("SolteroViudoDivorciadoSeparado")]
        NoSeñalada = SolteroViudoDivorciadoSeparado,
        [System.ComponentModel.Description("SolteroViudoDivorciadoSeparado")]
        Viudez = SolteroViudoDivorciadoSeparado,
        [System.ComponentModel.Description("CasadoConyugeCargo")]
        CASADO = CasadoConyugeCargo,
        [System.ComponentModel.Description("CasadoConyugeCargo")]
        SITUACION_FAMILIAR_CASADO = CasadoConyugeCargo,
        [System.ComponentModel.Description("CasadoConyugeCargo")]
        GUAIX = CasadoConyugeCargo,
        [System.ComponentModel.Description("CasadoConyugeCargo")]
        Normal = CasadoConyugeCargo,
        [System.ComponentModel.Description("CasadoConyugeCargo")]
        Divorciado = CasadoConyugeCargo,
        [System.ComponentModel.Description("CasadoSinConyugeCargo")]
        MONOPARENTAL_MENORES = CasadoSinConyugeCargo,
        [System.ComponentModel.Description("CasadoSinConyugeCargo")]
        SITUACION_FAMILIAR_MONOPARENTAL = CasadoSinConyugeCargo,
        [System.ComponentModel.Description("CasadoSinConyugeCargo")]
        GUAC = CasadoSinConyugeCargo,
        [System.ComponentModel.Description("CasadoSinConyugeCargo")]
        Contrario = CasadoSinConyugeCargo,
        [System.ComponentModel.Description("CasadoSinConyugeCargo")]
        Soltero = CasadoSinConyugeCargo,
    }
}
