namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._110_consulta_id_contrato {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class IDENCONTRATO {
        
        private IDCONTRATO_TIPO[] iDCONTRATO_TIPOField;
        
        [System.Xml.Serialization.XmlElementAttribute("IDCONTRATO_TIPO", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IDCONTRATO_TIPO[] IDCONTRATO_TIPO {
            get {
                return this.iDCONTRATO_TIPOField;
            }
            set {
                this.iDCONTRATO_TIPOField = value;
            }
        }
    }
}
