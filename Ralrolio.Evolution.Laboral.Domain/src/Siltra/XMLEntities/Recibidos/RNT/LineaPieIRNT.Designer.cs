namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RNT
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/RelacionNominalTrabajadores")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/RelacionNominalTrabajadores", IsNullable=false)]
    public class LineaPieIRNT {
        
        private TipoLineaPieIRNT tipoLineaPieIRNTField;
        
        private string descripcionSumaIRNTField;
        
        private string importeSumaIRNTField;
        

        public TipoLineaPieIRNT TipoLineaPieIRNT {
            get {
                return this.tipoLineaPieIRNTField;
            }
            set {
                this.tipoLineaPieIRNTField = value;
            }
        }
        
        public string DescripcionSumaIRNT {
            get {
                return this.descripcionSumaIRNTField;
            }
            set {
                this.descripcionSumaIRNTField = value;
            }
        }
        
        public string ImporteSumaIRNT {
            get {
                return this.importeSumaIRNTField;
            }
            set {
                this.importeSumaIRNTField = value;
            }
        }
    }
}
