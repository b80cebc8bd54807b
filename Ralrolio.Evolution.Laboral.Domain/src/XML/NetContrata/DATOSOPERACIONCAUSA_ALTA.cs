namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata {
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [DataContract]
    public enum DATOSOPERACIONCAUSA_ALTA {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("01")]
        [EnumMember]
        Item01,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("02")]
        [EnumMember]
        Item02,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("03")]
        [EnumMember]
        Item03,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("04")]
        [EnumMember]
        Item04,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("05")]
        [EnumMember]
        Item05,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("06")]
        [EnumMember]
        Item06,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("07")]
        [EnumMember]
        Item07,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("10")]
        [EnumMember]
        Item10,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("17")]
        [EnumMember]
        Item17,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("18")]
        [EnumMember]
        Item18,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("20")]
        [EnumMember]
        Item20,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("53")]
        [EnumMember]
        Item53,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("55")]
        [EnumMember]
        Item55,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("56")]
        [EnumMember]
        Item56,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("57")]
        [EnumMember]
        Item57,
    }
}
