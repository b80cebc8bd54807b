using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._41_alta_baja_modificacion_usuarios_secundarios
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

        private string iD_AUTORIZACIONField;

        private DATOSOPERACIONTIPO_ACCION tIPO_ACCIONField;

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
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string ID_AUTORIZACION
        {
            get
            {
                return this.iD_AUTORIZACIONField;
            }
            set
            {
                this.iD_AUTORIZACIONField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOSOPERACIONTIPO_ACCION TIPO_ACCION
        {
            get
            {
                return this.tIPO_ACCIONField;
            }
            set
            {
                this.tIPO_ACCIONField = value;
            }
        }
    }
}
