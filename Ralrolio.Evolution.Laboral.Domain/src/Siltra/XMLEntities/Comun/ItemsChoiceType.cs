namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun {
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[DataContract]
    [System.SerializableAttribute()]
    public enum ItemsChoiceType {
        
        /// <remarks/>
        [EnumMember]
        AceptarBasesAnteriores,
        
        /// <remarks/>
        [EnumMember]
        CccConcertado,

        /// <remarks/>
        [EnumMember]
        FechaControl,
        
        /// <remarks/>
        [EnumMember]
        PeriodoDesde,
        
        /// <remarks/>
        [EnumMember]
        PeriodoHasta,
        
        /// <remarks/>
        [EnumMember]
        RectificacionFueraPlazo,
        
        /// <remarks/>
        [EnumMember]
        Tipo,
    }
}
