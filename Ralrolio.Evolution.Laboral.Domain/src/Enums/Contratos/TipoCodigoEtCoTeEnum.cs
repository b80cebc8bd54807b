using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    /// <summary>
    /// Tipo del Código del Programa ETT 
    /// </summary>
    [DataContract]
    public enum TipoCodigoEtCoTeEnum
    {
        /// <summary>
        /// ETT E01
        /// </summary>
        [EnumMember]
        E01 = 1,
        /// <summary>
        /// ETT E02
        /// </summary>
        [EnumMember]
        E02 = 2,
        /// <summary>
        /// Coordinación F01
        /// </summary>
        [EnumMember]
        F01 = 3,
        /// <summary>
        /// Coordinación F02
        /// </summary>
        [EnumMember]
        F02 = 4,
        /// <summary>
        /// Tele O01
        /// </summary>
        [EnumMember]
        O01 = 5,
        /// <summary>
        /// Formación ETT T01
        /// </summary>
        [EnumMember]
        T01 = 7,
        /// <summary>
        /// Formación ETT T02
        /// </summary>
        [EnumMember]
        T02 = 8,
        /// <summary>
        /// Tele formación Tele O02
        /// </summary>
        [EnumMember]
        O02 = 6,
        /// <summary>
        /// Teletrabajo M01
        /// </summary>
        [EnumMember]
        M01 = 9,
    }
}
