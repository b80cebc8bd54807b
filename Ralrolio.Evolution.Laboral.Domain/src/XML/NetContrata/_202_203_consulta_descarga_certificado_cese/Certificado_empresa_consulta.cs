namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._202_203_consulta_descarga_certificado_cese {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class Certificado_empresa_consulta {
        
        private Certificado_empresa_consultaCERTIFICADO[] cERTIFICADOField;
        
        [System.Xml.Serialization.XmlElementAttribute("CERTIFICADO", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Certificado_empresa_consultaCERTIFICADO[] CERTIFICADO {
            get {
                return this.cERTIFICADOField;
            }
            set {
                this.cERTIFICADOField = value;
            }
        }
    }
}
