/*
 * A single model, TA_2S, which is also the default 0.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Certificados
{
    [DataContract]
    public enum ModelosTAEnum
    {
        [EnumMember]
        TA_2S = 0
    }
}
