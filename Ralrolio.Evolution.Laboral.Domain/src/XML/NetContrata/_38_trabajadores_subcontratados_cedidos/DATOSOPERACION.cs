namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._38_trabajadores_subcontratados_cedidos {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class DATOSOPERACION {
        
        private string eMPRESA_CCCField;
        
        private string eMPRESA_CIFField;
        
        private string uSOLIBRE_EMPRESAField;
        
        private string nUMERO_AFILIACIONField;
        
        private string iDENTIFICADOR_PERSONA_FISICAField;
        
        private CESION_TYPE tIPO_CESIONField;
        
        private string cESION_CCCField;
        
        private string nUMERO_AFILIACION_CESIONField;
        
        private string fECHA_DESDEField;
        
        private string eMBARCACIONField;
        
        private ALTA_MODIFICACION_ELIMINACION_TYPE tAREAField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EMPRESA_CCC {
            get {
                return this.eMPRESA_CCCField;
            }
            set {
                this.eMPRESA_CCCField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EMPRESA_CIF {
            get {
                return this.eMPRESA_CIFField;
            }
            set {
                this.eMPRESA_CIFField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string USOLIBRE_EMPRESA {
            get {
                return this.uSOLIBRE_EMPRESAField;
            }
            set {
                this.uSOLIBRE_EMPRESAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUMERO_AFILIACION {
            get {
                return this.nUMERO_AFILIACIONField;
            }
            set {
                this.nUMERO_AFILIACIONField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IDENTIFICADOR_PERSONA_FISICA {
            get {
                return this.iDENTIFICADOR_PERSONA_FISICAField;
            }
            set {
                this.iDENTIFICADOR_PERSONA_FISICAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CESION_TYPE TIPO_CESION {
            get {
                return this.tIPO_CESIONField;
            }
            set {
                this.tIPO_CESIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CESION_CCC {
            get {
                return this.cESION_CCCField;
            }
            set {
                this.cESION_CCCField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUMERO_AFILIACION_CESION {
            get {
                return this.nUMERO_AFILIACION_CESIONField;
            }
            set {
                this.nUMERO_AFILIACION_CESIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_DESDE {
            get {
                return this.fECHA_DESDEField;
            }
            set {
                this.fECHA_DESDEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EMBARCACION {
            get {
                return this.eMBARCACIONField;
            }
            set {
                this.eMBARCACIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ALTA_MODIFICACION_ELIMINACION_TYPE TAREA {
            get {
                return this.tAREAField;
            }
            set {
                this.tAREAField = value;
            }
        }
    }
}
