namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Respuesta {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Tramos {
        
        private Tramo[] tramoField;

        [System.Xml.Serialization.XmlElementAttribute("Tramo")]
        public Tramo[] Tramo {
            get {
                return this.tramoField;
            }
            set {
                this.tramoField = value;
            }
        }
    }
}
