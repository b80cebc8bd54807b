namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._9_certificado_situacion_cotizacion_empresa {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class DATOSOPERACION {
        
        private string nUMERO_SEGURIDAD_SOCIAL_CCCField;
        
        private string uSOLIBRE_EMPRESAField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUMERO_SEGURIDAD_SOCIAL_CCC {
            get {
                return this.nUMERO_SEGURIDAD_SOCIAL_CCCField;
            }
            set {
                this.nUMERO_SEGURIDAD_SOCIAL_CCCField = value;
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
