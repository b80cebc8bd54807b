namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._111_pedir_huella {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class HUELLA_TIPO {
        
        private TIPO_HUELLA tIPO_HUELLAField;
        
        private string cLAVE_CONTRATOField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TIPO_HUELLA TIPO_HUELLA {
            get {
                return this.tIPO_HUELLAField;
            }
            set {
                this.tIPO_HUELLAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CLAVE_CONTRATO {
            get {
                return this.cLAVE_CONTRATOField;
            }
            set {
                this.cLAVE_CONTRATOField = value;
            }
        }
    }
}
