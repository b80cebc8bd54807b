using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    /// <summary>
    /// Enumerado que representa los diferentes tipos de prorrateo que se puden definir en un precio
    /// </summary>
    [DataContract]
    public enum TipoProrarrateo
    {
        /// <summary>
        /// Cuando se aplique el concepto, indica que el prorrateo es anual.
        /// </summary>
        [EnumMember]
        Anual = 0,

        /// <summary>
        /// Cuando se aplique el concepto, indica que el prorrateo es anual con mes entero.
        /// </summary>
        [EnumMember]
        AnualMesEntero = 1,

        /// <summary>
        /// Cuando se aplique el concepto, indica que el prorrateo es semestral
        /// </summary>
        [EnumMember]
        Semestral = 2,

        /// <summary>
        /// Cuando se aplique el concepto, indica que el prorrateo es semestral en mes entero
        /// </summary>
        [EnumMember]
        SemestralMesEntero = 3,

        /// <summary>
        /// Cuando se aplique el concepto, indica que el prorrateo es trimestral
        /// </summary>
        [EnumMember]
        Trimestral = 4,

        /// <summary>
        /// Cuando se aplique el concepto, indica que el prorrateo es trimestral en mes entero
        /// </summary>
        [EnumMember]
        TrimestralMesEntero = 5,

        /// <summary>
        /// Cuando se aplique el concepto, indica que el concepto no se prorrateará.
        /// </summary>
        [EnumMember]
        NoProrratea = 6,

        /// <summary>
        /// Cuando se aplique el concepto, indica que el prorrateo es anual, que se usará la parte entera y se meterán los decimales como prorrateo.
        /// </summary>
        [EnumMember]
        Entera =7

    }
}
