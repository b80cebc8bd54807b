using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado que indica en qué días el trabajador está siempre presente en el centro ó puesto
    /// </summary>
    [DataContract]
    public enum TipoDiaPresencia
    {
        /// <summary>
        /// Zero is Laborables, so the default value means working days.
        /// </summary>
        [EnumMember]
        Laborables=0,

        [EnumMember]
        Festivos=1,

        [EnumMember]
        Todos=2,

        /// <summary>
        /// Ninguno is the explicit value for no presence and is not the default.
        /// </summary>
        [EnumMember]
        Ninguno=3,
        [EnumMember] SinEspecificar = 4,
    }
}
