using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado para el valor de la zona
    /// </summary>
    [DataContract]
    public enum ZonaEnum
    {
        /// <summary>
        /// Norte
        /// </summary>
        [EnumMember]
        Norte = 0,

        /// <summary>
        /// Values run from 0 to 5 and are stored by number.
        /// </summary>
        [EnumMember]
        Sur = 1,

        [EnumMember]
        Este = 2,

        [EnumMember]
        Oeste = 3,
        [EnumMember]
        Sureste = 4,
        [EnumMember]
        Suroeste = 5,
        Galicia = 6,
        Guipuzcoa = 7,
        Vizcaya = 8,
        Cantabria = 9,
    }
}
