namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.TrabajadoresTramos {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/TrabajadoresTramos")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/TrabajadoresTramos", IsNullable=false)]
    public class TrabajadoresTramos {
        
        private string autorizadoField;

        private string referenciaExternaField;

        private Liquidacion liquidacionField;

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

        public Liquidacion Liquidacion {
            get {
                return this.liquidacionField;
            }
            set {
                this.liquidacionField = value;
            }
        }
    }
}
