namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._32_informe_datos_cotizacion_relacion_laboral {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DATOSOPERACION {
        
        private string eMPRESA_CCCField;
        
        private string eMPRESA_CIFField;
        
        private string uSOLIBRE_EMPRESAField;
        
        private string nUMERO_AFILIACIONField;
        
        private string dESDEField;
        
        private string hASTAField;
        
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
        public string EMPRESA_CIF {
            get {
                return this.eMPRESA_CIFField;
            }
            set {
                this.eMPRESA_CIFField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUMERO_AFILIACION {
            get {
                return this.nUMERO_AFILIACIONField;
            }
            set {
                this.nUMERO_AFILIACIONField = value;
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
    }
}
