using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Impresos
{
    /// <summary>
    /// Enumerado para el valor de la forma de pago de la FLC
    /// </summary>
    [DataContract]
    public enum FormaPagoFLCEnum
    {
        /// <summary>
        /// PAGO FLC MENSUAL 
        /// </summary>
        [EnumMember]
        PagoFLCMensual  = 1 ,

        /// <summary>
        /// PAGO FLC SEMESTRAL
        /// </summary>
        [EnumMember]
        PagoFLCSemestral = 2
    }
}
