namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._81_informe_vida_laboral_ccc {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class DATOSOPERACION {
        
        private string eMPRESA_CCCField;
        
        private string dESDEField;
        
        private string hASTAField;
        
        private string uSOLIBRE_EMPRESAField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EMPRESA_CCC {
            get {
                return this.eMPRESA_CCCField;
            }
            set {
                this.eMPRESA_CCCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DESDE {
            get {
                return this.dESDEField;
            }
            set {
                this.dESDEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HASTA {
            get {
                return this.hASTAField;
            }
            set {
                this.hASTAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string USOLIBRE_EMPRESA {
            get {
                return this.uSOLIBRE_EMPRESAField;
            }
            set {
                this.uSOLIBRE_EMPRESAField = value;
            }
        }
    }
}
