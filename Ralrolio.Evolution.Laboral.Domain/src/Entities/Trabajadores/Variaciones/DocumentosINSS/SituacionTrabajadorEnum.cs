/*
 * Worker situation, Activo or PerceptorPorDesempleo, coded 1 and 2 and serialized by member name,
 * not number.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    [DataContract]
    public enum SituacionTrabajadorEnum
    {
        [EnumMember]
        Activo = 1,
        [EnumMember]
        PerceptorPorDesempleo = 2,
    }
}
