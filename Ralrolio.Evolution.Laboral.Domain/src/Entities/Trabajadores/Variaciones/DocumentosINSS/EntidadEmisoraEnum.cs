/*
 * Names the issuing entity of a DocumentosINSS document, coded 1 to 3 and serialized by member
 * name.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    [DataContract]
    public enum EntidadEmisoraEnum
    {
        [EnumMember]
        SPS = 1,
        [EnumMember]
        INSS_ISM = 2,
        [EnumMember]
        Mutua = 3
    }
}
