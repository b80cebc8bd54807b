namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.Calculos
{
    using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/Calculos")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/Calculos", IsNullable=false)]
    public class Peculiaridades {
        
        private Peculiaridad[] peculiaridadField;
        
        [System.Xml.Serialization.XmlElementAttribute("Peculiaridad")]
        public Peculiaridad[] Peculiaridad {
            get {
                return this.peculiaridadField;
            }
            set {
                this.peculiaridadField = value;
            }
        }
    }
}
