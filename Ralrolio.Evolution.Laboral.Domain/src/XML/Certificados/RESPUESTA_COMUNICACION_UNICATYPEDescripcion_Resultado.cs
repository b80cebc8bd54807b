namespace Ralrolio.Evolution.Laboral.Domain.XML.Certificados {
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [DataContract]
    public enum RESPUESTA_COMUNICACION_UNICATYPEDescripcion_Resultado {
        
        /// <remarks/>
        [EnumMember]
        RECIBIDO,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("RECIBIDO PARCIALMENTE")]
        [EnumMember]
        RECIBIDOPARCIALMENTE,
        
        /// <remarks/>
        [EnumMember]
        RECHAZADO,
    }
}
