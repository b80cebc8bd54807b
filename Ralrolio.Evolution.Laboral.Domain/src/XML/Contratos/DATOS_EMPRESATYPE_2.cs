namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_EMPRESATYPE_2 {
        
        private CIFNIFTYPE cIF_NIF_EMPRESAField;
        
        private string cCCField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CIFNIFTYPE CIF_NIF_EMPRESA {
            get {
                return this.cIF_NIF_EMPRESAField;
            }
            set {
                this.cIF_NIF_EMPRESAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CCC {
            get {
                return this.cCCField;
            }
            set {
                this.cCCField = value;
            }
        }
    }
}
