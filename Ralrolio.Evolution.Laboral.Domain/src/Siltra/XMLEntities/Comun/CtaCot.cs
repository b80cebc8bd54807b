namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CtaCot {
        
        private string regimenField;
        
        private string provinciaField;
        
        private string numeroField;
        
        public string Regimen {
            get {
                return this.regimenField;
            }
            set {
                this.regimenField = value;
            }
        }
        
        public string Provincia {
            get {
                return this.provinciaField;
            }
            set {
                this.provinciaField = value;
            }
        }
        
        public string Numero {
            get {
                return this.numeroField;
            }
            set {
                this.numeroField = value;
            }
        }
        
        public CtaCot WithRegimen(string regimen) {
            this.Regimen = regimen;
            return this;
        }
        
        public CtaCot WithProvincia(string provincia) {
            this.Provincia = provincia;
            return this;
        }
        
        public CtaCot WithNumero(string numero) {
            this.Numero = numero;
            return this;
        }
    }
}
