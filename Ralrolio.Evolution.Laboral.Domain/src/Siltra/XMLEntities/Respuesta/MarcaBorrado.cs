namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Respuesta {
    using System;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [DataContract]
    public enum MarcaBorrado {
        
        /// <remarks/>
        [EnumMember]
        S,
    }
}
