using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Tipo de Garantia
    /// </summary>
    [DataContract]
    public enum TipoGarantiaEnum
    {
        /// <summary>
        /// Garantía(IT)
        /// </summary>
        [EnumMember]
        GarantiaIT = 0,

        /// <summary>
        /// Garantía(PAGA EXTRA)
        /// </summary>
        [EnumMember]
        PagaExtra
    }
}
