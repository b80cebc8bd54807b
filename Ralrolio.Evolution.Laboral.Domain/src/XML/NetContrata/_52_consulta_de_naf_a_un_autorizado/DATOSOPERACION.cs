namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._52_consulta_de_naf_a_un_autorizado {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class DATOSOPERACION {
        
        private string uSOLIBRE_EMPRESAField;
        
        private string iD_AUTORIZACIONField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string USOLIBRE_EMPRESA {
            get {
                return this.uSOLIBRE_EMPRESAField;
            }
            set {
                this.uSOLIBRE_EMPRESAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ID_AUTORIZACION {
            get {
                return this.iD_AUTORIZACIONField;
            }
            set {
                this.iD_AUTORIZACIONField = value;
            }
        }
    }
}
