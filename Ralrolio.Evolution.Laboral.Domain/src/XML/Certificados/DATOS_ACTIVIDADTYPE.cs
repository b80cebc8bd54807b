namespace Ralrolio.Evolution.Laboral.Domain.XML.Certificados {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_ACTIVIDADTYPE {
        
        private string coeficiente_ActividadField;
        
        private PERIODOS_ACTIVIDADTYPE periodo_ActividadField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Coeficiente_Actividad {
            get {
                return this.coeficiente_ActividadField;
            }
            set {
                this.coeficiente_ActividadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PERIODOS_ACTIVIDADTYPE Periodo_Actividad {
            get {
                return this.periodo_ActividadField;
            }
            set {
                this.periodo_ActividadField = value;
            }
        }
    }
}
