namespace Ralrolio.Evolution.Laboral.Domain.XML.Certificados {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CUENTA_COTIZACION_TYPE {
        
        private REPRESENTANTE_TYPE datos_RepresentanteField;
        
        private EMPRESA_TYPE datos_EmpresaField;
        
        private TRABAJADOR_TYPE[] datos_TrabajadorField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public REPRESENTANTE_TYPE Datos_Representante {
            get {
                return this.datos_RepresentanteField;
            }
            set {
                this.datos_RepresentanteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EMPRESA_TYPE Datos_Empresa {
            get {
                return this.datos_EmpresaField;
            }
            set {
                this.datos_EmpresaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Datos_Trabajador", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TRABAJADOR_TYPE[] Datos_Trabajador {
            get {
                return this.datos_TrabajadorField;
            }
            set {
                this.datos_TrabajadorField = value;
            }
        }
    }
}
