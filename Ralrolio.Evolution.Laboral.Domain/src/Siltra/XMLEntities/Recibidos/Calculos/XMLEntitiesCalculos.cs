using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.Calculos
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.seg-social.es/creta/esquemas/V100/Calculos")]
    [XmlRootAttribute(Namespace = "http://www.seg-social.es/creta/esquemas/V100/Calculos", IsNullable = false)]
    public class Calculos {

        public string Autorizado { get; set; }

        public string ReferenciaExterna { get; set; }

        public Liquidacion Liquidacion { get; set; }
    }

    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.seg-social.es/creta/esquemas/V100/Calculos")]
    [XmlRootAttribute(Namespace = "http://www.seg-social.es/creta/esquemas/V100/Calculos", IsNullable = false)]
    public class DatoCalculado {

        public string Codigo { get; set; }

        public string ValorBase { get; set; }

        public string ValorCuotaTrabajador { get; set; }

        public string ValorCuotaEmpresarial { get; set; }

        public string ValorCuotaTotal { get; set; }
    }

    [GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.seg-social.es/creta/esquemas/V100/Calculos")]
    [XmlRootAttribute(Namespace = "http://www.seg-social.es/creta/esquemas/V100/Calculos", IsNullable = false)]
    public class InformacionAfiliacion {

        public string GrupoCotizacion { get; set; }

        public string TipoContrato { get; set; }

        public string CoeficienteTiempoParcial { get; set; }

        public string CNAE { get; set; }

        public string ModalidadPesca { get; set; }

        [XmlElementAttribute("Epigrafe", typeof(string))]
        [XmlElementAttribute("Ocupacion", typeof(string))]
        [XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item { get; set; }
            
        [XmlIgnoreAttribute()]
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.ItemChoiceType ItemElementName { get; set; }

        public string TRL { get; set; }

        public string ColectivoEspecial { get; set; }

        public string CatProfesional { get; set; }

        public string NumJornadasReales { get; set; }

        public string ModalidadCotizSEA { get; set; }

        [XmlArrayItemAttribute("Peculiaridad", IsNullable = false)]
        public Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun.Peculiaridad[] Peculiaridades { get; set; }
    }
}
