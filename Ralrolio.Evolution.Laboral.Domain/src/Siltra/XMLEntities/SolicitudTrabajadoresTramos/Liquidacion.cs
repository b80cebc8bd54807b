namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.SolicitudTrabajadoresTramos
{
    using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
    using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Interfaces;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Liquidacion : ILiquidacionAtributos
    {
        
        private CtaCot cccField;
        
        private CtaCot cccConcertadoField;
        
        private Periodo periodoDesdeField;
        
        private Periodo periodoHastaField;
        
        private string tipoField;
        
        private Periodo fechaControlField;
        
        public CtaCot Ccc {
            get {
                return this.cccField;
            }
            set {
                this.cccField = value;
            }
        }
        
        public CtaCot CccConcertado {
            get {
                return this.cccConcertadoField;
            }
            set {
                this.cccConcertadoField = value;
            }
        }
        
        public Periodo PeriodoDesde {
            get {
                return this.periodoDesdeField;
            }
            set {
                this.periodoDesdeField = value;
            }
        }
        
        public Periodo PeriodoHasta {
            get {
                return this.periodoHastaField;
            }
            set {
                this.periodoHastaField = value;
            }
        }
        
        public string Tipo {
            get {
                return this.tipoField;
            }
            set {
                this.tipoField = value;
            }
        }
        
        public Periodo FechaControl {
            get {
                return this.fechaControlField;
            }
            set {
                this.fechaControlField = value;
            }
        }
    }
}
