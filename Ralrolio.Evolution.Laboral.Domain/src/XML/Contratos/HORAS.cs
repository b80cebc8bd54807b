namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class HORAS {
        
        private HORASTIPOTYPE[] hORAS_TIPOField;
        
        [System.Xml.Serialization.XmlElementAttribute("HORAS_TIPO", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public HORASTIPOTYPE[] HORAS_TIPO {
            get {
                return this.hORAS_TIPOField;
            }
            set {
                this.hORAS_TIPOField = value;
            }
        }
    }
}
