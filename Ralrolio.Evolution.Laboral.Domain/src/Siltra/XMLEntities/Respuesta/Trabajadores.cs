namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Respuesta {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Trabajadores {
        
        private Trabajador[] trabajadorField;

        [System.Xml.Serialization.XmlElementAttribute("Trabajador")]
        public Trabajador[] Trabajador {
            get {
                return this.trabajadorField;
            }
            set {
                this.trabajadorField = value;
            }
        }
    }
}
