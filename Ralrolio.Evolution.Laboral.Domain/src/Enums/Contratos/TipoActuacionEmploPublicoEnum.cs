using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    /// <summary>
    /// Enumerado que contiene los Tipo de Actuación en el empleo público
    /// </summary>
    [DataContract]
    public enum TipoActuacionEmploPublicoEnum
    {
        /// <summary>
        /// Funcionariazación
        /// </summary>
        [EnumMember]
        A = 1,
        /// <summary>
        /// Promoción profesional
        /// </summary>
        [EnumMember]
        B = 2,
        /// <summary>
        /// Contratación Temporal
        /// </summary>
        [EnumMember]
        C = 3,
        /// <summary>
        /// Contratación Indefinida
        /// </summary>
        [EnumMember]
        D = 4,
        /// <summary>
        /// Otras actuaciones
        /// </summary>
        [EnumMember]
        E = 5,
    }
}
