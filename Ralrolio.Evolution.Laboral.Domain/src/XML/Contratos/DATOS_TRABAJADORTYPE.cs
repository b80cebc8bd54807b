namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_TRABAJADORTYPE {
        
        private string iDENTIFICADORPFISICAField;
        
        private NOMBREAPELLIDOSTYPE nOMBRE_APELLIDOSField;
        
        private string sEXOField;
        
        private string fECHA_NACIMIENTOField;
        
        private string nACIONALIDADField;
        
        private string mUNICIPIO_RESIDENCIAField;
        
        private string pAIS_RESIDENCIAField;
        
        private string nUMERO_SEGURIDAD_SOCIALField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IDENTIFICADORPFISICA {
            get {
                return this.iDENTIFICADORPFISICAField;
            }
            set {
                this.iDENTIFICADORPFISICAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NOMBREAPELLIDOSTYPE NOMBRE_APELLIDOS {
            get {
                return this.nOMBRE_APELLIDOSField;
            }
            set {
                this.nOMBRE_APELLIDOSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SEXO {
            get {
                return this.sEXOField;
            }
            set {
                this.sEXOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_NACIMIENTO {
            get {
                return this.fECHA_NACIMIENTOField;
            }
            set {
                this.fECHA_NACIMIENTOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NACIONALIDAD {
            get {
                return this.nACIONALIDADField;
            }
            set {
                this.nACIONALIDADField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MUNICIPIO_RESIDENCIA {
            get {
                return this.mUNICIPIO_RESIDENCIAField;
            }
            set {
                this.mUNICIPIO_RESIDENCIAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PAIS_RESIDENCIA {
            get {
                return this.pAIS_RESIDENCIAField;
            }
            set {
                this.pAIS_RESIDENCIAField = value;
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
    }
}
