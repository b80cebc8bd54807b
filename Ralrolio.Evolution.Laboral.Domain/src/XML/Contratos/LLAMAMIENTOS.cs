namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LLAMAMIENTOS {
        
        private LLAMAMIENTOTIPOTYPE[] lLAMAMIENTO_TIPOField;
        
        [System.Xml.Serialization.XmlElementAttribute("LLAMAMIENTO_TIPO", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LLAMAMIENTOTIPOTYPE[] LLAMAMIENTO_TIPO {
            get {
                return this.lLAMAMIENTO_TIPOField;
            }
            set {
                this.lLAMAMIENTO_TIPOField = value;
            }
        }
    }
}
