namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
    using System.Runtime.Serialization;
    /// <summary>
    /// Tipos de impresión de bonus en el informe de nóminas
    /// </summary>
    [DataContract]
    public enum TipoImpresionBonusEnum
    {
        /// <summary>
        /// No incluir los conceptos en las nominas
        /// </summary>
        [EnumMember]
        NoIncluirBonus = 1,

        /// <summary>
        /// Incluir los conceptos en las nominas
        /// </summary>
        [EnumMember]
        IncluirEnReciboNomina,
        [EnumMember]
        MostrarSumadoAlFinalSeparado = 3,
    }
}
