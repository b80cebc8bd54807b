namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_HORASTYPE {
        
        private string hORAS_TOTALField;
        
        private string pORCENTAJE_HORASField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HORAS_TOTAL {
            get {
                return this.hORAS_TOTALField;
            }
            set {
                this.hORAS_TOTALField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PORCENTAJE_HORAS {
            get {
                return this.pORCENTAJE_HORASField;
            }
            set {
                this.pORCENTAJE_HORASField = value;
            }
        }
    }
}
