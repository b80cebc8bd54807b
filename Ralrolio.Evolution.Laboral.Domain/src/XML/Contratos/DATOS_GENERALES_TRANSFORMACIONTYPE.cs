namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_GENERALES_TRANSFORMACIONTYPE {
        
        private string fECHA_INICIOField;
        
        private string iNDICADOR_DISCONTINUIDADField;
        
        private string fECHA_TERMINO_REALField;
        
        private string cODIGO_OCUPACIONField;
        
        private string nACIONALIDAD_CTField;
        
        private string mUNICIPIO_CTField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_INICIO {
            get {
                return this.fECHA_INICIOField;
            }
            set {
                this.fECHA_INICIOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INDICADOR_DISCONTINUIDAD {
            get {
                return this.iNDICADOR_DISCONTINUIDADField;
            }
            set {
                this.iNDICADOR_DISCONTINUIDADField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_TERMINO_REAL {
            get {
                return this.fECHA_TERMINO_REALField;
            }
            set {
                this.fECHA_TERMINO_REALField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CODIGO_OCUPACION {
            get {
                return this.cODIGO_OCUPACIONField;
            }
            set {
                this.cODIGO_OCUPACIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NACIONALIDAD_CT {
            get {
                return this.nACIONALIDAD_CTField;
            }
            set {
                this.nACIONALIDAD_CTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MUNICIPIO_CT {
            get {
                return this.mUNICIPIO_CTField;
            }
            set {
                this.mUNICIPIO_CTField = value;
            }
        }
    }
}
