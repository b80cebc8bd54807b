using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    /// <summary>
    /// Enumerado que representa los diferentes períodos de antigüedad que se puden definir en un precio.
    /// </summary>
    [DataContract]
    public enum TipoPeriodoAntiguedad
    {
        /// <summary>
        /// Cuando se aplique el concepto, indica que el periodo de antigüedad es anual.
        /// </summary>
        [EnumMember]
        Anual = 1,

        /// <summary>
        /// Cuando se aplique el concepto, indica que el periodo de antigüedad es cada 2 años.
        /// </summary>
        [EnumMember]
        Bienios = 2,

        /// <summary>
        /// Cuando se aplique el concepto, indica que el periodo de antigüedad es cada 3 años.
        /// </summary>
        [EnumMember]
        Trienios = 3,

        /// <summary>
        /// Cuando se aplique el concepto, indica que el periodo de antigüedad es cada 4 años.
        /// </summary>
        [EnumMember]
        Cuatrienios = 4,

        /// <summary>
        /// Cuando se aplique el concepto, indica que el periodo de antigüedad es cada 5 años.
        /// </summary>
        [EnumMember]
        Quinquenios = 5
    }
}
