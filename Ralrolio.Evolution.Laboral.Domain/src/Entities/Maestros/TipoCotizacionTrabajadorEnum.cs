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
        CotizacionPorJornadasReales=1,
        [EnumMember]
        PorDias = 2,
        [EnumMember]
        Laboral = 3,
        [EnumMember]
        NO_EXENTO = 4,
        [EnumMember]
        EXENTO = 5,
        [EnumMember]
        PrestacionesEconomicasDesempleoMeses = 6,
        [EnumMember]
        PrestacionesEconomicasDesempleoJornadas = 7,
        [EnumMember]
        AgenteDeMar = 8,
        [EnumMember]
        POR_ARCHIVO = 9,
        CuentaAjena = 10,
        CuentaPropia = 11,
        [EnumMember]
        RegimeTrabajConvenio = 12,
    }
}
