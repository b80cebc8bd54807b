namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Indica la situacion familiar del Trabajador
    /// </summary>
    [DataContract]
    public enum SituacionFamiliar
    {
        [EnumMember]
        SolteroViudoDivorciadoSeparado = 1,

        [EnumMember]
        CasadoConyugeCargo = 2,

        [EnumMember]
        CasadoSinConyugeCargo = 3,
        // Other names the screens and calculations give the three situations (by their position).
        [System.ComponentModel.Description("SolteroViudoDivorciadoSeparado")]
        TributaIndividualmente = SolteroViudoDivorciadoSeparado,
        [System.ComponentModel.Description("SolteroViudoDivorciadoSeparado")]
        SoltoCasado = SolteroViudoDivorciadoSeparado,
        [System.ComponentModel.Description("CasadoConyugeCargo")]
        TributaConjuntamente = CasadoConyugeCargo,
        [System.ComponentModel.Description("CasadoConyugeCargo")]
        MonoparentalSeparadoDivorciado = CasadoConyugeCargo,
        [System.ComponentModel.Description("CasadoSinConyugeCargo")]
        MonoparentalMenoresHijos = CasadoSinConyugeCargo,
        [System.ComponentModel.Description("CasadoSinConyugeCargo")]
        MonoparentalViudo = CasadoSinConyugeCargo,
    }
}
