namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun {
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [DataContract]
    public enum Mes {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("01")]
        [EnumMember]
        Enero,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("02")]
        [EnumMember]
        Febrero,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("03")]
        [EnumMember]
        Marzo,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("04")]
        [EnumMember]
        Abril,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("05")]
        [EnumMember]
        Mayo,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("06")]
        [EnumMember]
        Junio,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("07")]
        [EnumMember]
        Julio,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("08")]
        [EnumMember]
        Agosto,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("09")]
        [EnumMember]
        Septiembre,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("10")]
        [EnumMember]
        Octubre,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("11")]
        [EnumMember]
        Noviembre,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("12")]
        [EnumMember]
        Diciembre,
    }
}
