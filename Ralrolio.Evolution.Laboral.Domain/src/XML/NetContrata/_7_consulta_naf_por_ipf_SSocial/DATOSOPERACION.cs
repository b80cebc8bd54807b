namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._7_consulta_naf_por_ipf_SSocial {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class DATOSOPERACION {
        
        private string pRIMER_APELLIDOField;
        
        private string sEGUNDO_APELLIDOField;
        
        private string nUMERO_DOCUMENTOField;
        
        private Ralrolio.Evolution.Laboral.Domain.XML.NetContrata.DOC_TYPE tIPO_DOCUMENTOField;
        
        private string uSOLIBRE_EMPRESAField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUMERO_DOCUMENTO {
            get {
                return this.nUMERO_DOCUMENTOField;
            }
            set {
                this.nUMERO_DOCUMENTOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ralrolio.Evolution.Laboral.Domain.XML.NetContrata.DOC_TYPE TIPO_DOCUMENTO {
            get {
                return this.tIPO_DOCUMENTOField;
            }
            set {
                this.tIPO_DOCUMENTOField = value;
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
