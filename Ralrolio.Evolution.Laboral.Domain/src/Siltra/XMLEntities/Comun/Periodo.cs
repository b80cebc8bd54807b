namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Periodo {
        
        private string mesField;
        
        private string anhoField;
        
        public string Mes {
            get {
                return this.mesField;
            }
            set {
                this.mesField = value;
            }
        }
        
        public string Anho {
            get {
                return this.anhoField;
            }
            set {
                this.anhoField = value;
            }
        }
        
        public Periodo() {
        }
        
        /// <summary>Month as two digits ("01".."12") and year as four, as the files carry them.</summary>
        public Periodo(int mes, int anho) {
            this.Mes = mes.ToString("00");
            this.Anho = anho.ToString("0000");
        }
        
        public Periodo(System.DateTime fecha) : this(fecha.Month, fecha.Year) {
        }
    }
}
