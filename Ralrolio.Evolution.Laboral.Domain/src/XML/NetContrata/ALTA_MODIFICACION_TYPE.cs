namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata {
    using System;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DataContract]
    public enum ALTA_MODIFICACION_TYPE {
        
        /// <remarks/>
        [EnumMember]
        Alta,
        
        /// <remarks/>
        [EnumMember]
        Modificación,
    }
}
