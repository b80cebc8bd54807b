namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_COMUNICA_COPIA_BASICATYPE {
        
        private string tIPO_FIRMAField;
        
        private string tEXTO_COPIABASICAField;
        
        private string dOMIC_CENTRO_TRABAJOField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TIPO_FIRMA {
            get {
                return this.tIPO_FIRMAField;
            }
            set {
                this.tIPO_FIRMAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TEXTO_COPIABASICA {
            get {
                return this.tEXTO_COPIABASICAField;
            }
            set {
                this.tEXTO_COPIABASICAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DOMIC_CENTRO_TRABAJO {
            get {
                return this.dOMIC_CENTRO_TRABAJOField;
            }
            set {
                this.dOMIC_CENTRO_TRABAJOField = value;
            }
        }
    }
}
