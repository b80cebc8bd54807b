namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PRORROGATIPOTYPE {
        
        private DATOS_EMPRESATYPE_2 dATOS_EMPRESAField;
        
        private DATOS_CONTRATOTYPE dATOS_CONTRATOField;
        
        private DATOS_GENERALESPRORROGATYPE dATOS_GENERALES_PRORROGAField;
        
        private DATOS_ADICIONALES_PRORROGATYPE dATOS_ADICIONALES_PRORROGAField;
        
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
        public DATOS_CONTRATOTYPE DATOS_CONTRATO {
            get {
                return this.dATOS_CONTRATOField;
            }
            set {
                this.dATOS_CONTRATOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_GENERALESPRORROGATYPE DATOS_GENERALES_PRORROGA {
            get {
                return this.dATOS_GENERALES_PRORROGAField;
            }
            set {
                this.dATOS_GENERALES_PRORROGAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_ADICIONALES_PRORROGATYPE DATOS_ADICIONALES_PRORROGA {
            get {
                return this.dATOS_ADICIONALES_PRORROGAField;
            }
            set {
                this.dATOS_ADICIONALES_PRORROGAField = value;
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
