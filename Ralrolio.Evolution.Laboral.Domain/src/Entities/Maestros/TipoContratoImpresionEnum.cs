using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado para el valor del tipo de contrato para la impresión
    /// </summary>
    [DataContract]
    public enum TipoContratoImpresionEnum
    {
        /// <summary>
        /// Print kinds; these numbers need not match those in TipoContratoEnum.
        /// </summary>
        [EnumMember]
        Indefinido=0,

        [EnumMember]
        Formacion=1,

        [EnumMember]
        Temporal=2,

        /// <summary>
        /// Practicas exists only for printing and has no counterpart in TipoContratoEnum.
        /// </summary>
        [EnumMember]
        Practicas=3
    }
}
