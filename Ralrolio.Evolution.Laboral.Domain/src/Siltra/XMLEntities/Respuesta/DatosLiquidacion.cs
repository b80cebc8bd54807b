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
    public partial class DatosLiquidacion
    {

        private Dato[] datoField;

        /// <remarks/>
        [XmlElement("Dato")]
        public Dato[] Dato
        {
            get
            {
                return this.datoField;
            }
            set
            {
                this.datoField = value;
            }
        }
    }
}
