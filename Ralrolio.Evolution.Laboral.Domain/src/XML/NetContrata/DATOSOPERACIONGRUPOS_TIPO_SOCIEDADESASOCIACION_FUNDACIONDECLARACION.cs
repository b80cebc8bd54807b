namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata {
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [DataContract]
    public enum DATOSOPERACIONGRUPOS_TIPO_SOCIEDADESASOCIACION_FUNDACIONDECLARACION {
        
        /// <remarks/>
        [EnumMember]
        MI,
        
        /// <remarks/>
        [EnumMember]
        CA,
    }
}
