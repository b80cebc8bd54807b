namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.TrabajadoresTramos {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/TrabajadoresTramos")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/TrabajadoresTramos", IsNullable=false)]
    public class Liquidacion {
        
        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.CtaCot cccField;

        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.CtaCot cccConcertadoField;

        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo periodoDesdeField;

        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo periodoHastaField;

        private string tipoField;

        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo fechaControlField;

        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.FechaHoraRecaudacion fechaHoraRecaudacionField;

        private DatoSolicitado[] datosLiquidacionField;

        private LiquidacionMes[] liquidacionMesField;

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

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.FechaHoraRecaudacion FechaHoraRecaudacion {
            get {
                return this.fechaHoraRecaudacionField;
            }
            set {
                this.fechaHoraRecaudacionField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("DatoSolicitado", IsNullable=false)]
        public DatoSolicitado[] DatosLiquidacion {
            get {
                return this.datosLiquidacionField;
            }
            set {
                this.datosLiquidacionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("LiquidacionMes")]
        public LiquidacionMes[] LiquidacionMes {
            get {
                return this.liquidacionMesField;
            }
            set {
                this.liquidacionMesField = value;
            }
        }
    }
}
