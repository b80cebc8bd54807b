namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RNT
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/RelacionNominalTrabajadores")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/RelacionNominalTrabajadores", IsNullable=false)]
    public class DatosPieRNT {
        
        private LineaPieIRNT[] datosPieInformeRNTField;
        
        private DatosPiePaginaRNT datosPiePaginaRNTField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("LineaPieIRNT", IsNullable=false)]
        public LineaPieIRNT[] DatosPieInformeRNT {
            get {
                return this.datosPieInformeRNTField;
            }
            set {
                this.datosPieInformeRNTField = value;
            }
        }
        
        public DatosPiePaginaRNT DatosPiePaginaRNT {
            get {
                return this.datosPiePaginaRNTField;
            }
            set {
                this.datosPiePaginaRNTField = value;
            }
        }
    }
}
