namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._112_anulacion {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class ANULACION_MOVIMIENTOS_CONTRATA {
        
        private object[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("DATOS_IDENTIFICACION", typeof(ANULACION_MOVIMIENTOS_CONTRATADATOS_IDENTIFICACION), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
