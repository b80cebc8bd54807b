/*
 * Three geographic scopes numbered 0 to 2 and serialized by name, with Nacional as the default 0
 * value.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Certificados
{
    [DataContract]
    public enum AmbitoGeograficoEREEnum
    {
        [EnumMember]
        Nacional = 0,
        [EnumMember]
        Autonomico = 1,
        [EnumMember]
        Provincial = 2
    }
}
