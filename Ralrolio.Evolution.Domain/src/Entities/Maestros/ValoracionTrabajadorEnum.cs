/*
 * Lists worker ratings from best to worst. The values are implicit, so MuyBueno is 0, MuyMalo is
 * 4, and an unset field reads as MuyBueno.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// Tipos de valoración del trabajador
    /// </summary>
    [DataContract]
    public enum ValoracionTrabajadorEnum
    {
        [EnumMember]
        MuyBueno,
        [EnumMember]
        Bueno,
        [EnumMember]
        Regular,
        [EnumMember]
        Malo,
        [EnumMember]
        MuyMalo
    }
}
