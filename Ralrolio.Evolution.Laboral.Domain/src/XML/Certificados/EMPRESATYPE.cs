namespace Ralrolio.Evolution.Laboral.Domain.XML.Certificados {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class EMPRESATYPE {
        
        private string cIF_NIFField;
        
        private string cCCField;
        
        private string numero_EREField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CIF_NIF {
            get {
                return this.cIF_NIFField;
            }
            set {
                this.cIF_NIFField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Numero_ERE {
            get {
                return this.numero_EREField;
            }
            set {
                this.numero_EREField = value;
            }
        }
    }
}
