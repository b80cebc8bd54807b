namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Bases {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Dato {
        
        private string codigoField;
        
        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.TipoDato tipoDatoField;
        
        private string valorField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Codigo {
            get {
                return this.codigoField;
            }
            set {
                this.codigoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.TipoDato TipoDato {
            get {
                return this.tipoDatoField;
            }
            set {
                this.tipoDatoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Valor {
            get {
                return this.valorField;
            }
            set {
                this.valorField = value;
            }
        }
    }
}
