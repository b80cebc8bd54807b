namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.SolicitudCalculos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/SolicitudCalculos")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/SolicitudCalculos", IsNullable=false)]
    public partial class SolicitudCalculos {
        
        private string autorizadoField;
        
        private string referenciaExternaField;
        
        private Liquidacion[] liquidacionField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("Liquidacion")]
        public Liquidacion[] Liquidacion {
            get {
                return this.liquidacionField;
            }
            set {
                this.liquidacionField = value;
            }
        }
    }
}
