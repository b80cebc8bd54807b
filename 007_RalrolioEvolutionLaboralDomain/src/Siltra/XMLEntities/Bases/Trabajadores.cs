namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Bases {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Trabajadores {
        
        private Trabajador[] trabajadorField;
        
        [System.Xml.Serialization.XmlElementAttribute("Trabajador", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
