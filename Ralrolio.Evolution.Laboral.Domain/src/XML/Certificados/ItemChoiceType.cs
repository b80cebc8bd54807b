namespace Ralrolio.Evolution.Laboral.Domain.XML.Certificados {
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    [DataContract]
    public enum ItemChoiceType {
        
        /// <remarks/>
        [EnumMember]
        DedicacionCompleta,
        
        /// <remarks/>
        [EnumMember]
        PorcentualDedicacion,
        [EnumMember]
        [XmlEnum("PorcentualDedicacionCargoPublicoSindical")]
        importeDedicacionSindical = 2,
        [EnumMember]
        [XmlEnum("IndicadorDedicacionCargoPublicoSindicalTiempoCompleto")]
        indicadorDedicacionExclusiva = 3,
    }
}
