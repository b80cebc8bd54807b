namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_IDENTIFICACIONTYPE {
        
        private string cLAVE_CONTRATOField;
        
        private CIFNIFTYPE cIF_NIF_EMPRESAField;
        
        private string iDENTIFICADORPFISICAField;
        
        private string fECHA_INICIO_CTOField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CLAVE_CONTRATO {
            get {
                return this.cLAVE_CONTRATOField;
            }
            set {
                this.cLAVE_CONTRATOField = value;
            }
        }
        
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
        public string IDENTIFICADORPFISICA {
            get {
                return this.iDENTIFICADORPFISICAField;
            }
            set {
                this.iDENTIFICADORPFISICAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_INICIO_CTO {
            get {
                return this.fECHA_INICIO_CTOField;
            }
            set {
                this.fECHA_INICIO_CTOField = value;
            }
        }
    }
}
