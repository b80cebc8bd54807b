using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    /// <summary>
    /// Enumerado para el valor del Tipo del atraso
    /// </summary>
    [DataContract]
    public enum TipoAtrasoEnum
    {
        /// <summary>
        /// Manual is 0 and therefore the default kind of arrears.
        /// </summary>
        [EnumMember]
        Manual=0,

        [EnumMember]
        Automatico=1
    }
}
