/*
 * Gives the reasons for a maternity or paternity case, numbered from 1 to 6. No member has the
 * value 0, so an unset field of this type holds 0, which names no reason.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    [DataContract]
    public enum MotivoMaternidadPaternidadEnum
    {
        [EnumMember]
        NacimientoHijo = 1,
        [EnumMember]
        PartoMultiple = 2,
        [EnumMember]
        FallecimientoMadre = 3,
        [EnumMember]
        AdopcionTutela = 4,
        [EnumMember]
        Acogimiento = 5,
        [EnumMember]
        OpcionAFavorOtroProgenitor = 6,
    }
}
