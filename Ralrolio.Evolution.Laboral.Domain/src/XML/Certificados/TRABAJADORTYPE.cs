namespace Ralrolio.Evolution.Laboral.Domain.XML.Certificados {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TRABAJADORTYPE {
        
        private string nIF_NIEField;
        
        private DATOS_ACTIVIDADTYPE datos_ActividadField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NIF_NIE {
            get {
                return this.nIF_NIEField;
            }
            set {
                this.nIF_NIEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_ACTIVIDADTYPE Datos_Actividad {
            get {
                return this.datos_ActividadField;
            }
            set {
                this.datos_ActividadField = value;
            }
        }
    }
}
