/*
 * Family situation codes are fixed at 1 to 3, and 0 has no member, so a default-initialized field
 * matches none of them.
 */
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
    }
}
