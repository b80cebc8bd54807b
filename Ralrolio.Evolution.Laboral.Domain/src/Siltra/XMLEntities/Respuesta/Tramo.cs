namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Respuesta {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Tramo {
        
        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha fechaDesdeAltaField;

        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha fechaHastaAltaField;

        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha fechaDesdeField;

        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha fechaHastaField;

        private object[] itemsField;

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha FechaDesdeAlta {
            get {
                return this.fechaDesdeAltaField;
            }
            set {
                this.fechaDesdeAltaField = value;
            }
        }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha FechaHastaAlta {
            get {
                return this.fechaHastaAltaField;
            }
            set {
                this.fechaHastaAltaField = value;
            }
        }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha FechaDesde {
            get {
                return this.fechaDesdeField;
            }
            set {
                this.fechaDesdeField = value;
            }
        }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha FechaHasta {
            get {
                return this.fechaHastaField;
            }
            set {
                this.fechaHastaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DatosTramo", typeof(DatosTramo))]
        [System.Xml.Serialization.XmlElementAttribute("Errores", typeof(Errores))]
        [System.Xml.Serialization.XmlElementAttribute("MarcaBorrado", typeof(MarcaBorrado))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
}
