namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_RDL_GARANTIA_JUVENILTYPE {
        
        private string gARANTIA_JUVENILField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GARANTIA_JUVENIL {
            get {
                return this.gARANTIA_JUVENILField;
            }
            set {
                this.gARANTIA_JUVENILField = value;
            }
        }
    }
}
