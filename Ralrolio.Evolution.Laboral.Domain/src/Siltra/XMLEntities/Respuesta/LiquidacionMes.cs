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
    public partial class LiquidacionMes
    {

        private Comun.Periodo mesLiquidativoField;

        private object[] itemsField;

        /// <remarks/>
        public Comun.Periodo MesLiquidativo
        {
            get
            {
                return this.mesLiquidativoField;
            }
            set
            {
                this.mesLiquidativoField = value;
            }
        }

        /// <remarks/>
        [XmlElement("DatosMes", typeof(DatosMes))]
        [XmlElement("Errores", typeof(Errores))]
        [XmlElement("Trabajadores", typeof(Trabajadores))]
        public object[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }
}
