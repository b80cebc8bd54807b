namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FechaHoraRecaudacion {
        
        private Fecha fechaRecaudacionField;
        
        private string horaRecaudacionField;
        
        public Fecha FechaRecaudacion {
            get {
                return this.fechaRecaudacionField;
            }
            set {
                this.fechaRecaudacionField = value;
            }
        }
        
        public string HoraRecaudacion {
            get {
                return this.horaRecaudacionField;
            }
            set {
                this.horaRecaudacionField = value;
            }
        }
    }
}
