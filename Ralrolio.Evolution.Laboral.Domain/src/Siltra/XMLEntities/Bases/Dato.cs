namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Bases {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V130/Bases")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V130/Bases", IsNullable=false)]
    public partial class Dato {
        
        private string codigoField;
        
        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.TipoDato tipoDatoField;
        
        private string valorField;
        
        public string Codigo {
            get {
                return this.codigoField;
            }
            set {
                this.codigoField = value;
            }
        }
        
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.TipoDato TipoDato {
            get {
                return this.tipoDatoField;
            }
            set {
                this.tipoDatoField = value;
            }
        }
        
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
