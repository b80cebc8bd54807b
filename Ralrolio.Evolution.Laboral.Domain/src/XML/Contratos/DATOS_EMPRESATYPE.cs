namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_EMPRESATYPE {
        
        private CIFNIFTYPE cIF_NIF_EMPRESAField;
        
        private string cODIGO_CUENTA_COTIZACIONField;
        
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
        public string CODIGO_CUENTA_COTIZACION {
            get {
                return this.cODIGO_CUENTA_COTIZACIONField;
            }
            set {
                this.cODIGO_CUENTA_COTIZACIONField = value;
            }
        }
    }
}
