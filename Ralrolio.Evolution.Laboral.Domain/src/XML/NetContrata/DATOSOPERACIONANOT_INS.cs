namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata {
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [DataContract]
    public enum DATOSOPERACIONANOT_INS {
        
        /// <remarks/>
        [EnumMember]
        A,
        
        /// <remarks/>
        [EnumMember]
        I,
    }
}
