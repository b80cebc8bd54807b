using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado para el valor de la jornada contrato
    /// </summary>
    [DataContract]
    public enum JornadaContratoEnum
    {
        /// <summary>
        /// Completo
        /// </summary>
        [EnumMember]
        Completo=0,
        [System.ComponentModel.Description("Completo")]
        Completa = Completo,
        [System.ComponentModel.Description("Completo")]
        Tiempo_completo = Completo,

        /// <summary>
        /// Parcial
        /// </summary>
        [EnumMember]
        Parcial=1,
        [System.ComponentModel.Description("Parcial")]
        Tiempo_parcial = Parcial,
        [System.ComponentModel.Description("Parcial")]
        JournadaParcial = Parcial,

        /// <summary>
        /// Discontinuo
        /// </summary>
        [EnumMember]
        Discontinuo=2,
        [System.ComponentModel.Description("Discontinuo")]
        Discontinua = Discontinuo,
        /// <summary>
        /// Jornadas reales (days actually worked)
        /// </summary>
        [EnumMember]
        JornadaReal = 3,
        [EnumMember]
        Ambas = 4,
        [EnumMember]
        Jornada = 5,
    }
}
