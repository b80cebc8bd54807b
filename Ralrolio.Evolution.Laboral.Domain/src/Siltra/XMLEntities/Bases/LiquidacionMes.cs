namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Bases {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V130/Bases")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V130/Bases", IsNullable=false)]
    public partial class LiquidacionMes {
        
        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo mesLiquidativoField;
        
        private object[] itemsField;
        
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo MesLiquidativo {
            get {
                return this.mesLiquidativoField;
            }
            set {
                this.mesLiquidativoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Trabajadores", typeof(Trabajadores))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
}
