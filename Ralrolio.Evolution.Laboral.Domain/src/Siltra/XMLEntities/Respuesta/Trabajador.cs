namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Respuesta {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Trabajador {
        
        private string nafField;

        private Errores erroresField;

        private Tramo[] tramosField;

        public string Naf {
            get {
                return this.nafField;
            }
            set {
                this.nafField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Errores", typeof(Errores))]
        public Errores Errores {
            get {
                return this.erroresField;
            }
            set {
                this.erroresField = value;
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
