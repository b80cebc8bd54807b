namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._75_incapacidad_temporal
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class DATOSOPERACION
    {

        private string eMPRESA_CCCField;

        private string uSOLIBRE_EMPRESAField;

        private string nUMERO_AFILIACIONField;

        private string cONTINGENCIAField;

        private string fECHA_BAJAField;

        private string tIPO_CTTOField;

        private string pUESTOTRABAJOField;

        private string fUNC_DESEMPEField;

        private string oCUPACIONField;

        private string sUM_BASE_COTIZField;

        private string sUM_DIAS_COTIZField;

        private string bASE_COTIZField;

        private string dIAS_COTIZ_MESField;

        private string cOTIZ_AANT_OTROS_CONCEField;

        private string dIAS_COTIZ_AANT_OTROS_CONCEField;

        private string cOTIZ_AANT_HORAS_EXTRAField;

        private string dIAS_COTIZ_AANT_HORAS_EXTRAField;

        private string cOTIZ_AANT_FECHA_AT_EPField;

        private object tIPO_VIAField;

        private object vIAField;

        private object nUMEROField;

        private object eSCALERAField;

        private object pISOField;

        private string bISField;

        private bool bISFieldSpecified;

        private object pUERTAField;

        private object cOD_POSTField;

        private object tEL_FIJOField;

        private object tEL_MOVILField;

        private object lOCALIDADField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EMPRESA_CCC
        {
            get
            {
                return this.eMPRESA_CCCField;
            }
            set
            {
                this.eMPRESA_CCCField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string USOLIBRE_EMPRESA
        {
            get
            {
                return this.uSOLIBRE_EMPRESAField;
            }
            set
            {
                this.uSOLIBRE_EMPRESAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUMERO_AFILIACION
        {
            get
            {
                return this.nUMERO_AFILIACIONField;
            }
            set
            {
                this.nUMERO_AFILIACIONField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTINGENCIA
        {
            get
            {
                return this.cONTINGENCIAField;
            }
            set
            {
                this.cONTINGENCIAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_BAJA
        {
            get
            {
                return this.fECHA_BAJAField;
            }
            set
            {
                this.fECHA_BAJAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TIPO_CTTO
        {
            get
            {
                return this.tIPO_CTTOField;
            }
            set
            {
                this.tIPO_CTTOField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PUESTOTRABAJO
        {
            get
            {
                return this.pUESTOTRABAJOField;
            }
            set
            {
                this.pUESTOTRABAJOField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FUNC_DESEMPE
        {
            get
            {
                return this.fUNC_DESEMPEField;
            }
            set
            {
                this.fUNC_DESEMPEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OCUPACION
        {
            get
            {
                return this.oCUPACIONField;
            }
            set
            {
                this.oCUPACIONField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUM_BASE_COTIZ
        {
            get
            {
                return this.sUM_BASE_COTIZField;
            }
            set
            {
                this.sUM_BASE_COTIZField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUM_DIAS_COTIZ
        {
            get
            {
                return this.sUM_DIAS_COTIZField;
            }
            set
            {
                this.sUM_DIAS_COTIZField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BASE_COTIZ
        {
            get
            {
                return this.bASE_COTIZField;
            }
            set
            {
                this.bASE_COTIZField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DIAS_COTIZ_MES
        {
            get
            {
                return this.dIAS_COTIZ_MESField;
            }
            set
            {
                this.dIAS_COTIZ_MESField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string COTIZ_AANT_OTROS_CONCE
        {
            get
            {
                return this.cOTIZ_AANT_OTROS_CONCEField;
            }
            set
            {
                this.cOTIZ_AANT_OTROS_CONCEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DIAS_COTIZ_AANT_OTROS_CONCE
        {
            get
            {
                return this.dIAS_COTIZ_AANT_OTROS_CONCEField;
            }
            set
            {
                this.dIAS_COTIZ_AANT_OTROS_CONCEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string COTIZ_AANT_HORAS_EXTRA
        {
            get
            {
                return this.cOTIZ_AANT_HORAS_EXTRAField;
            }
            set
            {
                this.cOTIZ_AANT_HORAS_EXTRAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DIAS_COTIZ_AANT_HORAS_EXTRA
        {
            get
            {
                return this.dIAS_COTIZ_AANT_HORAS_EXTRAField;
            }
            set
            {
                this.dIAS_COTIZ_AANT_HORAS_EXTRAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string COTIZ_AANT_FECHA_AT_EP
        {
            get
            {
                return this.cOTIZ_AANT_FECHA_AT_EPField;
            }
            set
            {
                this.cOTIZ_AANT_FECHA_AT_EPField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object TIPO_VIA
        {
            get
            {
                return this.tIPO_VIAField;
            }
            set
            {
                this.tIPO_VIAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object VIA
        {
            get
            {
                return this.vIAField;
            }
            set
            {
                this.vIAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object NUMERO
        {
            get
            {
                return this.nUMEROField;
            }
            set
            {
                this.nUMEROField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object ESCALERA
        {
            get
            {
                return this.eSCALERAField;
            }
            set
            {
                this.eSCALERAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object PISO
        {
            get
            {
                return this.pISOField;
            }
            set
            {
                this.pISOField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BIS
        {
            get
            {
                return this.bISField;
            }
            set
            {
                this.bISField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BISSpecified
        {
            get
            {
                return this.bISFieldSpecified;
            }
            set
            {
                this.bISFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object PUERTA
        {
            get
            {
                return this.pUERTAField;
            }
            set
            {
                this.pUERTAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object COD_POST
        {
            get
            {
                return this.cOD_POSTField;
            }
            set
            {
                this.cOD_POSTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object TEL_FIJO
        {
            get
            {
                return this.tEL_FIJOField;
            }
            set
            {
                this.tEL_FIJOField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object TEL_MOVIL
        {
            get
            {
                return this.tEL_MOVILField;
            }
            set
            {
                this.tEL_MOVILField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object LOCALIDAD
        {
            get
            {
                return this.lOCALIDADField;
            }
            set
            {
                this.lOCALIDADField = value;
            }
        }
    }

}
