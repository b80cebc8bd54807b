/*
 * Names the contingency types for the DocumentosINSS variations with codes 1 to 5, serialized by
 * member name; 0, the enum default, has no member.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    [DataContract]
    public enum ContingenciaEnum
    {
        [EnumMember]
        EnfermedadComun = 1,
        [EnumMember]
        AccidenteNoLaboral = 2,
        [EnumMember]
        AccidenteTrabajo = 3,
        [EnumMember]
        EnfermedadProfesional = 4,
        [EnumMember]
        PeriodosObservacionEnfermedadProfesional = 5
    }
}
