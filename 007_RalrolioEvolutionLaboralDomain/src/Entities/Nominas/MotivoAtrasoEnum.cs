using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    /// <summary>
    /// Enumerado para el valor del Motivo del atraso para unos importes 
    /// </summary>
    [DataContract]
    public enum MotivoAtrasoEnum
    {
        /// <summary>
        /// AtrasosConvenio
        /// </summary>
        [EnumMember]
        AtrasosConvenio=1,

        /// <summary>
        /// NormativaDisposicionLegal
        /// </summary>
        [EnumMember]
        NormativaDisposicionLegal=2,

        /// <summary>
        /// ActoConciliacion
        /// </summary>
        [EnumMember]
        ActoConciliacion=3,

        /// <summary>
        /// SentenciaJudicial
        /// </summary>
        [EnumMember]
        SentenciaJudicial=4,

        /// <summary>
        /// CualquierOtroTituloLegitimo
        /// </summary>
        [EnumMember]
        CualquierOtroTituloLegitimo=5,

        /// <summary>
        /// Simulacion
        /// </summary>
        [EnumMember]
        Simulacion=6
    }
}
