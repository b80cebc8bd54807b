using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales
{
    /// <summary>
    /// Enumerado para el valor de la naturaleza
    /// </summary>
    [DataContract]
    public enum NaturalezaEnum
    {
        /// <summary>
        /// Dineraria y en especie
        /// </summary>
        [EnumMember]
        DinerariaEnEspecie = 0,

        /// <summary>
        /// Dineraria
        /// </summary>
        [EnumMember]
        Dineraria = 1,

        /// <summary>
        /// En especie
        /// </summary>
        [EnumMember]
        EnEspecie = 2
    }
}
