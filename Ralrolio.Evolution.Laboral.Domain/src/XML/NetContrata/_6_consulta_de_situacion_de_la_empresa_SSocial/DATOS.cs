namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._6_consulta_de_situacion_de_la_empresa_SSocial {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class DATOS {
        
        private DATOSOPERACION oPERACIONField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOSOPERACION OPERACION {
            get {
                return this.oPERACIONField;
            }
            set {
                this.oPERACIONField = value;
            }
        }
    }
}
