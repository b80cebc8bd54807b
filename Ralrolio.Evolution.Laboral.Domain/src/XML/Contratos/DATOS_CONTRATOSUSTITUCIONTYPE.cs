namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_CONTRATOSUSTITUCIONTYPE {
        
        private string cAUSA_SUSTITUCIONField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CAUSA_SUSTITUCION {
            get {
                return this.cAUSA_SUSTITUCIONField;
            }
            set {
                this.cAUSA_SUSTITUCIONField = value;
            }
        }
    }
}
