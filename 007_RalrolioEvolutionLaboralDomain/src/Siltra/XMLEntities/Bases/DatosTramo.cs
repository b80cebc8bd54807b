namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Bases {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DatosTramo {
        
        private Dato[] datoField;
        
        [System.Xml.Serialization.XmlElementAttribute("Dato", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Dato[] Dato {
            get {
                return this.datoField;
            }
            set {
                this.datoField = value;
            }
        }
    }
}
