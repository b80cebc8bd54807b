/*
 * Read-state filter numbered 0 to 2, so the default is Leido.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
    [DataContract]
    public enum LeidoEnum
    {
        [EnumMember]
        Leido = 0,

        [EnumMember]
        NoLeido = 1,

        [EnumMember]
        Todos = 2,
    }
}
