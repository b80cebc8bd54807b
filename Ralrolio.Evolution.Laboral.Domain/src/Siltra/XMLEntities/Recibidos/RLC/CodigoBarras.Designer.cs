namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RLC
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/ReciboLiquidacionCotizaciones")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/ReciboLiquidacionCotizaciones", IsNullable=false)]
    public class CodigoBarras {
        
        private string identificacionAplicacionCBField;
        
        private string tipoFormatoCBField;
        
        private string emisoraCBField;
        
        private string sufijoCBField;
        
        private string referenciaCBField;
        
        private string identificadorCBField;
        
        private string importeCBField;
        
        private string digitoParidadCBField;
        

        public string IdentificacionAplicacionCB {
            get {
                return this.identificacionAplicacionCBField;
            }
            set {
                this.identificacionAplicacionCBField = value;
            }
        }
        
        public string TipoFormatoCB {
            get {
                return this.tipoFormatoCBField;
            }
            set {
                this.tipoFormatoCBField = value;
            }
        }
        
        public string EmisoraCB {
            get {
                return this.emisoraCBField;
            }
            set {
                this.emisoraCBField = value;
            }
        }
        
        public string SufijoCB {
            get {
                return this.sufijoCBField;
            }
            set {
                this.sufijoCBField = value;
            }
        }
        
        public string ReferenciaCB {
            get {
                return this.referenciaCBField;
            }
            set {
                this.referenciaCBField = value;
            }
        }
        
        public string IdentificadorCB {
            get {
                return this.identificadorCBField;
            }
            set {
                this.identificadorCBField = value;
            }
        }
        
        public string ImporteCB {
            get {
                return this.importeCBField;
            }
            set {
                this.importeCBField = value;
            }
        }
        
        public string DigitoParidadCB {
            get {
                return this.digitoParidadCBField;
            }
            set {
                this.digitoParidadCBField = value;
            }
        }
    }
}
