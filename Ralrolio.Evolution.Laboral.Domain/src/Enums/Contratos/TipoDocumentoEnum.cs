/*
 * Four one-letter document kinds numbered 1 to 4. The single letters are the names that get
 * serialized.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    [DataContract]
    public enum TipoDocumentoEnum
    {
        [EnumMember]
        D = 1,
        [EnumMember]
        E = 2,
        [EnumMember]
        U = 3,
        [EnumMember]
        W = 4,
    }
}
