using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Respuesta
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Liquidacion
    {

        private Comun.CtaCot cccField;

        private object[] itemsField;

        private Comun.ItemsChoiceType[] itemsElementNameField;

        private Comun.FechaHoraRecaudacion fechaHoraRecaudacionField;

        private string numeroLiquidacionField;

        private Errores erroresField;

        private DatosLiquidacion datosLiquidacionField;

        private LiquidacionMes[] liquidacionMesField;

        private DatosNoTratados datosNoTratadosField;

        /// <remarks/>
        public Comun.CtaCot Ccc
        {
            get
            {
                return this.cccField;
            }
            set
            {
                this.cccField = value;
            }
        }

        /// <remarks/>
        [XmlElement("AceptarBasesAnteriores", typeof(Comun.AceptarBasesAnteriores))]
        [XmlElement("CccConcertado", typeof(Comun.CtaCot))]
        [XmlElement("FechaControl", typeof(Comun.Periodo))]
        [XmlElement("PeriodoDesde", typeof(Comun.Periodo))]
        [XmlElement("PeriodoHasta", typeof(Comun.Periodo))]
        [XmlElement("Tipo", typeof(string))]
        [XmlChoiceIdentifierAttribute("ItemsElementName")]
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

        /// <remarks/>
        [XmlElement("ItemsElementName")]
        [XmlIgnore()]
        public Comun.ItemsChoiceType[] ItemsElementName
        {
            get
            {
                return this.itemsElementNameField;
            }
            set
            {
                this.itemsElementNameField = value;
            }
        }

        /// <remarks/>
        public Comun.FechaHoraRecaudacion FechaHoraRecaudacion
        {
            get
            {
                return this.fechaHoraRecaudacionField;
            }
            set
            {
                this.fechaHoraRecaudacionField = value;
            }
        }

        /// <remarks/>
        public string NumeroLiquidacion
        {
            get
            {
                return this.numeroLiquidacionField;
            }
            set
            {
                this.numeroLiquidacionField = value;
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

        /// <remarks/>
        [XmlElement("DatosLiquidacion", typeof(DatosLiquidacion))]
        public DatosLiquidacion DatosLiquidacion
        {
            get
            {
                return this.datosLiquidacionField;
            }
            set
            {
                this.datosLiquidacionField = value;
            }
        }

        /// <remarks/>
        [XmlElement("LiquidacionMes")]
        public LiquidacionMes[] LiquidacionMes
        {
            get
            {
                return this.liquidacionMesField;
            }
            set
            {
                this.liquidacionMesField = value;
            }
        }

        /// <remarks/>
        public DatosNoTratados DatosNoTratados
        {
            get
            {
                return this.datosNoTratadosField;
            }
            set
            {
                this.datosNoTratadosField = value;
            }
        }
    }
}
