using System;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._14_informe_datos_cotizacion_periodo_ccc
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

        private string fECHAField;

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
        public string FECHA
        {
            get
            {
                return this.fECHAField;
            }
            set
            {
                this.fECHAField = value;
            }
        }
    }
}
