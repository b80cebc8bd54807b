#pragma warning disable 1591

namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum TIPO_SITUACION_TYPE {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.Xml.Serialization.XmlEnumAttribute("001")]
        Item001,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.Xml.Serialization.XmlEnumAttribute("002")]
        Item002,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.Xml.Serialization.XmlEnumAttribute("301")]
        Item301,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.Xml.Serialization.XmlEnumAttribute("302")]
        Item302,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.Xml.Serialization.XmlEnumAttribute("303")]
        Item303,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.Xml.Serialization.XmlEnumAttribute("304")]
        Item304,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.Xml.Serialization.XmlEnumAttribute("305")]
        Item305,
    }
}
