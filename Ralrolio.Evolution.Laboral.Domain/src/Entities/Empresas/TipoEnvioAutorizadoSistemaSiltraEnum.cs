/*
 * Two send modes for SILTRA as a data contract: practice 0, the default, and real 1.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    [DataContract]
    public enum TipoEnvioAutorizadoSistemaSiltraEnum
    {
        [EnumMember]
        Practicas = 0,
        [EnumMember]
        Real = 1
    }
}
