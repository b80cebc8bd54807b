namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RLC
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/ReciboLiquidacionCotizaciones")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/ReciboLiquidacionCotizaciones", IsNullable=false)]
    public class LineaRLC {
        
        private string descripcionLRLCField;
        
        private string baseLRLCField;
        
        private string importeLRLCField;
        

        public string DescripcionLRLC {
            get {
                return this.descripcionLRLCField;
            }
            set {
                this.descripcionLRLCField = value;
            }
        }
        
        public string BaseLRLC {
            get {
                return this.baseLRLCField;
            }
            set {
                this.baseLRLCField = value;
            }
        }
        
        public string ImporteLRLC {
            get {
                return this.importeLRLCField;
            }
            set {
                this.importeLRLCField = value;
            }
        }
    }
}
