/*
 * Payment method enum starting at 1, so default(EFormaPago), which is 0, matches no member.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    [DataContract]
    public enum EFormaPago
    {
        [EnumMember]
        CargoCuenta = 1,
        [EnumMember]
        PagoElectronico = 2,
    }
}
