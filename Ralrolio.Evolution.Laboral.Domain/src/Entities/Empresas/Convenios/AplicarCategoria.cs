using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    /// <summary>
    /// The single letters are kept as serialized names; the summaries give their meaning.
    /// </summary>
    [DataContract]
    public enum AplicarCategoria : int
    {
        /// <summary>
        /// Rectificacion
        /// </summary>
        [EnumMember]
        R = 0,

        /// <summary>
        /// Paralelismo Teorico y Garantia Brutos/Liquidos
        /// </summary>
        [EnumMember]
        T = 1
    }
}
