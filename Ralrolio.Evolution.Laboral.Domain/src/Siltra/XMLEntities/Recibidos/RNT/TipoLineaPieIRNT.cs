namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RNT {
    using System;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/RelacionNominalTrabajadores")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/RelacionNominalTrabajadores", IsNullable=false)]
    [DataContract]
    public enum TipoLineaPieIRNT {
        
        /// <remarks/>
        [EnumMember]
        B,
        
        /// <remarks/>
        [EnumMember]
        C,
    }
}
