namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RNT
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/RelacionNominalTrabajadores")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/RelacionNominalTrabajadores", IsNullable=false)]
    public class Liquidacion {
        
        private Comun.CtaCot cccField;
        
        private Comun.CtaCot cccConcertadoField;
        
        private Comun.Periodo periodoDesdeField;
        
        private Comun.Periodo periodoHastaField;
        
        private string tipoField;
        
        private Comun.Periodo fechaControlField;
        
        private string estadoField;
        
        private Comun.FechaHoraRecaudacion fechaHoraRecaudacionField;
        
        private DatosCabeceraRNT datosCabeceraRNTField;
        
        private LineaRNT[] datosCuerpoRNTField;
        
        private DatosPieRNT datosPieRNTField;
        

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.CtaCot Ccc {
            get {
                return this.cccField;
            }
            set {
                this.cccField = value;
            }
        }
        
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.CtaCot CccConcertado {
            get {
                return this.cccConcertadoField;
            }
            set {
                this.cccConcertadoField = value;
            }
        }
        
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo PeriodoDesde {
            get {
                return this.periodoDesdeField;
            }
            set {
                this.periodoDesdeField = value;
            }
        }
        
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo PeriodoHasta {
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
        
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo FechaControl {
            get {
                return this.fechaControlField;
            }
            set {
                this.fechaControlField = value;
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
        
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.FechaHoraRecaudacion FechaHoraRecaudacion {
            get {
                return this.fechaHoraRecaudacionField;
            }
            set {
                this.fechaHoraRecaudacionField = value;
            }
        }
        
        public DatosCabeceraRNT DatosCabeceraRNT {
            get {
                return this.datosCabeceraRNTField;
            }
            set {
                this.datosCabeceraRNTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("LineaRNT", IsNullable=false)]
        public LineaRNT[] DatosCuerpoRNT {
            get {
                return this.datosCuerpoRNTField;
            }
            set {
                this.datosCuerpoRNTField = value;
            }
        }
        
        public DatosPieRNT DatosPieRNT {
            get {
                return this.datosPieRNTField;
            }
            set {
                this.datosPieRNTField = value;
            }
        }
    }
}
