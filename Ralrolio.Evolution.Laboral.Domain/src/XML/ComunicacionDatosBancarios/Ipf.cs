namespace Ralrolio.Evolution.Laboral.Domain.XML.ComunicacionDatosBancarios {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/ComunicacionDatosBancarios")]
    public partial class Ipf {
        
        private string tipoIpfField;
        
        private string numeroIpfField;
        
        public string TipoIpf {
            get {
                return this.tipoIpfField;
            }
            set {
                this.tipoIpfField = value;
            }
        }
        
        public string NumeroIpf {
            get {
                return this.numeroIpfField;
            }
            set {
                this.numeroIpfField = value;
            }
        }
    }
}
