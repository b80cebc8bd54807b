/*
 * Four values, 0 to 3; only the first two, TextilConfeccion and CalzadoCurtidosMarroquineria, are
 * marked EnumMember.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    [DataContract]
    public enum TipoTrabajadorExcedenteSectorIndustrialEnum
    {
        [EnumMember]
        TextilConfeccion =0,

        [EnumMember]
        CalzadoCurtidosMarroquineria =1,
        SiEstaAfectado = 2,
        NoEstaAfectado = 3,
    }
}
