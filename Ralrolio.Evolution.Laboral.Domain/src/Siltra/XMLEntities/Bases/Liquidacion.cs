namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Bases {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V130/Bases")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V130/Bases", IsNullable=false)]
    public partial class Liquidacion {
        
        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.SolicitudRecepcionRNT solicitudRecepcionRNTField;
        
        private bool solicitudRecepcionRNTSpecifiedField;
        
        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.CtaCot cccField;
        
        private object[] itemsField;
        
        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.ItemsChoiceType[] itemsElementNameField;
        
        private object[] items1Field;
        
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.SolicitudRecepcionRNT SolicitudRecepcionRNT {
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
                return this.solicitudRecepcionRNTSpecifiedField;
            }
            set {
                this.solicitudRecepcionRNTSpecifiedField = value;
            }
        }
        
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.CtaCot Ccc {
            get {
                return this.cccField;
            }
            set {
                this.cccField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AceptarBasesAnteriores", typeof(Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.AceptarBasesAnteriores))]
        [System.Xml.Serialization.XmlElementAttribute("CccConcertado", typeof(Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.CtaCot))]
        [System.Xml.Serialization.XmlElementAttribute("FechaControl", typeof(Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo))]
        [System.Xml.Serialization.XmlElementAttribute("PeriodoDesde", typeof(Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo))]
        [System.Xml.Serialization.XmlElementAttribute("PeriodoHasta", typeof(Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo))]
        [System.Xml.Serialization.XmlElementAttribute("RectificacionFueraPlazo", typeof(Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.RectificacionFueraPlazo))]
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
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.ItemsChoiceType[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DatosLiquidacion", typeof(DatosLiquidacion))]
        [System.Xml.Serialization.XmlElementAttribute("LiquidacionMes", typeof(LiquidacionMes))]
        public object[] Items1 {
            get {
                return this.items1Field;
            }
            set {
                this.items1Field = value;
            }
        }
    }
}
