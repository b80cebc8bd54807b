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
        [System.ComponentModel.Description("CotizacionMensual")]
        PorMes = CotizacionMensual,
        [System.ComponentModel.Description("CotizacionMensual")]
        Mensual = CotizacionMensual,

        /// <summary>
        /// Cotización por Jornadas Reales
        /// </summary>
        [EnumMember]
        CotizacionPorJornadasReales=1,
        [System.ComponentModel.Description("CotizacionPorJornadasReales")]
        Por_jornadas_Reales = CotizacionPorJornadasReales,
        [System.ComponentModel.Description("CotizacionPorJornadasReales")]
        PorJornadasReales = CotizacionPorJornadasReales,
        [System.ComponentModel.Description("CotizacionPorJornadasReales")]
        REALES = CotizacionPorJornadasReales,
        PorJornada = CotizacionPorJornadasReales,
        JornadaReal = CotizacionPorJornadasReales,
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
        [System.ComponentModel.Description("CotizacionPorJornadasReales")]
        CoeficienteReductor = CotizacionPorJornadasReales,
        [System.ComponentModel.Description("CotizacionMensual")]
        Normal = CotizacionMensual,
        [System.ComponentModel.Description("CotizacionPorJornadasReales")]
        Jornada = CotizacionPorJornadasReales,
        Dia = PorDias,
        [EnumMember]
        AgenteDeMar = 8,
        [EnumMember]
        POR_ARCHIVO = 9,
    }
}
