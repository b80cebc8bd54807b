namespace Ralrolio.Evolution.Laboral.Domain.XML.Certificados {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PERIODO_DISTRIBUCION_JORNADAS_TYPE {
        
        private string tipoDistribucionField;
        
        private string fechaInicioPeriodoField;
        
        private string fechaFinPeriodoField;
        
        private string numeroDiasTrabajadosPorSemanaOPeriodoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TipoDistribucion {
            get {
                return this.tipoDistribucionField;
            }
            set {
                this.tipoDistribucionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FechaInicioPeriodo {
            get {
                return this.fechaInicioPeriodoField;
            }
            set {
                this.fechaInicioPeriodoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FechaFinPeriodo {
            get {
                return this.fechaFinPeriodoField;
            }
            set {
                this.fechaFinPeriodoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NumeroDiasTrabajadosPorSemanaOPeriodo {
            get {
                return this.numeroDiasTrabajadosPorSemanaOPeriodoField;
            }
            set {
                this.numeroDiasTrabajadosPorSemanaOPeriodoField = value;
            }
        }
    }
}
