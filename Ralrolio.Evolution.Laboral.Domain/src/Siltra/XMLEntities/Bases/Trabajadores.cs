namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Bases {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V130/Bases")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V130/Bases", IsNullable=false)]
    public partial class Trabajadores {
        
        private Trabajador[] trabajadorField;
        
        [System.Xml.Serialization.XmlElementAttribute("Trabajador")]
        public Trabajador[] Trabajador {
            get {
                return this.trabajadorField;
            }
            set {
                this.trabajadorField = value;
            }
        }
    }
}
