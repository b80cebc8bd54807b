namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Bases {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V130/Bases")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V130/Bases", IsNullable=false)]
    public partial class Trabajador {
        
        private string nafField;
        
        private Tramo[] tramosField;
        
        public string Naf {
            get {
                return this.nafField;
            }
            set {
                this.nafField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Tramo", IsNullable=false)]
        public Tramo[] Tramos {
            get {
                return this.tramosField;
            }
            set {
                this.tramosField = value;
            }
        }
    }
}
