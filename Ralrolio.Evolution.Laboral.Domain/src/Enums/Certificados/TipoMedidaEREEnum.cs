/*
 * A single measure, Suspension, which is also the default 0.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Certificados
{
    [DataContract]
    public enum TipoMedidaEREEnum
    {
        [EnumMember]
        Suspension = 0,
    }
}
