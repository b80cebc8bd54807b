using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado para el valor de la Diputación
    /// </summary>
    [DataContract]
    public enum DiputacionEnum
    {
        /// <summary>
        /// £: Almería
        /// </summary>
        [EnumMember]
        AL=0,

        /// <summary>
        /// ¨: Guadalajara
        /// </summary>
        [EnumMember]
        GU =1,

        /// <summary>
        /// º: Álava
        /// </summary>
        [EnumMember]
        VI=2,

        /// <summary>
        /// §: Navarra
        /// </summary>
        [EnumMember]
        NA=3,



        [EnumMember]
        Gipuzkoa = 4,

        [EnumMember]
        Bizkaia = 5,
        Generalitat = 6,
    }
}
