namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_ET_CO_TYPE {
        
        private string cODIGO_ET_CO_TEField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CODIGO_ET_CO_TE {
            get {
                return this.cODIGO_ET_CO_TEField;
            }
            set {
                this.cODIGO_ET_CO_TEField = value;
            }
        }
    }
}
