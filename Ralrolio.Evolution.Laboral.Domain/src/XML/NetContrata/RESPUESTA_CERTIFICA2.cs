namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class RESPUESTA_CERTIFICA2 : RespuestaNetContrata {
        
        private DATOS_TRABAJADOR dATOS_TRABAJADORField;
        
        private OPERACION oPERACIONField;
        
        /// <remarks/>
        public DATOS_TRABAJADOR DATOS_TRABAJADOR {
            get {
                return this.dATOS_TRABAJADORField;
            }
            set {
                this.dATOS_TRABAJADORField = value;
            }
        }
        
        /// <remarks/>
        public OPERACION OPERACION {
            get {
                return this.oPERACIONField;
            }
            set {
                this.oPERACIONField = value;
            }
        }
    }
}
