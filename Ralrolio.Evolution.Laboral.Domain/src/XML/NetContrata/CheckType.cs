namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata {
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [DataContract]
    public enum CheckType {

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        [EnumMember]
        Item0,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        [EnumMember]
        Item1,
    }
}
