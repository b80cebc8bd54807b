namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.SolicitudBorrador
{
    using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Liquidacion {
        
        private SolicitudRecepcionRNT solicitudRecepcionRNTField;
        
        private bool solicitudRecepcionRNTFieldSpecified;
        
        private CtaCot cccField;
        
        private object[] itemsField;
        
        private ItemsChoiceType[] itemsElementNameField;
        
        public SolicitudRecepcionRNT SolicitudRecepcionRNT {
            get {
                return this.solicitudRecepcionRNTField;
            }
            set {
                this.solicitudRecepcionRNTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SolicitudRecepcionRNTSpecified {
            get {
                return this.solicitudRecepcionRNTFieldSpecified;
            }
            set {
                this.solicitudRecepcionRNTFieldSpecified = value;
            }
        }
        
        public CtaCot Ccc {
            get {
                return this.cccField;
            }
            set {
                this.cccField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AceptarBasesAnteriores", typeof(AceptarBasesAnteriores))]
        [System.Xml.Serialization.XmlElementAttribute("CccConcertado", typeof(CtaCot))]
        [System.Xml.Serialization.XmlElementAttribute("FechaControl", typeof(Periodo))]
        [System.Xml.Serialization.XmlElementAttribute("PeriodoDesde", typeof(Periodo))]
        [System.Xml.Serialization.XmlElementAttribute("PeriodoHasta", typeof(Periodo))]
        [System.Xml.Serialization.XmlElementAttribute("Tipo", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }
    }
}
