/*
 * Three data-contract levels with values 0 to 2 in order; SinDiscapacidad is 0 and the default.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum DISCAPACIDAD
    {
        [EnumMember]
        SinDiscapacidad,

        [EnumMember]
        Superior33Inferior65,

        [EnumMember]
        SuperiorIgual65,
    }
}
