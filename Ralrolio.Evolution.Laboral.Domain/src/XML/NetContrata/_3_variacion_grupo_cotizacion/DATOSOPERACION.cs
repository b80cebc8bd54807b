namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._3_variacion_grupo_cotizacion {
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
        
        private string nUMERO_AFILIACIONField;
        
        private string nUEVO_GRUPOField;
        
        private string fECHA_SITUACIONField;
        
        private string iCOTIZMENSUALField;
        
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
        public string NUMERO_AFILIACION {
            get {
                return this.nUMERO_AFILIACIONField;
            }
            set {
                this.nUMERO_AFILIACIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUEVO_GRUPO {
            get {
                return this.nUEVO_GRUPOField;
            }
            set {
                this.nUEVO_GRUPOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_SITUACION {
            get {
                return this.fECHA_SITUACIONField;
            }
            set {
                this.fECHA_SITUACIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ICOTIZMENSUAL {
            get {
                return this.iCOTIZMENSUALField;
            }
            set {
                this.iCOTIZMENSUALField = value;
            }
        }
    }
}
