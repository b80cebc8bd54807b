namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._29_anotacion_convenio_colectivo_trabajador {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DATOSOPERACION {
        
        private string eMPRESA_CCCField;
        
        private string dESDEField;
        
        private string hASTAField;
        
        private string cONVENIOField;
        
        private string uSOLIBRE_EMPRESAField;
        
        private string nUMERO_AFILIACIONField;
        
        private DOC_TYPE tIPO_DOCUMENTOField;
        
        private string nUMERO_DOCUMENTOField;
        
        private ALTA_MODIFICACION_ELIMINACION_TYPE mOVIMIENTOField;
        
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
        public string CONVENIO {
            get {
                return this.cONVENIOField;
            }
            set {
                this.cONVENIOField = value;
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
        public DOC_TYPE TIPO_DOCUMENTO {
            get {
                return this.tIPO_DOCUMENTOField;
            }
            set {
                this.tIPO_DOCUMENTOField = value;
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
        public ALTA_MODIFICACION_ELIMINACION_TYPE MOVIMIENTO {
            get {
                return this.mOVIMIENTOField;
            }
            set {
                this.mOVIMIENTOField = value;
            }
        }
    }
}
