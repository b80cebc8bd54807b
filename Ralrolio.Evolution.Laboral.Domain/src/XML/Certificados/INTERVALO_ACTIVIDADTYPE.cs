namespace Ralrolio.Evolution.Laboral.Domain.XML.Certificados {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class INTERVALO_ACTIVIDADTYPE {
        
        private string fecha_InicioField;
        
        private string fecha_FinField;
        
        private string codigo_ActividadField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Fecha_Inicio {
            get {
                return this.fecha_InicioField;
            }
            set {
                this.fecha_InicioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Fecha_Fin {
            get {
                return this.fecha_FinField;
            }
            set {
                this.fecha_FinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Codigo_Actividad {
            get {
                return this.codigo_ActividadField;
            }
            set {
                this.codigo_ActividadField = value;
            }
        }
    }
}
