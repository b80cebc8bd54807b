namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.TrabajadoresTramos {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.seg-social.es/creta/esquemas/V100/TrabajadoresTramos")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.seg-social.es/creta/esquemas/V100/TrabajadoresTramos", IsNullable=false)]
    public class InformacionAfiliacion {
        
        private string grupoCotizacionField;

        private string tipoContratoField;

        private string coeficienteTiempoParcialField;

        private string cNAEField;

        private string modalidadPescaField;

        private string itemField;

        private ItemChoiceType itemElementNameField;

        private string tRLField;

        private string colectivoEspecialField;

        private string catProfesionalField;

        private string numJornadasRealesField;

        private string modalidadCotizSEAField;

        private Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Peculiaridad[] peculiaridadesField;

        public string GrupoCotizacion {
            get {
                return this.grupoCotizacionField;
            }
            set {
                this.grupoCotizacionField = value;
            }
        }

        public string TipoContrato {
            get {
                return this.tipoContratoField;
            }
            set {
                this.tipoContratoField = value;
            }
        }

        public string CoeficienteTiempoParcial {
            get {
                return this.coeficienteTiempoParcialField;
            }
            set {
                this.coeficienteTiempoParcialField = value;
            }
        }

        public string CNAE {
            get {
                return this.cNAEField;
            }
            set {
                this.cNAEField = value;
            }
        }

        public string ModalidadPesca {
            get {
                return this.modalidadPescaField;
            }
            set {
                this.modalidadPescaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Epigrafe", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Ocupacion", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }

        public string TRL {
            get {
                return this.tRLField;
            }
            set {
                this.tRLField = value;
            }
        }

        public string ColectivoEspecial {
            get {
                return this.colectivoEspecialField;
            }
            set {
                this.colectivoEspecialField = value;
            }
        }

        public string CatProfesional {
            get {
                return this.catProfesionalField;
            }
            set {
                this.catProfesionalField = value;
            }
        }

        public string NumJornadasReales {
            get {
                return this.numJornadasRealesField;
            }
            set {
                this.numJornadasRealesField = value;
            }
        }

        public string ModalidadCotizSEA {
            get {
                return this.modalidadCotizSEAField;
            }
            set {
                this.modalidadCotizSEAField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Peculiaridad", IsNullable=false)]
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Peculiaridad[] Peculiaridades {
            get {
                return this.peculiaridadesField;
            }
            set {
                this.peculiaridadesField = value;
            }
        }
    }
}
