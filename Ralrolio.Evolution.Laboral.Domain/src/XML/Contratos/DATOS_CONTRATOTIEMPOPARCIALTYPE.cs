namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_CONTRATOTIEMPOPARCIALTYPE {
        
        private string tIPO_JORNADAField;
        
        private string hORAS_JORNADAField;
        
        private string hORAS_CONVENIOField;
        
        private string hORAS_FORMACIONField;
        
        private string iNDICATIVO_FORMACIONField;
        
        private string iNDIC_FORMACION_TEORICAField;
        
        private string cOLECTIVO_EDADField;
        
        private string pORCENTAJE_JUBILACION_PARCIALField;
        
        private string aCTIVIDAD_SIN_FECHACIERTAField;
        
        private string fIJODISCONTINUO_PERIODICOField;
        
        private string pORC_JORNADA_PACTADAField;
        
        private string hORAS_ANUALES_TIEMPO_COMPLETOField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TIPO_JORNADA {
            get {
                return this.tIPO_JORNADAField;
            }
            set {
                this.tIPO_JORNADAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HORAS_JORNADA {
            get {
                return this.hORAS_JORNADAField;
            }
            set {
                this.hORAS_JORNADAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HORAS_CONVENIO {
            get {
                return this.hORAS_CONVENIOField;
            }
            set {
                this.hORAS_CONVENIOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HORAS_FORMACION {
            get {
                return this.hORAS_FORMACIONField;
            }
            set {
                this.hORAS_FORMACIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INDICATIVO_FORMACION {
            get {
                return this.iNDICATIVO_FORMACIONField;
            }
            set {
                this.iNDICATIVO_FORMACIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INDIC_FORMACION_TEORICA {
            get {
                return this.iNDIC_FORMACION_TEORICAField;
            }
            set {
                this.iNDIC_FORMACION_TEORICAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string COLECTIVO_EDAD {
            get {
                return this.cOLECTIVO_EDADField;
            }
            set {
                this.cOLECTIVO_EDADField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PORCENTAJE_JUBILACION_PARCIAL {
            get {
                return this.pORCENTAJE_JUBILACION_PARCIALField;
            }
            set {
                this.pORCENTAJE_JUBILACION_PARCIALField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ACTIVIDAD_SIN_FECHACIERTA {
            get {
                return this.aCTIVIDAD_SIN_FECHACIERTAField;
            }
            set {
                this.aCTIVIDAD_SIN_FECHACIERTAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FIJODISCONTINUO_PERIODICO {
            get {
                return this.fIJODISCONTINUO_PERIODICOField;
            }
            set {
                this.fIJODISCONTINUO_PERIODICOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PORC_JORNADA_PACTADA {
            get {
                return this.pORC_JORNADA_PACTADAField;
            }
            set {
                this.pORC_JORNADA_PACTADAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HORAS_ANUALES_TIEMPO_COMPLETO {
            get {
                return this.hORAS_ANUALES_TIEMPO_COMPLETOField;
            }
            set {
                this.hORAS_ANUALES_TIEMPO_COMPLETOField = value;
            }
        }
    }
}
