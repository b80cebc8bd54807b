using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._49_modificacion_domicilio_cuentas_de_cotizacion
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

        private DOMICILIO_TYPE dOMICILIO_EMPRESAField;

        private DOMICILIO_TYPE dOMICILIO_ACTIVIDADField;

        private DOMICILIO_NOTIFICACION_TYPE dOMICILIO_NOTIFICACIONField;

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
    }
}
