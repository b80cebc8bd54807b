namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.TrabajadoresTramos {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/TrabajadoresTramos")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/TrabajadoresTramos", IsNullable=false)]
    public class Peculiaridades {
        
        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Peculiaridad[] peculiaridadField;

        [System.Xml.Serialization.XmlElementAttribute("Peculiaridad")]
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Peculiaridad[] Peculiaridad {
            get {
                return this.peculiaridadField;
            }
            set {
                this.peculiaridadField = value;
            }
        }
    }
}
