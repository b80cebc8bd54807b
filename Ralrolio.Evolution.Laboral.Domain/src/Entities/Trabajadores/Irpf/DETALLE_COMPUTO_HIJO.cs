/*
 * Two data-contract options: POR_ENTERO is 0 and the default, and POR_MITAD is 1.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum DETALLE_COMPUTO_HIJO
    {
        [EnumMember]
        POR_ENTERO,

        [EnumMember]
        POR_MITAD,
    }
}
