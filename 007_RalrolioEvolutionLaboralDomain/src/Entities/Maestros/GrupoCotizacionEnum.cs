using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado para el valor del grupo de cotización Contrato
    /// </summary>
    [DataContract]
    public enum GrupoCotizacionEnum
    {
        /// <summary>
        /// 1. GRUPO I
        /// </summary>
        [EnumMember]
        GrupoI =0,

        /// <summary>
        /// 2. GRUPO II-A
        /// </summary>
        [EnumMember]
        GrupoIIA =1,

        /// <summary>
        /// 3. GRUPO II-B
        /// </summary>
        [EnumMember]
        GrupoIIB =2,

        /// <summary>
        /// 4. GRUPO III
        /// </summary>
        [EnumMember]
        GrupoIII=3

    }
}
