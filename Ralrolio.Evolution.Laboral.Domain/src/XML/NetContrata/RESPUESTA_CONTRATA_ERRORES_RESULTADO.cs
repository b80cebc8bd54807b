using System.Xml.Serialization;
namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class RESPUESTA_CONTRATA_ERRORES_RESULTADO
    {
        
        private RESPUESTA_CONTRATA_RESULTADO rESULTADOField;
        
        public RESPUESTA_CONTRATA_ERRORES eRRORESField;
        
        /// <remarks/>
        public RESPUESTA_CONTRATA_RESULTADO RESULTADO
        {
            get
            {
                return this.rESULTADOField;
            }
            set
            {
                this.rESULTADOField = value;
            }
        }
        
        /// <remarks/>
        public RESPUESTA_CONTRATA_ERRORES ERRORES
        {
            get
            {
                return this.eRRORESField;
            }
            set
            {
                this.eRRORESField = value;
            }
        }
    }
}
