namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CONTRATO502TYPE {
        
        private DATOS_EMPRESATYPE dATOS_EMPRESAField;
        
        private DATOS_TRABAJADORTYPE dATOS_TRABAJADORField;
        
        private DATOS_GENERALESCONTRATOTYPE dATOS_GENERALES_CONTRATOField;
        
        private DATOS_PRESTACIONESTYPE dATOS_PRESTACIONESField;
        
        private DATOS_CONTRATOTIEMPOPARCIALTYPE dATOS_CONTRATO_TIEMPO_PARCIALField;
        
        private DATOS_ET_CO_TYPE dATOS_ET_CO_TEField;
        
        private DATOS_PROGEMPLEOPUBLICOTYPE pROG_EMPLEO_PUBLICOField;
        
        private DATOS_ETT_TYPE dATOS_ETTField;
        
        private DATOS_REDUCCION_RDL_1_2011TYPE dATOS_REDUCCION_RDL_1_2011Field;
        
        private DATOS_RDL_4_2013TYPE dATOS_RDL_4_2013Field;
        
        private DATOS_RDL_13_2020TYPE dATOS_RDL_13_2020Field;
        
        private DATOS_COMUNICA_COPIA_BASICATYPE dATOS_COMUNICA_COPIA_BASICAField;
        
        private DATOS_USOLIBRE_EMPRESATYPE dATOS_USOLIBRE_EMPRESAField;
        
        private DATOS_AYUDA_SNGJTYPE dATOS_AYUDA_SNGJField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_EMPRESATYPE DATOS_EMPRESA {
            get {
                return this.dATOS_EMPRESAField;
            }
            set {
                this.dATOS_EMPRESAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_TRABAJADORTYPE DATOS_TRABAJADOR {
            get {
                return this.dATOS_TRABAJADORField;
            }
            set {
                this.dATOS_TRABAJADORField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_GENERALESCONTRATOTYPE DATOS_GENERALES_CONTRATO {
            get {
                return this.dATOS_GENERALES_CONTRATOField;
            }
            set {
                this.dATOS_GENERALES_CONTRATOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_PRESTACIONESTYPE DATOS_PRESTACIONES {
            get {
                return this.dATOS_PRESTACIONESField;
            }
            set {
                this.dATOS_PRESTACIONESField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_CONTRATOTIEMPOPARCIALTYPE DATOS_CONTRATO_TIEMPO_PARCIAL {
            get {
                return this.dATOS_CONTRATO_TIEMPO_PARCIALField;
            }
            set {
                this.dATOS_CONTRATO_TIEMPO_PARCIALField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_ET_CO_TYPE DATOS_ET_CO_TE {
            get {
                return this.dATOS_ET_CO_TEField;
            }
            set {
                this.dATOS_ET_CO_TEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_PROGEMPLEOPUBLICOTYPE PROG_EMPLEO_PUBLICO {
            get {
                return this.pROG_EMPLEO_PUBLICOField;
            }
            set {
                this.pROG_EMPLEO_PUBLICOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_ETT_TYPE DATOS_ETT {
            get {
                return this.dATOS_ETTField;
            }
            set {
                this.dATOS_ETTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_REDUCCION_RDL_1_2011TYPE DATOS_REDUCCION_RDL_1_2011 {
            get {
                return this.dATOS_REDUCCION_RDL_1_2011Field;
            }
            set {
                this.dATOS_REDUCCION_RDL_1_2011Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_RDL_4_2013TYPE DATOS_RDL_4_2013 {
            get {
                return this.dATOS_RDL_4_2013Field;
            }
            set {
                this.dATOS_RDL_4_2013Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_RDL_13_2020TYPE DATOS_RDL_13_2020 {
            get {
                return this.dATOS_RDL_13_2020Field;
            }
            set {
                this.dATOS_RDL_13_2020Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_COMUNICA_COPIA_BASICATYPE DATOS_COMUNICA_COPIA_BASICA {
            get {
                return this.dATOS_COMUNICA_COPIA_BASICAField;
            }
            set {
                this.dATOS_COMUNICA_COPIA_BASICAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_USOLIBRE_EMPRESATYPE DATOS_USOLIBRE_EMPRESA {
            get {
                return this.dATOS_USOLIBRE_EMPRESAField;
            }
            set {
                this.dATOS_USOLIBRE_EMPRESAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_AYUDA_SNGJTYPE DATOS_AYUDA_SNGJ {
            get {
                return this.dATOS_AYUDA_SNGJField;
            }
            set {
                this.dATOS_AYUDA_SNGJField = value;
            }
        }
    }
}
