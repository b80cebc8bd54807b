namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._28_cambio_de_ocupacion_at {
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
        
        private string nUMERO_DOCUMENTOField;
        
        private DOC_TYPE tIPO_DOCUMENTOField;
        
        private string nUMERO_SEGURIDAD_SOCIALField;
        
        private DATOSOPERACIONDATOS_ALTA_AFILIACION dATOS_ALTA_AFILIACIONField;
        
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
        public string NUMERO_DOCUMENTO {
            get {
                return this.nUMERO_DOCUMENTOField;
            }
            set {
                this.nUMERO_DOCUMENTOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DOC_TYPE TIPO_DOCUMENTO {
            get {
                return this.tIPO_DOCUMENTOField;
            }
            set {
                this.tIPO_DOCUMENTOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUMERO_SEGURIDAD_SOCIAL {
            get {
                return this.nUMERO_SEGURIDAD_SOCIALField;
            }
            set {
                this.nUMERO_SEGURIDAD_SOCIALField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOSOPERACIONDATOS_ALTA_AFILIACION DATOS_ALTA_AFILIACION {
            get {
                return this.dATOS_ALTA_AFILIACIONField;
            }
            set {
                this.dATOS_ALTA_AFILIACIONField = value;
            }
        }
    }
}
