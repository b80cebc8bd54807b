namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RNT
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/RelacionNominalTrabajadores")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/RelacionNominalTrabajadores", IsNullable=false)]
    public class DatosPiePaginaRNT {
        
        private string autorizadoField;
        
        private Comun.Fecha fechaAutorizacionPieRNTField;
        
        private string titularAutorizacionPieRNTField;
        
        private CodificacionesInformaticas codificacionesInformaticasField;
        

        public string Autorizado {
            get {
                return this.autorizadoField;
            }
            set {
                this.autorizadoField = value;
            }
        }
        
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha FechaAutorizacionPieRNT {
            get {
                return this.fechaAutorizacionPieRNTField;
            }
            set {
                this.fechaAutorizacionPieRNTField = value;
            }
        }
        
        public string TitularAutorizacionPieRNT {
            get {
                return this.titularAutorizacionPieRNTField;
            }
            set {
                this.titularAutorizacionPieRNTField = value;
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
    }
}
