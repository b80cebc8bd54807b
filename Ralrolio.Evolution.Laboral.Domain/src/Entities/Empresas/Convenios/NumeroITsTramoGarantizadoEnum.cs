/*
 * Data-contract enum for how many sick-leave cases a guaranteed band covers. Values 1 to 9 equal
 * the count spelled in each name, while 0 and 99 lie outside that run, so the raw number is not a
 * count for every member.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    [DataContract]
    public enum NumeroITsTramoGarantizadoEnum
    {
        [EnumMember]
        TodasRestoLasEnfermedades = 0,

        [EnumMember]
        UnaEnfermedad = 1,

        [EnumMember]
        DosEnfermedades = 2,

        [EnumMember]
        TresEnfermedades = 3,

        [EnumMember]
        CuatroEnfermedades = 4,

        [EnumMember]
        CincoEnfermedades = 5,

        [EnumMember]
        SeisEnfermedades = 6,

        [EnumMember]
        SieteEnfermedades = 7,

        [EnumMember]
        OchoEnfermedades = 8,

        [EnumMember]
        NueveEnfermedades = 9,

        [EnumMember]
        NumeroDiasAGarantizar = 99
    }
}
