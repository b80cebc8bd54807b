/*
 * Four process kinds numbered 1 to 4 in declaration order and serialized by name; no member is 0,
 * the default value.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    [DataContract]
    public enum TipoProcesoEnum
    {
        [EnumMember]
        MuyCorto = 1,

        [EnumMember]
        Corto = 2,

        [EnumMember]
        Medio = 3,

        [EnumMember]
        Largo = 4
    }
}
