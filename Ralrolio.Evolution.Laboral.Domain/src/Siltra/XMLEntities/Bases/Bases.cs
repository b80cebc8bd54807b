namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Bases {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V130/Bases")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V130/Bases", IsNullable=false)]
    public partial class Bases {
        
        private string autorizadoField;
        
        private string referenciaExternaField;
        
        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.IndicadorRectificacion indicadorRectificacionField;
        
        private bool indicadorRectificacionSpecifiedField;
        
        private Liquidacion[] liquidacionField;
        
        public string Autorizado {
            get {
                return this.autorizadoField;
            }
            set {
                this.autorizadoField = value;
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
                return this.indicadorRectificacionSpecifiedField;
            }
            set {
                this.indicadorRectificacionSpecifiedField = value;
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
