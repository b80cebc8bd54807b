using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._47_solicitud_asignacion_ccc_empresario_individual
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

        private string nUMERO_SEGURIDAD_SOCIALField;

        private string iDENTIFICADOR_PERSONA_FISICAField;

        private DATOSOPERACIONCCC_SOLICITADO cCC_SOLICITADOField;

        private DATOSOPERACIONREGIMEN rEGIMENField;

        private DOMICILIO_TYPE dOMICILIO_EMPRESAField;

        private DOMICILIO_TYPE dOMICILIO_ACTIVIDADField;

        private DOMICILIO_NOTIFICACION_TYPE dOMICILIO_NOTIFICACIONField;

        private string cNAE09Field;

        private string tIPO_RELACION_LABORALField;

        private string fECHA_INICIO_ACTIVIDADField;

        private string eNT_ACC_TRABAJOField;

        private string fECHA_ENT_ACC_TRABAJOField;

        private MUTUA_IT_TYPE mUTUA_INCAPACIDAD_TEMPORALField;

        private string cUENTA_COTIZACION_ANTERIORField;

        private DATOSOPERACIONTRABAJADORES_ESTRUCTURA tRABAJADORES_ESTRUCTURAField;

        private bool tRABAJADORES_ESTRUCTURAFieldSpecified;

        private DATOSOPERACIONTRABAJADORES_CEDIDOS tRABAJADORES_CEDIDOSField;

        private bool tRABAJADORES_CEDIDOSFieldSpecified;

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
        public string NUMERO_SEGURIDAD_SOCIAL
        {
            get
            {
                return this.nUMERO_SEGURIDAD_SOCIALField;
            }
            set
            {
                this.nUMERO_SEGURIDAD_SOCIALField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IDENTIFICADOR_PERSONA_FISICA
        {
            get
            {
                return this.iDENTIFICADOR_PERSONA_FISICAField;
            }
            set
            {
                this.iDENTIFICADOR_PERSONA_FISICAField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOSOPERACIONCCC_SOLICITADO CCC_SOLICITADO
        {
            get
            {
                return this.cCC_SOLICITADOField;
            }
            set
            {
                this.cCC_SOLICITADOField = value;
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
        public DATOSOPERACIONTRABAJADORES_ESTRUCTURA TRABAJADORES_ESTRUCTURA
        {
            get
            {
                return this.tRABAJADORES_ESTRUCTURAField;
            }
            set
            {
                this.tRABAJADORES_ESTRUCTURAField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool TRABAJADORES_ESTRUCTURASpecified
        {
            get
            {
                return this.tRABAJADORES_ESTRUCTURAFieldSpecified;
            }
            set
            {
                this.tRABAJADORES_ESTRUCTURAFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOSOPERACIONTRABAJADORES_CEDIDOS TRABAJADORES_CEDIDOS
        {
            get
            {
                return this.tRABAJADORES_CEDIDOSField;
            }
            set
            {
                this.tRABAJADORES_CEDIDOSField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool TRABAJADORES_CEDIDOSSpecified
        {
            get
            {
                return this.tRABAJADORES_CEDIDOSFieldSpecified;
            }
            set
            {
                this.tRABAJADORES_CEDIDOSFieldSpecified = value;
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
