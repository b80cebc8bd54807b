namespace Ralrolio.Evolution.Laboral.Domain.XML.Certificados {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PERIODOS_ACTIVIDADTYPE {
        
        private string fecha_Inicio_PeriodoField;
        
        private string fecha_Fin_PeriodoField;
        
        private INTERVALO_ACTIVIDADTYPE[] intervalo_ActividadField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Fecha_Inicio_Periodo {
            get {
                return this.fecha_Inicio_PeriodoField;
            }
            set {
                this.fecha_Inicio_PeriodoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Fecha_Fin_Periodo {
            get {
                return this.fecha_Fin_PeriodoField;
            }
            set {
                this.fecha_Fin_PeriodoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Intervalo_Actividad", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public INTERVALO_ACTIVIDADTYPE[] Intervalo_Actividad {
            get {
                return this.intervalo_ActividadField;
            }
            set {
                this.intervalo_ActividadField = value;
            }
        }
    }
}
