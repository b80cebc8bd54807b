namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Ipf {
        
        private string tipoIpfField;
        
        private string numeroIpfField;
        
        public string TipoIpf {
            get {
                return this.tipoIpfField;
            }
            set {
                this.tipoIpfField = value;
            }
        }
        
        public string NumeroIpf {
            get {
                return this.numeroIpfField;
            }
            set {
                this.numeroIpfField = value;
            }
        }
    }
}
