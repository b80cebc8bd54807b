/*
 * Four data-contract options, implicitly numbered 0 to 3, each naming a worker field: code, name,
 * surnames or department.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum TipoSecuencia2Enum
    {
        /// <summary>
        /// Members have no explicit values and count up from 0, so reordering them changes their
        /// numbers.
        /// </summary>
        [EnumMember]
        TipoSecuencia2Enum_CodigoTrabajador,

        [EnumMember]
        TipoSecuencia2Enum_NombreTrabajador,

        [EnumMember]
        TipoSecuencia2Enum_Apellidos,

        [EnumMember]
        TipoSecuencia2Enum_DepartamentoTrabajador,

    }
}
