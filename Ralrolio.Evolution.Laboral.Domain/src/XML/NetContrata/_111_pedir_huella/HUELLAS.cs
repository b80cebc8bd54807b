namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._111_pedir_huella {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class HUELLAS {
        
        private HUELLA_TIPO[] hUELLA_TIPOField;
        
        [System.Xml.Serialization.XmlElementAttribute("HUELLA_TIPO", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public HUELLA_TIPO[] HUELLA_TIPO {
            get {
                return this.hUELLA_TIPOField;
            }
            set {
                this.hUELLA_TIPOField = value;
            }
        }
    }
}
