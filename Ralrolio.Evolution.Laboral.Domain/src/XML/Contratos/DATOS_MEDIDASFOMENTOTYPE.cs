namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_MEDIDASFOMENTOTYPE {
        
        private string iND_COSTE_DESPIDOField;
        
        private string cODIGO_COLECTIVO_DESPIDOField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_COSTE_DESPIDO {
            get {
                return this.iND_COSTE_DESPIDOField;
            }
            set {
                this.iND_COSTE_DESPIDOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CODIGO_COLECTIVO_DESPIDO {
            get {
                return this.cODIGO_COLECTIVO_DESPIDOField;
            }
            set {
                this.cODIGO_COLECTIVO_DESPIDOField = value;
            }
        }
    }
}
