namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.Calculos
{
    using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/Calculos")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/Calculos", IsNullable=false)]
    public class Tramo {
        
        private Fecha fechaDesdeField;
        
        private Fecha fechaHastaField;
        
        private string diasCotizadosField;
        
        private InformacionAfiliacion informacionAfiliacionField;
        
        private Aviso[] avisosField;
        
        private DatoCalculado[] calculosTramoField;
        
        public Fecha FechaDesde {
            get {
                return this.fechaDesdeField;
            }
            set {
                this.fechaDesdeField = value;
            }
        }
        
        public Fecha FechaHasta {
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
        public DatoCalculado[] CalculosTramo {
            get {
                return this.calculosTramoField;
            }
            set {
                this.calculosTramoField = value;
            }
        }
    }
}
