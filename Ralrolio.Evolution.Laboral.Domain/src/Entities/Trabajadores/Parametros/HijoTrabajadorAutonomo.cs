/*
 * Two data-contract options: HijoMenor30Anyos is 0 and HijoDiscapacidad is 1, by declaration
 * order.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum HijoTrabajadorAutonomo
    {
        [EnumMember]
        HijoMenor30Anyos,

        [EnumMember]
        HijoDiscapacidad
    }
}
