namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RNT
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/RelacionNominalTrabajadores")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/RelacionNominalTrabajadores", IsNullable=false)]
    public class DatosLiquidacion {
        
        private Comun.CtaCot cccField;
        
        private Comun.Periodo periodoDesdeField;
        
        private Comun.Periodo periodoHastaField;
        
        private string descripcionTipoLiquidacionField;
        
        private string razonSocialField;
        
        private Comun.Ipf empresarioField;
        
        private string entidadAtEpField;
        
        private string numeroTrabajadoresField;
        
        private string numeroLiquidacionField;
        
        private string alcanceCalculoField;
        

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.CtaCot Ccc {
            get {
                return this.cccField;
            }
            set {
                this.cccField = value;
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
        
        public string DescripcionTipoLiquidacion {
            get {
                return this.descripcionTipoLiquidacionField;
            }
            set {
                this.descripcionTipoLiquidacionField = value;
            }
        }
        
        public string RazonSocial {
            get {
                return this.razonSocialField;
            }
            set {
                this.razonSocialField = value;
            }
        }
        
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Ipf Empresario {
            get {
                return this.empresarioField;
            }
            set {
                this.empresarioField = value;
            }
        }
        
        public string EntidadAtEp {
            get {
                return this.entidadAtEpField;
            }
            set {
                this.entidadAtEpField = value;
            }
        }
        
        public string NumeroTrabajadores {
            get {
                return this.numeroTrabajadoresField;
            }
            set {
                this.numeroTrabajadoresField = value;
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
        
        public string AlcanceCalculo {
            get {
                return this.alcanceCalculoField;
            }
            set {
                this.alcanceCalculoField = value;
            }
        }
    }
}
