namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.SolicitudTrabajadoresTramos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V110/SolicitudTrabajadoresTramos")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V110/SolicitudTrabajadoresTramos", IsNullable=false)]
    public partial class SolicitudTrabajadoresTramos {
        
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
