using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._40_consulta_de_usuarios_secundarios
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true)]
    public class DATOSOPERACION
    {

        private string uSOLIBRE_EMPRESAField;

        private string iD_AUTORIZACIONField;

        private DATOSOPERACIONSITUACION sITUACIONField;

        private DATOSOPERACIONSITUACION_ACTIVO sITUACION_ACTIVOField;

        private bool sITUACION_ACTIVOFieldSpecified;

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
        public DATOSOPERACIONSITUACION SITUACION
        {
            get
            {
                return this.sITUACIONField;
            }
            set
            {
                this.sITUACIONField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOSOPERACIONSITUACION_ACTIVO SITUACION_ACTIVO
        {
            get
            {
                return this.sITUACION_ACTIVOField;
            }
            set
            {
                this.sITUACION_ACTIVOField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool SITUACION_ACTIVOSpecified
        {
            get
            {
                return this.sITUACION_ACTIVOFieldSpecified;
            }
            set
            {
                this.sITUACION_ACTIVOFieldSpecified = value;
            }
        }
    }
}
