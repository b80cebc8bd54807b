using System;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._1_2_alta_baja_trabajador
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class DATOSOPERACION
    {
        private string eMPRESA_CCCField;

        private string eMPRESA_CIFField;

        private string uSOLIBRE_EMPRESAField;

        private string nOMBREField;

        private string pRIMER_APELLIDOField;

        private string sEGUNDO_APELLIDOField;

        private string fECHA_NACIMIENTOField;

        private string nUMERO_DOCUMENTOField;

        private DOC_TYPE tIPO_DOCUMENTOField;

        private string sEXOField;

        private string tELEFONOField;

        private string nUMERO_AFILIACIONField;

        private string nACIONALIDADField;

        private string pAISField;

        private string eSTUDIOSField;

        private DATOSOPERACIONDOMICILIO dOMICILIOField;

        private DATOSOPERACIONREPRESENTANTE rEPRESENTANTEField;

        private DATOSOPERACIONDATOS_ALTA_AFILIACION dATOS_ALTA_AFILIACIONField;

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
        public string NOMBRE
        {
            get
            {
                return this.nOMBREField;
            }
            set
            {
                this.nOMBREField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PRIMER_APELLIDO
        {
            get
            {
                return this.pRIMER_APELLIDOField;
            }
            set
            {
                this.pRIMER_APELLIDOField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SEGUNDO_APELLIDO
        {
            get
            {
                return this.sEGUNDO_APELLIDOField;
            }
            set
            {
                this.sEGUNDO_APELLIDOField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_NACIMIENTO
        {
            get
            {
                return this.fECHA_NACIMIENTOField;
            }
            set
            {
                this.fECHA_NACIMIENTOField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUMERO_DOCUMENTO
        {
            get
            {
                return this.nUMERO_DOCUMENTOField;
            }
            set
            {
                this.nUMERO_DOCUMENTOField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DOC_TYPE TIPO_DOCUMENTO
        {
            get
            {
                return this.tIPO_DOCUMENTOField;
            }
            set
            {
                this.tIPO_DOCUMENTOField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SEXO
        {
            get
            {
                return this.sEXOField;
            }
            set
            {
                this.sEXOField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string TELEFONO
        {
            get
            {
                return this.tELEFONOField;
            }
            set
            {
                this.tELEFONOField = value;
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
        public string NACIONALIDAD
        {
            get
            {
                return this.nACIONALIDADField;
            }
            set
            {
                this.nACIONALIDADField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PAIS
        {
            get
            {
                return this.pAISField;
            }
            set
            {
                this.pAISField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ESTUDIOS
        {
            get
            {
                return this.eSTUDIOSField;
            }
            set
            {
                this.eSTUDIOSField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOSOPERACIONDOMICILIO DOMICILIO
        {
            get
            {
                return this.dOMICILIOField;
            }
            set
            {
                this.dOMICILIOField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOSOPERACIONREPRESENTANTE REPRESENTANTE
        {
            get
            {
                return this.rEPRESENTANTEField;
            }
            set
            {
                this.rEPRESENTANTEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOSOPERACIONDATOS_ALTA_AFILIACION DATOS_ALTA_AFILIACION
        {
            get
            {
                return this.dATOS_ALTA_AFILIACIONField;
            }
            set
            {
                this.dATOS_ALTA_AFILIACIONField = value;
            }
        }
    }
}
