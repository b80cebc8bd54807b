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

        /// <summary>
        /// Parcial
        /// </summary>
        [EnumMember]
        Parcial=1,

        /// <summary>
        /// Discontinuo
        /// </summary>
        [EnumMember]
        Discontinuo=2,
        /// <summary>
        /// Jornadas reales (days actually worked)
        /// </summary>
        [EnumMember]
        JornadaReal = 3,
        [EnumMember]
        Ambas = 4,
        [EnumMember]
        Jornada = 5,
        SinJornada = 6,
        INCORRECTO_SU = 7,
    }
}
