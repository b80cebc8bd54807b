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
        [System.ComponentModel.Description("ReciboEstandar")]
        Normal = ReciboEstandar,

        /// <summary>
        /// Recibo Confidencial
        /// </summary>
        [EnumMember]
        ReciboConfidencial,
        [System.ComponentModel.Description("ReciboConfidencial")]
        Confidencial = ReciboConfidencial,

        /// <summary>
        /// Recibo Oficial1
        /// </summary>
        [EnumMember]
        ReciboOficial1,
        [System.ComponentModel.Description("ReciboOficial1")]
        Oficial = ReciboOficial1,
        [System.ComponentModel.Description("ReciboOficial1")]
        Oficial1 = ReciboOficial1,

        /// <summary>
        /// Recibo Oficial 2
        /// </summary>
        [EnumMember]
        ReciboOficial2,
        [System.ComponentModel.Description("ReciboOficial2")]
        Oficial2 = ReciboOficial2,

        /// <summary>
        /// Recibo Oficial3
        /// </summary>
        [EnumMember]
        ReciboOficial3,
        [System.ComponentModel.Description("ReciboOficial3")]
        Oficial3 = ReciboOficial3,

        /// <summary>
        /// Recibo Euskera Castellano
        /// </summary>
        [EnumMember]
        ReciboEuskeraCastellano,
        [System.ComponentModel.Description("ReciboEuskeraCastellano")]
        Euskera = ReciboEuskeraCastellano,
        [System.ComponentModel.Description("ReciboEuskeraCastellano")]
        NominaEuskera = ReciboEuskeraCastellano,

        /// <summary>
        /// Recibo Oficial de cliente
        /// </summary>
        [EnumMember]
        ReciboOficialJaltaTo,
        [System.ComponentModel.Description("ReciboOficialJaltaTo")]
        Oficial2JaltaTo = ReciboOficialJaltaTo,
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
