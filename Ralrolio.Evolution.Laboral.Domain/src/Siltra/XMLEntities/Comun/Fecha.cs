namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Fecha {
        
        private string diaField;
        
        private Mes mesField;
        
        private string anhoField;
        
        public string Dia {
            get {
                return this.diaField;
            }
            set {
                this.diaField = value;
            }
        }
        
        public Mes Mes {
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
    }
}
