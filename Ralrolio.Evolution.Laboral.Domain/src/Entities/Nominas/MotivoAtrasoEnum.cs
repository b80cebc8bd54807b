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
        Simulacion=6,
        [EnumMember]
        ImporteSinHormaSalarial = 7,
        [EnumMember]
        RegularizacionCoeficientes = 8,
        [EnumMember]
        RegularizacionCoeficientesGestionada = 9,
        [EnumMember]
        REGAERectificativa = 10,
        [EnumMember]
        FALTANODECLARADA = 11,
        [EnumMember]
        Adelanto = 12,
        [EnumMember]
        Atraso = 13,
        [EnumMember]
        Impagados = 14,
        [EnumMember]
        PresentacionMensualNominas = 15,
    }
}
