namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_COPIABASICATYPE {
        
        private string iND_CONTRATO_ALTA_DIRECCIONField;
        
        private string iND_CONTRATO_ESCRITOField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_CONTRATO_ALTA_DIRECCION {
            get {
                return this.iND_CONTRATO_ALTA_DIRECCIONField;
            }
            set {
                this.iND_CONTRATO_ALTA_DIRECCIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_CONTRATO_ESCRITO {
            get {
                return this.iND_CONTRATO_ESCRITOField;
            }
            set {
                this.iND_CONTRATO_ESCRITOField = value;
            }
        }
    }
}
