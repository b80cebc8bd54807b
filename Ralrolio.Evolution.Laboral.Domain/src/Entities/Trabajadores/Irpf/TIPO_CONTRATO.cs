/*
 * Four data-contract kinds with implicit values 0 to 3; General is 0 and so the default.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum TIPO_CONTRATO
    {
        [EnumMember]
        General,

        [EnumMember]
        INFERIORANO,

        [EnumMember]
        ESPECIAL,

        [EnumMember]
        MANUALES,
    }
}
