namespace Ralrolio.Evolution.Laboral.Domain.XML.ComunicacionDatosBancarios {
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/ComunicacionDatosBancarios")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/ComunicacionDatosBancarios", IsNullable=false)]
    [DataContract]
    public enum TipoMovimiento {
        
        /// <remarks/>
        [EnumMember]
        C,
        
        /// <remarks/>
        [EnumMember]
        S,
        
        /// <remarks/>
        [EnumMember]
        A,
        [EnumMember]
        URSDatosBancarios = 3,
    }
}
