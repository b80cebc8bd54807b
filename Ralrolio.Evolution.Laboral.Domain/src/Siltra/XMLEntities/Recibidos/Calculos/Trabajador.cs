namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.Calculos
{
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/Calculos")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/Calculos", IsNullable=false)]
    public class Trabajador {
        
        private string nafField;
        
        private TIpf ipfField;
        
        private string cafField;
        
        private Tramo[] tramosField;
        
        public string Naf {
            get {
                return this.nafField;
            }
            set {
                this.nafField = value;
            }
        }
        
        public TIpf Ipf {
            get {
                return this.ipfField;
            }
            set {
                this.ipfField = value;
            }
        }
        
        public string Caf {
            get {
                return this.cafField;
            }
            set {
                this.cafField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Tramo", IsNullable=false)]
        public Tramo[] Tramos {
            get {
                return this.tramosField;
            }
            set {
                this.tramosField = value;
            }
        }
    }
}
