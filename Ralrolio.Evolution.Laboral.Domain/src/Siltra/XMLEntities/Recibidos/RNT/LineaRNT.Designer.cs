namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RNT
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/RelacionNominalTrabajadores")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/RelacionNominalTrabajadores", IsNullable=false)]
    public class LineaRNT {
        
        private string nafLRNTField;
        
        private Comun.Ipf ipfLRNTField;
        
        private string cafLRNTField;
        
        private Comun.Fecha fechaDesdeLRNTField;
        
        private Comun.Fecha fechaHastaLRNTField;
        
        private string diasCotizadosLRNTField;
        
        private string horasCotizadasLRNTField;
        
        private string descripcionLRNTField;
        
        private string importeLRNTField;
        
        private string horasComplementariasLRNTField;
        

        public string NafLRNT {
            get {
                return this.nafLRNTField;
            }
            set {
                this.nafLRNTField = value;
            }
        }
        
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Ipf IpfLRNT {
            get {
                return this.ipfLRNTField;
            }
            set {
                this.ipfLRNTField = value;
            }
        }
        
        public string CafLRNT {
            get {
                return this.cafLRNTField;
            }
            set {
                this.cafLRNTField = value;
            }
        }
        
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha FechaDesdeLRNT {
            get {
                return this.fechaDesdeLRNTField;
            }
            set {
                this.fechaDesdeLRNTField = value;
            }
        }
        
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Fecha FechaHastaLRNT {
            get {
                return this.fechaHastaLRNTField;
            }
            set {
                this.fechaHastaLRNTField = value;
            }
        }
        
        public string DiasCotizadosLRNT {
            get {
                return this.diasCotizadosLRNTField;
            }
            set {
                this.diasCotizadosLRNTField = value;
            }
        }
        
        public string HorasCotizadasLRNT {
            get {
                return this.horasCotizadasLRNTField;
            }
            set {
                this.horasCotizadasLRNTField = value;
            }
        }
        
        public string DescripcionLRNT {
            get {
                return this.descripcionLRNTField;
            }
            set {
                this.descripcionLRNTField = value;
            }
        }
        
        public string ImporteLRNT {
            get {
                return this.importeLRNTField;
            }
            set {
                this.importeLRNTField = value;
            }
        }
        
        public string HorasComplementariasLRNT {
            get {
                return this.horasComplementariasLRNTField;
            }
            set {
                this.horasComplementariasLRNTField = value;
            }
        }
    }
}
