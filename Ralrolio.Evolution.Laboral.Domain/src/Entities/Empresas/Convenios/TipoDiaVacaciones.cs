/*
 * Vacation day type as a data contract: natural days 0, working days 1.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    [DataContract]
    public enum TipoDiaVacaciones
    {
        [EnumMember]
        Naturales = 0,

        [EnumMember]
        Laborables = 1
    }
}
