namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PRORROGAS {
        
        private PRORROGATIPOTYPE[] pRORROGA_TIPOField;
        
        [System.Xml.Serialization.XmlElementAttribute("PRORROGA_TIPO", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PRORROGATIPOTYPE[] PRORROGA_TIPO {
            get {
                return this.pRORROGA_TIPOField;
            }
            set {
                this.pRORROGA_TIPOField = value;
            }
        }
    }
}
