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
    }
}
