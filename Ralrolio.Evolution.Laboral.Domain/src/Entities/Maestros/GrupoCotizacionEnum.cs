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
        GrupoIII=3,
        [EnumMember]
        Ninguno = 4,
        [EnumMember]
        RegimenMaritimoGeneral = 5,
        [EnumMember]
        Pesca = 6,
        [EnumMember]
        Mar = 7,

    }
}
