namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Bases {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Trabajador {
        
        private string nafField;
        
        private Tramo[] tramosField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Naf {
            get {
                return this.nafField;
            }
            set {
                this.nafField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Tramos", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
