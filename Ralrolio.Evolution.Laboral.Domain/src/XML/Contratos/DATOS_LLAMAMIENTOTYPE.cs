namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_LLAMAMIENTOTYPE {
        
        private string fECHA_INICIOField;
        
        private string fECHA_FINField;
        
        private string cLAVE_CONTRATO_TRANSField;
        
        private string iND_INCORPORA_ACTIVIDADField;
        
        private string cODIGO_OCUPACIONField;
        
        private string nIVEL_FORMATIVOField;
        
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
        public string FECHA_FIN {
            get {
                return this.fECHA_FINField;
            }
            set {
                this.fECHA_FINField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CLAVE_CONTRATO_TRANS {
            get {
                return this.cLAVE_CONTRATO_TRANSField;
            }
            set {
                this.cLAVE_CONTRATO_TRANSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_INCORPORA_ACTIVIDAD {
            get {
                return this.iND_INCORPORA_ACTIVIDADField;
            }
            set {
                this.iND_INCORPORA_ACTIVIDADField = value;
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
        public string NIVEL_FORMATIVO {
            get {
                return this.nIVEL_FORMATIVOField;
            }
            set {
                this.nIVEL_FORMATIVOField = value;
            }
        }
    }
}
