namespace Ralrolio.Evolution.Laboral.Domain.XML.ComunicacionDatosBancarios {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/ComunicacionDatosBancarios")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/ComunicacionDatosBancarios", IsNullable=false)]
    public partial class ComunicacionDatosBancarios {
        
        private string autorizadoField;
        
        private string referenciaExternaField;
        
        private AccionDatosBancarios[] accionDatosBancariosField;
        
        public string Autorizado {
            get {
                return this.autorizadoField;
            }
            set {
                this.autorizadoField = value;
            }
        }
        
        public string ReferenciaExterna {
            get {
                return this.referenciaExternaField;
            }
            set {
                this.referenciaExternaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AccionDatosBancarios")]
        public AccionDatosBancarios[] AccionDatosBancarios {
            get {
                return this.accionDatosBancariosField;
            }
            set {
                this.accionDatosBancariosField = value;
            }
        }
    }
}
