using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Respuesta
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public partial class Dato
    {

        private Comun.TipoDato tipoDatoField;

        private string codigoField;

        private string valorField;

        private Errores erroresField;

        /// <remarks/>
        public Comun.TipoDato TipoDato
        {
            get
            {
                return this.tipoDatoField;
            }
            set
            {
                this.tipoDatoField = value;
            }
        }

        /// <remarks/>
        public string Codigo
        {
            get
            {
                return this.codigoField;
            }
            set
            {
                this.codigoField = value;
            }
        }

        /// <remarks/>
        public string Valor
        {
            get
            {
                return this.valorField;
            }
            set
            {
                this.valorField = value;
            }
        }

        /// <remarks/>
        [XmlElement("Errores", typeof(Errores))]
        public Errores Errores
        {
            get
            {
                return this.erroresField;
            }
            set
            {
                this.erroresField = value;
            }
        }
    }
}
