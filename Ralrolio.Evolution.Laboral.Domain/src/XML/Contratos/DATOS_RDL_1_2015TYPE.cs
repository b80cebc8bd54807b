namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_RDL_1_2015TYPE {
        
        private string cODIGO_COLECTIVO_REDUCCIONField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CODIGO_COLECTIVO_REDUCCION {
            get {
                return this.cODIGO_COLECTIVO_REDUCCIONField;
            }
            set {
                this.cODIGO_COLECTIVO_REDUCCIONField = value;
            }
        }
    }
}
