namespace Ralrolio.Evolution.Laboral.Domain.XML.Certificados {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Respuesta_Certificado_empresa {
        
        private RESPUESTA_CERTIFICADO_EMPRESA_TYPECuenta_cotizacion[] cuenta_cotizacionField;
        
        [System.Xml.Serialization.XmlElementAttribute("Cuenta_cotizacion", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RESPUESTA_CERTIFICADO_EMPRESA_TYPECuenta_cotizacion[] Cuenta_cotizacion {
            get {
                return this.cuenta_cotizacionField;
            }
            set {
                this.cuenta_cotizacionField = value;
            }
        }
    }
}
