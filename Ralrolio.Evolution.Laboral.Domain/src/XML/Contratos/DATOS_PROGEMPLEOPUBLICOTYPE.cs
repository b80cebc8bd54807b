namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_PROGEMPLEOPUBLICOTYPE {
        
        private string cORPORACION_LOCALField;
        
        private string aCTUACIONField;
        
        private string eJERCICIO_PRESUPUESTARIOField;
        
        private string gRUPOCOTIZACION_CORPORACIONLOCALField;
        
        private string nUMERO_EXPEDIENTE_PFEAField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CORPORACION_LOCAL {
            get {
                return this.cORPORACION_LOCALField;
            }
            set {
                this.cORPORACION_LOCALField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ACTUACION {
            get {
                return this.aCTUACIONField;
            }
            set {
                this.aCTUACIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EJERCICIO_PRESUPUESTARIO {
            get {
                return this.eJERCICIO_PRESUPUESTARIOField;
            }
            set {
                this.eJERCICIO_PRESUPUESTARIOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GRUPOCOTIZACION_CORPORACIONLOCAL {
            get {
                return this.gRUPOCOTIZACION_CORPORACIONLOCALField;
            }
            set {
                this.gRUPOCOTIZACION_CORPORACIONLOCALField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUMERO_EXPEDIENTE_PFEA {
            get {
                return this.nUMERO_EXPEDIENTE_PFEAField;
            }
            set {
                this.nUMERO_EXPEDIENTE_PFEAField = value;
            }
        }
    }
}
