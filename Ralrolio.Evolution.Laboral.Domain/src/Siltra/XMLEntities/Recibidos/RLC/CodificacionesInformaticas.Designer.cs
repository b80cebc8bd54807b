namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RLC
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/ReciboLiquidacionCotizaciones")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/ReciboLiquidacionCotizaciones", IsNullable=false)]
    public class CodificacionesInformaticas {
        
        private string referenciaCIField;
        
        private Comun.Fecha fechaCIField;
        
        private string horaCIField;
        
        private string huellaCIField;
        

        public string ReferenciaCI {
            get {
                return this.referenciaCIField;
            }
            set {
                this.referenciaCIField = value;
            }
        }
        
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha FechaCI {
            get {
                return this.fechaCIField;
            }
            set {
                this.fechaCIField = value;
            }
        }
        
        public string HoraCI {
            get {
                return this.horaCIField;
            }
            set {
                this.horaCIField = value;
            }
        }
        
        public string HuellaCI {
            get {
                return this.huellaCIField;
            }
            set {
                this.huellaCIField = value;
            }
        }
    }
}
