namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Indica como imprimir los recibos de atrasos 
    /// </summary>
    [DataContract]
    public enum TipoImpresionReciboAtrasoEnum
    {
        /// <summary>
        /// Se imprimiran todos los atrasos del trabajador en un solo recibo
        /// </summary>
        [EnumMember]
        UnicoRecibo,

        /// <summary>
        /// Se imprimira un recibo por cada periodo de atraso
        /// </summary>
        [EnumMember]
        UnReciboPorPeriodoAtraso
    }
}
