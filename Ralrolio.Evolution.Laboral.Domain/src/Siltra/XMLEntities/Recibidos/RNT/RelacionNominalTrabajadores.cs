namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RNT {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/RelacionNominalTrabajadores")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/RelacionNominalTrabajadores", IsNullable=false)]
    public partial class RelacionNominalTrabajadores {
        
        private string autorizadoField;
        
        private Liquidacion liquidacionField;
        
        public string Autorizado {
            get {
                return this.autorizadoField;
            }
            set {
                this.autorizadoField = value;
            }
        }
        
        public Liquidacion Liquidacion {
            get {
                return this.liquidacionField;
            }
            set {
                this.liquidacionField = value;
            }
        }
    }
}
