namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CONTRATO330TYPE {
        
        private DATOS_EMPRESATYPE dATOS_EMPRESAField;
        
        private DATOS_TRABAJADORTYPE dATOS_TRABAJADORField;
        
        private DATOS_GENERALESCONTRATOTYPE dATOS_GENERALES_CONTRATOField;
        
        private DATOS_PRESTACIONESTYPE dATOS_PRESTACIONESField;
        
        private DATOS_CONTRATOTIEMPOPARCIALTYPE dATOS_CONTRATO_TIEMPO_PARCIALField;
        
        private DATOS_MEDIDASFOMENTOTYPE dATOS_MEDIDAS_FOMENTOField;
        
        private DATOS_ANEXOCONTRATORELEVOTYPE dATOS_ANEXO_CONTRATO_RELEVOField;
        
        private DATOS_ET_CO_TYPE dATOS_ET_CO_TEField;
        
        private DATOS_ETT_TYPE dATOS_ETTField;
        
        private DATOS_REDUCCION_RDL_1_2011TYPE dATOS_REDUCCION_RDL_1_2011Field;
        
        private DATOS_RDL_GARANTIA_JUVENILTYPE dATOS_RDL_GARANTIA_JUVENILField;
        
        private DATOS_COMUNICA_COPIA_BASICATYPE dATOS_COMUNICA_COPIA_BASICAField;
        
        private DATOS_USOLIBRE_EMPRESATYPE dATOS_USOLIBRE_EMPRESAField;
        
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
        public DATOS_MEDIDASFOMENTOTYPE DATOS_MEDIDAS_FOMENTO {
            get {
                return this.dATOS_MEDIDAS_FOMENTOField;
            }
            set {
                this.dATOS_MEDIDAS_FOMENTOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_ANEXOCONTRATORELEVOTYPE DATOS_ANEXO_CONTRATO_RELEVO {
            get {
                return this.dATOS_ANEXO_CONTRATO_RELEVOField;
            }
            set {
                this.dATOS_ANEXO_CONTRATO_RELEVOField = value;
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
        public DATOS_RDL_GARANTIA_JUVENILTYPE DATOS_RDL_GARANTIA_JUVENIL {
            get {
                return this.dATOS_RDL_GARANTIA_JUVENILField;
            }
            set {
                this.dATOS_RDL_GARANTIA_JUVENILField = value;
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
    }
}
