/*
 * Eleven data-contract members with implicit values 0 to 10, so each member's integer is one less
 * than the number in its name.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum CausaRegularizacion
    {
        [EnumMember]
        Causa1,

        [EnumMember]
        Causa2,

        [EnumMember]
        Causa3,

        [EnumMember]
        Causa4,

        [EnumMember]
        Causa5,

        [EnumMember]
        Causa6,

        [EnumMember]
        Causa7,

        [EnumMember]
        Causa8,

        [EnumMember]
        Causa9,

        [EnumMember]
        Causa10,

        /// <summary>
        /// Causa11 holds 10, the highest value.
        /// </summary>
        [EnumMember]
        Causa11,
    }

}
