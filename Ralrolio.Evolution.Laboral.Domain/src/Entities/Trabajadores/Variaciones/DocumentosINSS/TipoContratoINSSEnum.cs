/*
 * Three contract kinds numbered 1 to 3 and serialized by member name under DataContract; the
 * default 0 names no member.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    [DataContract]
    public enum TipoContratoINSSEnum
    {
        [EnumMember]
        TiempoCompleto = 1,
        [EnumMember]
        TiempoParcial = 2,
        [EnumMember]
        FijoDiscontinuo = 3
    }
}
