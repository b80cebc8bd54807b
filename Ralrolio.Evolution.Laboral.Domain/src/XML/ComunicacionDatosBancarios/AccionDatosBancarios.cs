using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace Ralrolio.Evolution.Laboral.Domain.XML.ComunicacionDatosBancarios
{
    /// <remarks/>
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.seg-social.es/creta/esquemas/V100/ComunicacionDatosBancarios")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.seg-social.es/creta/esquemas/V100/ComunicacionDatosBancarios", IsNullable = false)]
    public class AccionDatosBancarios
    {
        private CtaCot cccField;

        private TipoMovimiento tipoMovimientoField;

        private TipoAccion tipoAccionField;

        private DatosBancarios datosBancariosField;

        public CtaCot Ccc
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

        public TipoMovimiento TipoMovimiento
        {
            get
            {
                return this.tipoMovimientoField;
            }
            set
            {
                this.tipoMovimientoField = value;
            }
        }

        public TipoAccion TipoAccion
        {
            get
            {
                return this.tipoAccionField;
            }
            set
            {
                this.tipoAccionField = value;
            }
        }

        public DatosBancarios DatosBancarios
        {
            get
            {
                return this.datosBancariosField;
            }
            set
            {
                this.datosBancariosField = value;
            }
        }
    }

}
