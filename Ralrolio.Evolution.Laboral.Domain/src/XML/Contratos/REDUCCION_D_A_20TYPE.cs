namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class REDUCCION_D_A_20TYPE {
        
        private string cOLECTIVO_REDUCCION_DA20Field;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string COLECTIVO_REDUCCION_DA20 {
            get {
                return this.cOLECTIVO_REDUCCION_DA20Field;
            }
            set {
                this.cOLECTIVO_REDUCCION_DA20Field = value;
            }
        }
    }
}
