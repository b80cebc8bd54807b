namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LLAMAMIENTOTIPOTYPE {
        
        private DATOS_EMPRESATYPE_2 dATOS_EMPRESAField;
        
        private DATOS_TRABAJADORTYPE dATOS_TRABAJADORField;
        
        private DATOS_LLAMAMIENTOTYPE dATOS_LLAMAMIENTOField;
        
        private DATOS_ETT_TYPE dATOS_ETTField;
        
        private DATOS_USOLIBRE_EMPRESATYPE dATOS_USOLIBRE_EMPRESAField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_EMPRESATYPE_2 DATOS_EMPRESA {
            get {
                return this.dATOS_EMPRESAField;
            }
            set {
                this.dATOS_EMPRESAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_TRABAJADORTYPE DATOS_TRABAJADOR {
            get {
                return this.dATOS_TRABAJADORField;
            }
            set {
                this.dATOS_TRABAJADORField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_LLAMAMIENTOTYPE DATOS_LLAMAMIENTO {
            get {
                return this.dATOS_LLAMAMIENTOField;
            }
            set {
                this.dATOS_LLAMAMIENTOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_ETT_TYPE DATOS_ETT {
            get {
                return this.dATOS_ETTField;
            }
            set {
                this.dATOS_ETTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_USOLIBRE_EMPRESATYPE DATOS_USOLIBRE_EMPRESA {
            get {
                return this.dATOS_USOLIBRE_EMPRESAField;
            }
            set {
                this.dATOS_USOLIBRE_EMPRESAField = value;
            }
        }
    }
}
