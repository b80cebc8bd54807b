namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.TrabajadoresTramos {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/TrabajadoresTramos")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/TrabajadoresTramos", IsNullable=false)]
    public class DatoSolicitado {
        
        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.TipoDato tipoDatoField;

        private string codigoField;

        private IndicadorObligatoriedad indicadorObligatoriedadField;

        private string valorField;

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.TipoDato TipoDato {
            get {
                return this.tipoDatoField;
            }
            set {
                this.tipoDatoField = value;
            }
        }

        public string Codigo {
            get {
                return this.codigoField;
            }
            set {
                this.codigoField = value;
            }
        }

        public IndicadorObligatoriedad IndicadorObligatoriedad {
            get {
                return this.indicadorObligatoriedadField;
            }
            set {
                this.indicadorObligatoriedadField = value;
            }
        }

        public string Valor {
            get {
                return this.valorField;
            }
            set {
                this.valorField = value;
            }
        }
    }
}
