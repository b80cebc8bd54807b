namespace Ralrolio.Evolution.Laboral.Domain.XML.ComunicacionDatosBancarios {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/ComunicacionDatosBancarios")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/ComunicacionDatosBancarios", IsNullable=false)]
    public partial class Titular {
        
        private string nombreTitularField;
        
        private Ipf ipfTitularField;
        
        public string NombreTitular {
            get {
                return this.nombreTitularField;
            }
            set {
                this.nombreTitularField = value;
            }
        }
        
        public Ipf IpfTitular {
            get {
                return this.ipfTitularField;
            }
            set {
                this.ipfTitularField = value;
            }
        }
    }
}
