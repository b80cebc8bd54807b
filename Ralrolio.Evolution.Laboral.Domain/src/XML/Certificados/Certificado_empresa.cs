namespace Ralrolio.Evolution.Laboral.Domain.XML.Certificados {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Certificado_empresa {
        
        private CUENTA_COTIZACION_TYPE[] cuenta_cotizacionField;
        
        [System.Xml.Serialization.XmlElementAttribute("Cuenta_cotizacion", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CUENTA_COTIZACION_TYPE[] Cuenta_cotizacion {
            get {
                return this.cuenta_cotizacionField;
            }
            set {
                this.cuenta_cotizacionField = value;
            }
        }
    }
}
