namespace Ralrolio.Evolution.Laboral.Domain.XML.Certificados {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TRABAJADOR_TYPE {
        
        private string dNI_NIEField;
        
        private string nombreField;
        
        private string apellido1Field;
        
        private string apellido2Field;
        
        private string numSSField;
        
        private string grupoCotizacionField;
        
        private string tipoContratoField;
        
        private string duracionContratoField;
        
        private string indicadorDuracionContratoField;
        
        private string codProfesionField;
        
        private string cargoPublicoSindicalField;
        
        private ItemChoiceType itemElementNameField;
        
        private string itemField;
        
        private string fechaAltaEmpresaField;
        
        private string codCausaSuspensionField;
        
        private string fechaSuspensionExtincionField;
        
        private string fechaFinSuspensionField;
        
        private string eREField;
        
        private string codCausaPorcentReduccionField;
        
        private string porcentualReduccionEREField;
        
        private string porcentualReduccionOTROSField;
        
        private string fechaDesdePeriodoSalariosField;
        
        private string fechaHastaPeriodoSalariosField;
        
        private string diasSalarioTramitacionField;
        
        private PERIODO_DISTRIBUCION_JORNADAS_TYPE[] distribucionJornadasField;
        
        private object[] itemsField;
        
        private object item1Field;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DNI_NIE {
            get {
                return this.dNI_NIEField;
            }
            set {
                this.dNI_NIEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Nombre {
            get {
                return this.nombreField;
            }
            set {
                this.nombreField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Apellido1 {
            get {
                return this.apellido1Field;
            }
            set {
                this.apellido1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Apellido2 {
            get {
                return this.apellido2Field;
            }
            set {
                this.apellido2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NumSS {
            get {
                return this.numSSField;
            }
            set {
                this.numSSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GrupoCotizacion {
            get {
                return this.grupoCotizacionField;
            }
            set {
                this.grupoCotizacionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TipoContrato {
            get {
                return this.tipoContratoField;
            }
            set {
                this.tipoContratoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DuracionContrato {
            get {
                return this.duracionContratoField;
            }
            set {
                this.duracionContratoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IndicadorDuracionContrato {
            get {
                return this.indicadorDuracionContratoField;
            }
            set {
                this.indicadorDuracionContratoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CodProfesion {
            get {
                return this.codProfesionField;
            }
            set {
                this.codProfesionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CargoPublicoSindical {
            get {
                return this.cargoPublicoSindicalField;
            }
            set {
                this.cargoPublicoSindicalField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute("IndicadorDedicacionCargoPublicoSindicalTiempoCompleto", typeof(string), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("PorcentualDedicacionCargoPublicoSindical", typeof(string), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FechaAltaEmpresa {
            get {
                return this.fechaAltaEmpresaField;
            }
            set {
                this.fechaAltaEmpresaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CodCausaSuspension {
            get {
                return this.codCausaSuspensionField;
            }
            set {
                this.codCausaSuspensionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FechaSuspensionExtincion {
            get {
                return this.fechaSuspensionExtincionField;
            }
            set {
                this.fechaSuspensionExtincionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FechaFinSuspension {
            get {
                return this.fechaFinSuspensionField;
            }
            set {
                this.fechaFinSuspensionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ERE {
            get {
                return this.eREField;
            }
            set {
                this.eREField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CodCausaPorcentReduccion {
            get {
                return this.codCausaPorcentReduccionField;
            }
            set {
                this.codCausaPorcentReduccionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PorcentualReduccionERE {
            get {
                return this.porcentualReduccionEREField;
            }
            set {
                this.porcentualReduccionEREField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PorcentualReduccionOTROS {
            get {
                return this.porcentualReduccionOTROSField;
            }
            set {
                this.porcentualReduccionOTROSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FechaDesdePeriodoSalarios {
            get {
                return this.fechaDesdePeriodoSalariosField;
            }
            set {
                this.fechaDesdePeriodoSalariosField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FechaHastaPeriodoSalarios {
            get {
                return this.fechaHastaPeriodoSalariosField;
            }
            set {
                this.fechaHastaPeriodoSalariosField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DiasSalarioTramitacion {
            get {
                return this.diasSalarioTramitacionField;
            }
            set {
                this.diasSalarioTramitacionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DistribucionJornadas", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PERIODO_DISTRIBUCION_JORNADAS_TYPE[] DistribucionJornadas {
            get {
                return this.distribucionJornadasField;
            }
            set {
                this.distribucionJornadasField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Cotizacion", typeof(COTIZACION_TYPE), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("Cotizacion_REA", typeof(COTIZACION_REA_TYPE), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Datos_VacacionesCotizadas", typeof(TRABAJADOR_TYPEDatos_VacacionesCotizadas), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("Datos_VacacionesCotizadas_REA", typeof(TRABAJADOR_TYPEDatos_VacacionesCotizadas_REA), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object Item1 {
            get {
                return this.item1Field;
            }
            set {
                this.item1Field = value;
            }
        }
    }
}
