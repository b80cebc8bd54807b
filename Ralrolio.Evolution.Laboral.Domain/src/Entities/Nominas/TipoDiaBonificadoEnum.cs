/*
 * Three day kinds, numbered 0 to 2; Alta, at 0, is the default.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    [DataContract]
    public enum TipoDiaBonificadoEnum
    {
        [EnumMember]
        Alta=0,

        [EnumMember]
        BajaIT=1,

        [EnumMember]
        BajaERE=2
    }
}
