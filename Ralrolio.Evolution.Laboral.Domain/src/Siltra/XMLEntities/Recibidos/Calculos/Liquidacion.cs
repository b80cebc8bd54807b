namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.Calculos
{
    using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/Calculos")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/Calculos", IsNullable=false)]
    public class Liquidacion {
        
        private CtaCot cccField;
        
        private CtaCot cccConcertadoField;
        
        private Periodo periodoDesdeField;
        
        private Periodo periodoHastaField;
        
        private string tipoField;
        
        private Periodo fechaControlField;
        
        private Periodo periodoPresentacionField;
        
        private string numeroLiquidacionField;
        
        private string estadoField;
        
        private Fecha fechaUltimoCalculoField;
        
        private string horaUltimoCalculoField;
        
        private Aviso[] avisosField;
        
        private DatoCalculado[] calculosLiquidacionField;
        
        private Trabajador[] trabajadoresField;
        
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
        
        public Periodo PeriodoPresentacion {
            get {
                return this.periodoPresentacionField;
            }
            set {
                this.periodoPresentacionField = value;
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
        
        public string Estado {
            get {
                return this.estadoField;
            }
            set {
                this.estadoField = value;
            }
        }
        
        public Fecha FechaUltimoCalculo {
            get {
                return this.fechaUltimoCalculoField;
            }
            set {
                this.fechaUltimoCalculoField = value;
            }
        }
        
        public string HoraUltimoCalculo {
            get {
                return this.horaUltimoCalculoField;
            }
            set {
                this.horaUltimoCalculoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Aviso", IsNullable=false)]
        public Aviso[] Avisos {
            get {
                return this.avisosField;
            }
            set {
                this.avisosField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("DatoCalculado", IsNullable=false)]
        public DatoCalculado[] CalculosLiquidacion {
            get {
                return this.calculosLiquidacionField;
            }
            set {
                this.calculosLiquidacionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Trabajador", IsNullable=false)]
        public Trabajador[] Trabajadores {
            get {
                return this.trabajadoresField;
            }
            set {
                this.trabajadoresField = value;
            }
        }
    }
}
