namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.SolicitudConfirmacion
{
    using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
    using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Interfaces;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Liquidacion : ILiquidacionAtributos
    {
        
        private SolicitudRecepcionRNT solicitudRecepcionRNTField;
        
        private bool solicitudRecepcionRNTFieldSpecified;
        
        private CtaCot cccField;
        
        private CtaCot cccConcertadoField;
        
        private Periodo periodoDesdeField;
        
        private Periodo periodoHastaField;
        
        private string tipoField;
        
        private Periodo fechaControlField;
        
        private string numeroLiquidacionField;
        
        public SolicitudRecepcionRNT SolicitudRecepcionRNT {
            get {
                return this.solicitudRecepcionRNTField;
            }
            set {
                this.solicitudRecepcionRNTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SolicitudRecepcionRNTSpecified {
            get {
                return this.solicitudRecepcionRNTFieldSpecified;
            }
            set {
                this.solicitudRecepcionRNTFieldSpecified = value;
            }
        }
        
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
        
        public string NumeroLiquidacion {
            get {
                return this.numeroLiquidacionField;
            }
            set {
                this.numeroLiquidacionField = value;
            }
        }
    }
}
