namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.TrabajadoresTramos {
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/TrabajadoresTramos", IncludeInSchema=false)]
    [DataContract]
    public enum ItemChoiceType {
        
        /// <remarks/>
        [EnumMember]
        Epigrafe,
        
        /// <remarks/>
        [EnumMember]
        Ocupacion,
    }
}
