namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.TrabajadoresTramos {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/TrabajadoresTramos")]
    [System.Xml.Serialization.XmlRootAttribute("Ipf", Namespace="http://www.seg-social.es/creta/esquemas/V100/TrabajadoresTramos", IsNullable=false)]
    public class TIpf {
        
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
