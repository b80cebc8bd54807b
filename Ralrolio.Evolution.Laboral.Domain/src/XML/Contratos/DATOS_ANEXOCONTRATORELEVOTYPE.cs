namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_ANEXOCONTRATORELEVOTYPE {
        
        private string tIPO_TRABAJADORField;
        
        private NOMBREAPELLIDOSTYPE nOMBRE_APELLIDOSField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TIPO_TRABAJADOR {
            get {
                return this.tIPO_TRABAJADORField;
            }
            set {
                this.tIPO_TRABAJADORField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NOMBREAPELLIDOSTYPE NOMBRE_APELLIDOS {
            get {
                return this.nOMBRE_APELLIDOSField;
            }
            set {
                this.nOMBRE_APELLIDOSField = value;
            }
        }
    }
}
