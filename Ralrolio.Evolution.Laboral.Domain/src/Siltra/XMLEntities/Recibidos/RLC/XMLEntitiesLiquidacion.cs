using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RLC
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.seg-social.es/creta/esquemas/V100/ReciboLiquidacionCotizaciones")]
    [XmlRootAttribute(Namespace = "http://www.seg-social.es/creta/esquemas/V100/ReciboLiquidacionCotizaciones", IsNullable = false)]
    public class Liquidacion
    {
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.CtaCot Ccc { get; set; }

       public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.CtaCot CccConcertado { get; set; }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo PeriodoDesde { get; set; }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo PeriodoHasta { get; set; }

        public string Tipo { get; set; }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo FechaControl { get; set; }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.FechaHoraRecaudacion FechaHoraRecaudacion { get; set; }

        public string TipoRLC { get; set; }

        public DatosCabeceraRLC DatosCabeceraRLC { get; set; }

        [XmlArrayItemAttribute("LineaRLC", IsNullable = false)]
        public LineaRLC[] DatosCuerpoRLC { get; set; }

        public DatosPiePaginaRLC DatosPiePaginaRLC { get; set; }
    }

    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.seg-social.es/creta/esquemas/V100/ReciboLiquidacionCotizaciones")]
    [XmlRootAttribute(Namespace = "http://www.seg-social.es/creta/esquemas/V100/ReciboLiquidacionCotizaciones", IsNullable = false)]
    public class PeriodoPagoPE
    {

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo PeriodoDesde { get; set; }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo PeriodoHasta { get; set; }
    }
}
