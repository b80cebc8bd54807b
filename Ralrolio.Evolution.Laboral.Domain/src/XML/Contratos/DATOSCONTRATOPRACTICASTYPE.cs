namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOSCONTRATOPRACTICASTYPE {
        
        private string tITULACION_ACADEMICAField;
        
        private string iND_CERTIF_PROFESIONALIDADField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TITULACION_ACADEMICA {
            get {
                return this.tITULACION_ACADEMICAField;
            }
            set {
                this.tITULACION_ACADEMICAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_CERTIF_PROFESIONALIDAD {
            get {
                return this.iND_CERTIF_PROFESIONALIDADField;
            }
            set {
                this.iND_CERTIF_PROFESIONALIDADField = value;
            }
        }
    }
}
