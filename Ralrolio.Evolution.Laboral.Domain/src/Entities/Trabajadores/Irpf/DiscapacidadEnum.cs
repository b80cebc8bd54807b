/*
 * Same three members in the same order as DISCAPACIDAD, so an integer cast between the two enums
 * keeps the member name.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum DiscapacidadEnum
    {
        [EnumMember]
        SinDiscapacidad,

        [EnumMember]
        Superior33Inferior65,

        [EnumMember]
        SuperiorIgual65,
    }
}
