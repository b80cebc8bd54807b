namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RLC
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/ReciboLiquidacionCotizaciones")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/ReciboLiquidacionCotizaciones", IsNullable=false)]
    public class CabeceraPagoElectronico {
        
        private PeriodoPagoPE periodoPagoPEField;
        
        private string emisoraPEField;
        
        private string numeroReferenciaPEField;
        
        private string identificacionPEField;
        
        private string importePEField;
        

        public PeriodoPagoPE PeriodoPagoPE {
            get {
                return this.periodoPagoPEField;
            }
            set {
                this.periodoPagoPEField = value;
            }
        }
        
        public string EmisoraPE {
            get {
                return this.emisoraPEField;
            }
            set {
                this.emisoraPEField = value;
            }
        }
        
        public string NumeroReferenciaPE {
            get {
                return this.numeroReferenciaPEField;
            }
            set {
                this.numeroReferenciaPEField = value;
            }
        }
        
        public string IdentificacionPE {
            get {
                return this.identificacionPEField;
            }
            set {
                this.identificacionPEField = value;
            }
        }
        
        public string ImportePE {
            get {
                return this.importePEField;
            }
            set {
                this.importePEField = value;
            }
        }
    }
}
