namespace Ralrolio.Evolution.Laboral.Domain.Enums.Nominas
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Tipos de recibo de nómina.
    /// </summary>
    [DataContract]
    public enum TipoReciboNominaEnum
    {
        /// <summary>
        /// Recibo Estandar
        /// </summary>
        [EnumMember]
        ReciboEstandar = 1,

        /// <summary>
        /// Recibo Confidencial
        /// </summary>
        [EnumMember]
        ReciboConfidencial,

        /// <summary>
        /// Recibo Oficial1
        /// </summary>
        [EnumMember]
        ReciboOficial1,

        /// <summary>
        /// Recibo Oficial 2
        /// </summary>
        [EnumMember]
        ReciboOficial2,

        /// <summary>
        /// Recibo Oficial3
        /// </summary>
        [EnumMember]
        ReciboOficial3,

        /// <summary>
        /// Recibo Euskera Castellano
        /// </summary>
        [EnumMember]
        ReciboEuskeraCastellano,

        /// <summary>
        /// Recibo Oficial de cliente
        /// </summary>
        [EnumMember]
        ReciboOficialJaltaTo,
        [EnumMember]
        Modelo1 = 8,
        [EnumMember]
        Modelo2 = 9,
        [EnumMember]
        Modelo4 = 10,
        [EnumMember]
        Modelo5 = 11,
        [EnumMember]
        Modelo6 = 12,
        [EnumMember]
        Modelo7 = 13,
        [EnumMember]
        RECIBOSALARIOSBILINGUE = 14,
        [EnumMember]
        RECIBOSALARIOSMARTIN = 15,
    }
}
