namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Bases {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V130/Bases")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V130/Bases", IsNullable=false)]
    public partial class Tramo {
        
        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha fechaDesdeField;
        
        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha fechaHastaField;
        
        private object itemField;
        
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
        [System.Xml.Serialization.XmlElementAttribute("MarcaBorrado", typeof(MarcaBorrado))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}
