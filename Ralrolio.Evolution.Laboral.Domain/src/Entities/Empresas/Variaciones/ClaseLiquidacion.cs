using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones
{
    /// <summary>
    /// Clase de Liquidacion
    /// </summary>
    [DataContract]
    public enum ClaseLiquidacion
    {
        /// <summary>
        /// Contingencias Comunes + Fondos afectos
        /// </summary>
        [EnumMember]
        LiquidacionCuotaTotalEnPlazo = 0,

        /// <summary>
        /// Importe del Trabajador
        /// </summary>
        [EnumMember]
        CuotaObreraEnPlazo = 1
        
    }
}
