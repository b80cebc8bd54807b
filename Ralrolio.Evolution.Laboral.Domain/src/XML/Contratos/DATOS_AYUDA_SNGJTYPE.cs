namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_AYUDA_SNGJTYPE {
        
        private string iND_AYUDA_SNGJField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_AYUDA_SNGJ {
            get {
                return this.iND_AYUDA_SNGJField;
            }
            set {
                this.iND_AYUDA_SNGJField = value;
            }
        }
    }
}
