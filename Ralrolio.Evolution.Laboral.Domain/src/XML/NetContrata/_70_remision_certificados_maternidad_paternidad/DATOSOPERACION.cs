namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._70_remision_certificados_maternidad_paternidad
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

        private string eMPRESA_CIFField;

        private string uSOLIBRE_EMPRESAField;

        private string nUMERO_AFILIACIONField;

        private string fECHA_INICIOField;

        private NIF_NIE_SELECT_TYPE tIPO_DOCField;

        private string nIFNIEField;

        private SELECT_TIPO_SOLICITANTE sOLICITANTE_MOTIVOField;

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
        public string EMPRESA_CIF
        {
            get
            {
                return this.eMPRESA_CIFField;
            }
            set
            {
                this.eMPRESA_CIFField = value;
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
        public string FECHA_INICIO
        {
            get
            {
                return this.fECHA_INICIOField;
            }
            set
            {
                this.fECHA_INICIOField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NIF_NIE_SELECT_TYPE TIPO_DOC
        {
            get
            {
                return this.tIPO_DOCField;
            }
            set
            {
                this.tIPO_DOCField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NIFNIE
        {
            get
            {
                return this.nIFNIEField;
            }
            set
            {
                this.nIFNIEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SELECT_TIPO_SOLICITANTE SOLICITANTE_MOTIVO
        {
            get
            {
                return this.sOLICITANTE_MOTIVOField;
            }
            set
            {
                this.sOLICITANTE_MOTIVOField = value;
            }
        }
    }
}
