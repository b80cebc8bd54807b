using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.DCL
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.seg-social.es/creta/esquemas/V100/DCL")]
    [XmlRootAttribute(Namespace = "http://www.seg-social.es/creta/esquemas/V100/DCL", IsNullable = false)]
    public class DatosCabeceraDCL {

        public string AlcanceCalculo { get; set; }

        public string CuotaALiquidar { get; set; }

        public DatosEnvio DatosEnvio { get; set; }

        public DatosLiquidacion DatosLiquidacion { get; set; }
    }

    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.seg-social.es/creta/esquemas/V100/DCL")]
    [XmlRootAttribute(Namespace = "http://www.seg-social.es/creta/esquemas/V100/DCL", IsNullable = false)]
    public class DatosLiquidacion {
    
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.CtaCot Ccc { get; set; }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo PeriodoDesde { get; set; }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo PeriodoHasta { get; set; }

        public string DescripcionTipoLiquidacion { get; set; }

        public string RazonSocial { get; set; }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Ipf Empresario { get; set; }

        public string EntidadAtEp { get; set; }

        public string NumeroTrabajadores { get; set; }

        public string NumeroLiquidacion { get; set; }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo MesIngresoCuotasDiferidas { get; set; }
    }

    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.seg-social.es/creta/esquemas/V100/DCL")]
    [XmlRootAttribute(Namespace = "http://www.seg-social.es/creta/esquemas/V100/DCL", IsNullable = false)]
    public class LineaDCL {
    
        public string DescripcionLDCL { get; set; }

        public string BaseLDCL { get; set; }

        public string ImporteLDCL { get; set; }

    }

    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.seg-social.es/creta/esquemas/V100/DCL")]
    [XmlRootAttribute(Namespace = "http://www.seg-social.es/creta/esquemas/V100/DCL", IsNullable = false)]
    public class Liquidacion {

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.CtaCot Ccc { get; set; }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.CtaCot CccConcertado { get; set; }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo PeriodoDesde { get; set; }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo PeriodoHasta { get; set; }

        public string Tipo { get; set; }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Periodo FechaControl { get; set; }

        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.FechaHoraRecaudacion FechaHoraRecaudacion { get; set; }

        public string TipoDCL { get; set; }

        public DatosCabeceraDCL DatosCabeceraDCL { get; set; }

        public DatosCuerpoDCL DatosCuerpoDCL { get; set; }
    }
}
