namespace Ralrolio.Evolution.Laboral.Domain.XML.Certificados {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class COMUNICACION_UNICATYPE {
        
        private REPRESENTANTETYPE datos_RepresentanteField;
        
        private EMPRESATYPE datos_EmpresaField;
        
        private TRABAJADORTYPE[] datos_TrabajadorField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public REPRESENTANTETYPE Datos_Representante {
            get {
                return this.datos_RepresentanteField;
            }
            set {
                this.datos_RepresentanteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EMPRESATYPE Datos_Empresa {
            get {
                return this.datos_EmpresaField;
            }
            set {
                this.datos_EmpresaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Datos_Trabajador", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TRABAJADORTYPE[] Datos_Trabajador {
            get {
                return this.datos_TrabajadorField;
            }
            set {
                this.datos_TrabajadorField = value;
            }
        }
    }
}
