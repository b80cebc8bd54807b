namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_REDUCCION_RDL_1_2011TYPE {
        
        private string cODIGO_COLECTIVO_REDUCCIONField;
        
        private string pORCENTAJE_REDUCCIONField;
        
        private string pORCENTAJE_JORNADA_REDUCCIONField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CODIGO_COLECTIVO_REDUCCION {
            get {
                return this.cODIGO_COLECTIVO_REDUCCIONField;
            }
            set {
                this.cODIGO_COLECTIVO_REDUCCIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PORCENTAJE_REDUCCION {
            get {
                return this.pORCENTAJE_REDUCCIONField;
            }
            set {
                this.pORCENTAJE_REDUCCIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PORCENTAJE_JORNADA_REDUCCION {
            get {
                return this.pORCENTAJE_JORNADA_REDUCCIONField;
            }
            set {
                this.pORCENTAJE_JORNADA_REDUCCIONField = value;
            }
        }
    }
}
