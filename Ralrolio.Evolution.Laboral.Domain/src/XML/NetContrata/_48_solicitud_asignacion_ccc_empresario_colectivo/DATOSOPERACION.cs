using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._48_solicitud_asignacion_ccc_empresario_colectivo
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true)]
    public class DATOSOPERACION
    {

        private string eMPRESA_CCCField;

        private string eMPRESA_CIFField;

        private string uSOLIBRE_EMPRESAField;

        private DATOSOPERACIONREGIMEN rEGIMENField;

        private DATOSOPERACIONGRUPOS_TIPO_SOCIEDADES gRUPOS_TIPO_SOCIEDADESField;

        private DOMICILIO_TYPE dOMICILIO_EMPRESAField;

        private DOMICILIO_TYPE dOMICILIO_ACTIVIDADField;

        private DOMICILIO_NOTIFICACION_TYPE dOMICILIO_NOTIFICACIONField;

        private string fECHA_CONSTITUCIONField;

        private string tIPO_SOCIEDAD_COOPERATIVAField;

        private DATOSOPERACIONTIPO_REGISTRO tIPO_REGISTROField;

        private string nUMERO_REGISTROField;

        private string pROVINCIAField;

        private string tOMOField;

        private string lIBROField;

        private string fOLIOField;

        private string sECCIONField;

        private string hOJAField;

        private DATOSOPERACIONANOT_INS aNOT_INSField;

        private bool aNOT_INSFieldSpecified;

        private string cNAE09Field;

        private string tIPO_RELACION_LABORALField;

        private string fECHA_INICIO_ACTIVIDADField;

        private string eNT_ACC_TRABAJOField;

        private string fECHA_ENT_ACC_TRABAJOField;

        private MUTUA_IT_TYPE mUTUA_INCAPACIDAD_TEMPORALField;

        private string cUENTA_COTIZACION_ANTERIORField;

        private string cONVENIO_COLECTIVOField;

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOSOPERACIONREGIMEN REGIMEN
        {
            get
            {
                return this.rEGIMENField;
            }
            set
            {
                this.rEGIMENField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOSOPERACIONGRUPOS_TIPO_SOCIEDADES GRUPOS_TIPO_SOCIEDADES
        {
            get
            {
                return this.gRUPOS_TIPO_SOCIEDADESField;
            }
            set
            {
                this.gRUPOS_TIPO_SOCIEDADESField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DOMICILIO_TYPE DOMICILIO_EMPRESA
        {
            get
            {
                return this.dOMICILIO_EMPRESAField;
            }
            set
            {
                this.dOMICILIO_EMPRESAField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DOMICILIO_TYPE DOMICILIO_ACTIVIDAD
        {
            get
            {
                return this.dOMICILIO_ACTIVIDADField;
            }
            set
            {
                this.dOMICILIO_ACTIVIDADField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DOMICILIO_NOTIFICACION_TYPE DOMICILIO_NOTIFICACION
        {
            get
            {
                return this.dOMICILIO_NOTIFICACIONField;
            }
            set
            {
                this.dOMICILIO_NOTIFICACIONField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_CONSTITUCION
        {
            get
            {
                return this.fECHA_CONSTITUCIONField;
            }
            set
            {
                this.fECHA_CONSTITUCIONField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string TIPO_SOCIEDAD_COOPERATIVA
        {
            get
            {
                return this.tIPO_SOCIEDAD_COOPERATIVAField;
            }
            set
            {
                this.tIPO_SOCIEDAD_COOPERATIVAField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOSOPERACIONTIPO_REGISTRO TIPO_REGISTRO
        {
            get
            {
                return this.tIPO_REGISTROField;
            }
            set
            {
                this.tIPO_REGISTROField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string NUMERO_REGISTRO
        {
            get
            {
                return this.nUMERO_REGISTROField;
            }
            set
            {
                this.nUMERO_REGISTROField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PROVINCIA
        {
            get
            {
                return this.pROVINCIAField;
            }
            set
            {
                this.pROVINCIAField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string TOMO
        {
            get
            {
                return this.tOMOField;
            }
            set
            {
                this.tOMOField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string LIBRO
        {
            get
            {
                return this.lIBROField;
            }
            set
            {
                this.lIBROField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string FOLIO
        {
            get
            {
                return this.fOLIOField;
            }
            set
            {
                this.fOLIOField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string SECCION
        {
            get
            {
                return this.sECCIONField;
            }
            set
            {
                this.sECCIONField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string HOJA
        {
            get
            {
                return this.hOJAField;
            }
            set
            {
                this.hOJAField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOSOPERACIONANOT_INS ANOT_INS
        {
            get
            {
                return this.aNOT_INSField;
            }
            set
            {
                this.aNOT_INSField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool ANOT_INSSpecified
        {
            get
            {
                return this.aNOT_INSFieldSpecified;
            }
            set
            {
                this.aNOT_INSFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string CNAE09
        {
            get
            {
                return this.cNAE09Field;
            }
            set
            {
                this.cNAE09Field = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string TIPO_RELACION_LABORAL
        {
            get
            {
                return this.tIPO_RELACION_LABORALField;
            }
            set
            {
                this.tIPO_RELACION_LABORALField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_INICIO_ACTIVIDAD
        {
            get
            {
                return this.fECHA_INICIO_ACTIVIDADField;
            }
            set
            {
                this.fECHA_INICIO_ACTIVIDADField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string ENT_ACC_TRABAJO
        {
            get
            {
                return this.eNT_ACC_TRABAJOField;
            }
            set
            {
                this.eNT_ACC_TRABAJOField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_ENT_ACC_TRABAJO
        {
            get
            {
                return this.fECHA_ENT_ACC_TRABAJOField;
            }
            set
            {
                this.fECHA_ENT_ACC_TRABAJOField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MUTUA_IT_TYPE MUTUA_INCAPACIDAD_TEMPORAL
        {
            get
            {
                return this.mUTUA_INCAPACIDAD_TEMPORALField;
            }
            set
            {
                this.mUTUA_INCAPACIDAD_TEMPORALField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CUENTA_COTIZACION_ANTERIOR
        {
            get
            {
                return this.cUENTA_COTIZACION_ANTERIORField;
            }
            set
            {
                this.cUENTA_COTIZACION_ANTERIORField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONVENIO_COLECTIVO
        {
            get
            {
                return this.cONVENIO_COLECTIVOField;
            }
            set
            {
                this.cONVENIO_COLECTIVOField = value;
            }
        }
    }
}
