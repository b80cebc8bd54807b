/*
 * Three reduction kinds, 1 to 3, serialized by name.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Certificados
{
    [DataContract]
    public enum TipoReduccionJornadaCertificadoEmpresaEnum
    {
        [EnumMember]
        TipoReduccionJornadaCertificadoEmpresa_ERE = 1,

        [EnumMember]
        TipoReduccionJornadaCertificadoEmpresa_CuidadoHijosFamilaVictima = 2,

        /// <summary>
        /// Without [Flags], 3 is its own member, not a bitwise mix of 1 and 2.
        /// </summary>
        [EnumMember]
        TipoReduccionJornadaCertificadoEmpresa_ERE_CuidadoHijosFamilaVictima = 3,
    }
}
