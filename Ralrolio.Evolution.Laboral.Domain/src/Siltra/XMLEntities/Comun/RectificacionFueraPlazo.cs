namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RectificacionFueraPlazo {
        
        private string numeroLiquidacionField;
        
        private string motivoRectificacionField;
        
        public string NumeroLiquidacion {
            get {
                return this.numeroLiquidacionField;
            }
            set {
                this.numeroLiquidacionField = value;
            }
        }
        
        public string MotivoRectificacion {
            get {
                return this.motivoRectificacionField;
            }
            set {
                this.motivoRectificacionField = value;
            }
        }
    }
}
