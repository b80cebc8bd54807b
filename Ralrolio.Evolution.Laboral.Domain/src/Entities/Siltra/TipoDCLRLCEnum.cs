using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra
{
    /// <summary>
    /// Enumerado para el tipo de documento RLC
    /// </summary>
    [DataContract]
    public enum TipoDCLRLCEnum
    {
        /// <summary>
        /// T. Rel. Tradicional
        /// </summary>
        [EnumMember]
        T = 0,

        /// <summary>
        /// E1. Errores por fase informe Haz tú en caso de errores.
        /// </summary>
        [EnumMember]
        E1,

        /// <summary>
        /// E4. Errores por cumplimiento plazos
        /// </summary>
        [EnumMember]
        E4,
        /// <summary>
        /// Cuota a liquidar: Total
        /// </summary>
        [EnumMember]
        Totales,
        /// <summary>
        /// Cuota a liquidar: Exonerada
        /// </summary>
        [EnumMember]
        ParcialExonerada,
        /// <summary>
        /// Cuota a liquidar: No exonerada
        /// </summary>
        [EnumMember]
        ParcialNoExonerada,
        [EnumMember]
        TC2 = 6,
        [EnumMember]
        TC1 = 7,
    }
}
