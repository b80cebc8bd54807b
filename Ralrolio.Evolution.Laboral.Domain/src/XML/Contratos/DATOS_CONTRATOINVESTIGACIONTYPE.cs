namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_CONTRATOINVESTIGACIONTYPE {
        
        private string iND_EMPLEADORField;
        
        private string iND_TRABAJADORField;
        
        private string iND_RD63_2006Field;
        
        private string iND_CONTRATO_PREDOCTORALField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_EMPLEADOR {
            get {
                return this.iND_EMPLEADORField;
            }
            set {
                this.iND_EMPLEADORField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_TRABAJADOR {
            get {
                return this.iND_TRABAJADORField;
            }
            set {
                this.iND_TRABAJADORField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_RD63_2006 {
            get {
                return this.iND_RD63_2006Field;
            }
            set {
                this.iND_RD63_2006Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_CONTRATO_PREDOCTORAL {
            get {
                return this.iND_CONTRATO_PREDOCTORALField;
            }
            set {
                this.iND_CONTRATO_PREDOCTORALField = value;
            }
        }
    }
}
