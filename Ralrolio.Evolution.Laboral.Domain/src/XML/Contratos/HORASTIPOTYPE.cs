namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class HORASTIPOTYPE {
        
        private DATOS_IDENTIFICACIONTYPE dATOS_IDENTIFICACIONField;
        
        private DATOS_HORASTYPE dATOS_HORASField;
        
        private DATOS_USOLIBRE_EMPRESATYPE dATOS_USOLIBRE_EMPRESAField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_IDENTIFICACIONTYPE DATOS_IDENTIFICACION {
            get {
                return this.dATOS_IDENTIFICACIONField;
            }
            set {
                this.dATOS_IDENTIFICACIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_HORASTYPE DATOS_HORAS {
            get {
                return this.dATOS_HORASField;
            }
            set {
                this.dATOS_HORASField = value;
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
