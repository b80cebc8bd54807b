namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_EXCLUSIONSOCIALTYPE {
        
        private string mODALIDAD_EXCLUSIONField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MODALIDAD_EXCLUSION {
            get {
                return this.mODALIDAD_EXCLUSIONField;
            }
            set {
                this.mODALIDAD_EXCLUSIONField = value;
            }
        }
    }
}
