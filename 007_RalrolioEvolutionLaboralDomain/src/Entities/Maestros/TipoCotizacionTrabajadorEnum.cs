using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado para el valor del tipo de cotización del trabajador
    /// </summary>
   [DataContract]
    public enum TipoCotizacionTrabajadorEnum
    {
        /// <summary>
        /// Cotización Mensual
        /// </summary>
        [EnumMember]
        CotizacionMensual = 0,

        /// <summary>
        /// Cotización por Jornadas Reales
        /// </summary>
        [EnumMember]
        CotizacionPorJornadasReales=1
       
    }
}
