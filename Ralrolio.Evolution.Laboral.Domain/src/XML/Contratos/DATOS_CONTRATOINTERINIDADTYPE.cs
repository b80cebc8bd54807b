namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_CONTRATOINTERINIDADTYPE {
        
        private string cAUSA_INTERINIDADField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CAUSA_INTERINIDAD {
            get {
                return this.cAUSA_INTERINIDADField;
            }
            set {
                this.cAUSA_INTERINIDADField = value;
            }
        }
    }
}
