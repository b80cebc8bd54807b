namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RLC
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/ReciboLiquidacionCotizaciones")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/ReciboLiquidacionCotizaciones", IsNullable=false)]
    public class DatosCabeceraRLC {
        
        private string alcanceCalculoField;
        
        private string cuotaALiquidarField;
        
        private DatosEnvio datosEnvioField;
        
        private DatosLiquidacion datosLiquidacionField;
        
        private CodificacionesInformaticas codificacionesInformaticasField;
        
        private CabeceraPagoElectronico cabeceraPagoElectronicoField;
        

        public string AlcanceCalculo {
            get {
                return this.alcanceCalculoField;
            }
            set {
                this.alcanceCalculoField = value;
            }
        }
        
        public string CuotaALiquidar {
            get {
                return this.cuotaALiquidarField;
            }
            set {
                this.cuotaALiquidarField = value;
            }
        }
        
        public DatosEnvio DatosEnvio {
            get {
                return this.datosEnvioField;
            }
            set {
                this.datosEnvioField = value;
            }
        }
        
        public DatosLiquidacion DatosLiquidacion {
            get {
                return this.datosLiquidacionField;
            }
            set {
                this.datosLiquidacionField = value;
            }
        }
        
        public CodificacionesInformaticas CodificacionesInformaticas {
            get {
                return this.codificacionesInformaticasField;
            }
            set {
                this.codificacionesInformaticasField = value;
            }
        }
        
        public CabeceraPagoElectronico CabeceraPagoElectronico {
            get {
                return this.cabeceraPagoElectronicoField;
            }
            set {
                this.cabeceraPagoElectronicoField = value;
            }
        }
    }
}
