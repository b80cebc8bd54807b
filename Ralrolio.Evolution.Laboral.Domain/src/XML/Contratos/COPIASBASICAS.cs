namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class COPIASBASICAS {
        
        private COPIABASICA_TIPOTYPE[] cOPIABASICA_TIPOField;
        
        [System.Xml.Serialization.XmlElementAttribute("COPIABASICA_TIPO", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public COPIABASICA_TIPOTYPE[] COPIABASICA_TIPO {
            get {
                return this.cOPIABASICA_TIPOField;
            }
            set {
                this.cOPIABASICA_TIPOField = value;
            }
        }
    }
}
