using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones
{
    /// <summary>
    /// Enumerado de Calificador de Liquidación
    /// </summary>
    [DataContract]
    public enum CalificadorLiquidacion
    {
        /// <summary>
        /// Cotización normal en plazo
        /// </summary>
        [EnumMember]
        L00 = 0,

        /// <summary>
        /// Con prestaciones con efecto económico del día 1
        /// </summary>
        [EnumMember]
        L02 = 1,

        /// <summary>
        /// Con prestaciones con efecto económico en día distinto del 1
        /// </summary>
        [EnumMember]
        L03 = 2,

        /// <summary>
        /// Cotización en plazo + aplazamiento
        /// </summary>
        [EnumMember]
        L04 = 3,

        /// <summary>
        /// Con regularización de cuotas TC1-TC2
        /// </summary>
        [EnumMember]
        L09 = 4,

        /// <summary>
        /// Accidente de trabajo de cotización normal en plazo
        /// </summary>
        [EnumMember]
        L12 = 5,

        /// <summary>
        /// Accidente de Trabajo con prestaciones con efecto económico del día 1
        /// </summary>
        [EnumMember]
        L13 = 6,

        /// <summary>
        /// Accidente de Trabajo con prestaciones con efecto económico en día distinto del 1
        /// </summary>
        [EnumMember]
        L15 = 7,

        /// <summary>
        /// Liquidación Provisional o en Baja
        /// </summary>
        [EnumMember]
        A70 = 8,

        /// <summary>
        /// Liquidación Complementaria por variación de datos que incrementa la Base y/o Tipo de Cotización
        /// </summary>
        [EnumMember]
        A71 = 9,

        /// <summary>
        /// Liquidación con efectos contables
        /// </summary>
        [EnumMember]
        A74 = 10,

        /// <summary>
        /// Liquidación con efectos económicos
        /// </summary>
        [EnumMember]
        A75 = 11,

        /// <summary>
        /// Liquidación con efectos contables y económicos
        /// </summary>
        [EnumMember]
        A76 = 12,

        /// <summary>
        /// Liquidación BAT de TP2
        /// </summary>
        [EnumMember]
        TP2 = 13
    }
}
