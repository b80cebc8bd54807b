namespace Ralrolio.Evolution.Laboral.Domain.XML.ComunicacionDatosBancarios {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/ComunicacionDatosBancarios")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/ComunicacionDatosBancarios", IsNullable=false)]
    public partial class DatosBancarios {
        
        private string iBANField;
        
        private Titular titularField;
        
        public string IBAN {
            get {
                return this.iBANField;
            }
            set {
                this.iBANField = value;
            }
        }
        
        public Titular Titular {
            get {
                return this.titularField;
            }
            set {
                this.titularField = value;
            }
        }
    }
}
