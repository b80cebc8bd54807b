namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Respuesta {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/Respuesta")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/Respuesta", IsNullable=false)]
    public class Respuesta {
        
        private string autorizadoField;

        private string codigoEnvioField;

        private string referenciaExternaField;

        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.IndicadorRectificacion indicadorRectificacionField;

        private bool indicadorRectificacionFieldSpecified;

        private Errores erroresField;

        private Liquidacion[] liquidacionField;

        public string Autorizado {
            get {
                return this.autorizadoField;
            }
            set {
                this.autorizadoField = value;
            }
        }

        public string CodigoEnvio {
            get {
                return this.codigoEnvioField;
            }
            set {
                this.codigoEnvioField = value;
            }
        }

        public string ReferenciaExterna {
            get {
                return this.referenciaExternaField;
            }
            set {
                this.referenciaExternaField = value;
            }
        }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.IndicadorRectificacion IndicadorRectificacion {
            get {
                return this.indicadorRectificacionField;
            }
            set {
                this.indicadorRectificacionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IndicadorRectificacionSpecified {
            get {
                return this.indicadorRectificacionFieldSpecified;
            }
            set {
                this.indicadorRectificacionFieldSpecified = value;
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

        [System.Xml.Serialization.XmlElementAttribute("Liquidacion")]
        public Liquidacion[] Liquidacion {
            get {
                return this.liquidacionField;
            }
            set {
                this.liquidacionField = value;
            }
        }
    }
}
