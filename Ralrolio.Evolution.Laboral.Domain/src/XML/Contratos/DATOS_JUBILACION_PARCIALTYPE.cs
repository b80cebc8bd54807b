namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_JUBILACION_PARCIALTYPE {
        
        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("ANTICIPA_JUBILACION", typeof(ANTICIPA_JUBILACIONTYPE), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("NO_ANTICIPA_JUBILACION", typeof(NO_ANTICIPA_JUBILACIONTYPE), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ANTICIPA_JUBILACIONTYPE {
        
        private string pORCENTAJE_JUBILACION_1Field;
        
        private string pORCENTAJE_JUBILACION_2Field;
        
        private string pORCENTAJE_JUBILACION_3Field;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PORCENTAJE_JUBILACION_1 {
            get {
                return this.pORCENTAJE_JUBILACION_1Field;
            }
            set {
                this.pORCENTAJE_JUBILACION_1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PORCENTAJE_JUBILACION_2 {
            get {
                return this.pORCENTAJE_JUBILACION_2Field;
            }
            set {
                this.pORCENTAJE_JUBILACION_2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PORCENTAJE_JUBILACION_3 {
            get {
                return this.pORCENTAJE_JUBILACION_3Field;
            }
            set {
                this.pORCENTAJE_JUBILACION_3Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class NO_ANTICIPA_JUBILACIONTYPE {
        
        private string pORCENTAJE_JUBILACION_PARCIALField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PORCENTAJE_JUBILACION_PARCIAL {
            get {
                return this.pORCENTAJE_JUBILACION_PARCIALField;
            }
            set {
                this.pORCENTAJE_JUBILACION_PARCIALField = value;
            }
        }
    }
}
