namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_RDL_4_2013TYPE {
        
        private string cODIGO_COLECTIVO_REDUCCIONField;
        
        private DATOS_TPARC_VINC_FORMTYPE dATOS_TPARC_VINC_FORMField;
        
        private string pRIMER_EMPLEO_JOVENField;
        
        private string pORCENTAJE_JORNADAField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CODIGO_COLECTIVO_REDUCCION {
            get {
                return this.cODIGO_COLECTIVO_REDUCCIONField;
            }
            set {
                this.cODIGO_COLECTIVO_REDUCCIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_TPARC_VINC_FORMTYPE DATOS_TPARC_VINC_FORM {
            get {
                return this.dATOS_TPARC_VINC_FORMField;
            }
            set {
                this.dATOS_TPARC_VINC_FORMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PRIMER_EMPLEO_JOVEN {
            get {
                return this.pRIMER_EMPLEO_JOVENField;
            }
            set {
                this.pRIMER_EMPLEO_JOVENField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PORCENTAJE_JORNADA {
            get {
                return this.pORCENTAJE_JORNADAField;
            }
            set {
                this.pORCENTAJE_JORNADAField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_TPARC_VINC_FORMTYPE {
        
        private string vINCULACION_FORMATIVAField;
        
        private string fORMACION_DURANTE_EMPLEOField;
        
        private string pORCENTAJE_REDUCCIONField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VINCULACION_FORMATIVA {
            get {
                return this.vINCULACION_FORMATIVAField;
            }
            set {
                this.vINCULACION_FORMATIVAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FORMACION_DURANTE_EMPLEO {
            get {
                return this.fORMACION_DURANTE_EMPLEOField;
            }
            set {
                this.fORMACION_DURANTE_EMPLEOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PORCENTAJE_REDUCCION {
            get {
                return this.pORCENTAJE_REDUCCIONField;
            }
            set {
                this.pORCENTAJE_REDUCCIONField = value;
            }
        }
    }
}
