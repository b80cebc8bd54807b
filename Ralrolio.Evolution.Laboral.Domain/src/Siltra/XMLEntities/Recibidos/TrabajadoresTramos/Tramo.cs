namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.TrabajadoresTramos {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/TrabajadoresTramos")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/TrabajadoresTramos", IsNullable=false)]
    public class Tramo {
        
        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha fechaDesdeField;

        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha fechaHastaField;

        private string diasCotizadosField;

        private InformacionAfiliacion informacionAfiliacionField;

        private DatoSolicitado[] datosTramoField;

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha FechaDesde {
            get {
                return this.fechaDesdeField;
            }
            set {
                this.fechaDesdeField = value;
            }
        }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha FechaHasta {
            get {
                return this.fechaHastaField;
            }
            set {
                this.fechaHastaField = value;
            }
        }

        public string DiasCotizados {
            get {
                return this.diasCotizadosField;
            }
            set {
                this.diasCotizadosField = value;
            }
        }

        public InformacionAfiliacion InformacionAfiliacion {
            get {
                return this.informacionAfiliacionField;
            }
            set {
                this.informacionAfiliacionField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("DatoSolicitado", IsNullable=false)]
        public DatoSolicitado[] DatosTramo {
            get {
                return this.datosTramoField;
            }
            set {
                this.datosTramoField = value;
            }
        }
    }
}
