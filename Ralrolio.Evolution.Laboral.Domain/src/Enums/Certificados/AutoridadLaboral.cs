/*
 * Labour authorities with fixed, non-contiguous codes from 71 to 99, serialized by member name.
 * Casting any other integer, including the default 0, gives a value that names no member.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Certificados
{
    [DataContract]
    public enum AutoridadLaboral
    {
        [EnumMember]
        Andalucia = 71,
        [EnumMember]
        Aragón = 72,
        [EnumMember]
        Canarias = 75,
        [EnumMember]
        CastillaLaMancha = 77,
        [EnumMember]
        CastillaYLeon = 78,
        [EnumMember]
        Cataluña = 79,
        [EnumMember]
        ComunitadValenciana = 80,
        [EnumMember]
        Extremadura = 81,
        [EnumMember]
        Galicia = 82,
        [EnumMember]
        PaisVasco = 86,
        [EnumMember]
        Estatal = 99
    }
}
