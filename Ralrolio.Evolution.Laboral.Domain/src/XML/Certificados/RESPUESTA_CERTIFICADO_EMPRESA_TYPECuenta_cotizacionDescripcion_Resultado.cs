namespace Ralrolio.Evolution.Laboral.Domain.XML.Certificados {
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [DataContract]
    public enum RESPUESTA_CERTIFICADO_EMPRESA_TYPECuenta_cotizacionDescripcion_Resultado {
        
        /// <remarks/>
        [EnumMember]
        PROCESADO,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PROCESADO PARCIALMENTE")]
        [EnumMember]
        PROCESADOPARCIALMENTE,
        
        /// <remarks/>
        [EnumMember]
        RECHAZADO,
    }
}
