namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun {
    using System;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [DataContract]
    public enum AceptarBasesAnteriores {
        
        /// <remarks/>
        [EnumMember]
        S,
    }
}
