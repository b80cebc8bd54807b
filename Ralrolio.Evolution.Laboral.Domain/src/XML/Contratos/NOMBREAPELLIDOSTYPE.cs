namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class NOMBREAPELLIDOSTYPE {
        
        private string nOMBREField;
        
        private string pRIMER_APELLIDOField;
        
        private string sEGUNDO_APELLIDOField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NOMBRE {
            get {
                return this.nOMBREField;
            }
            set {
                this.nOMBREField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PRIMER_APELLIDO {
            get {
                return this.pRIMER_APELLIDOField;
            }
            set {
                this.pRIMER_APELLIDOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SEGUNDO_APELLIDO {
            get {
                return this.sEGUNDO_APELLIDOField;
            }
            set {
                this.sEGUNDO_APELLIDOField = value;
            }
        }
    }
}
