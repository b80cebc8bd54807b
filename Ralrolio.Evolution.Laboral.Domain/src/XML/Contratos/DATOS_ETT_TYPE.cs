namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_ETT_TYPE {
        
        private CIFNIFTYPE cIF_NIF_EMPRESA_USUARIAField;
        
        private string cUENTA_COTIZACION_EMPRESA_USUARIAField;
        
        private string rAZON_SOCIAL_EMPRESA_USUARIAField;
        
        private string iND_CTO_PLANTILLAField;
        
        private string iND_EMPRESARIO_AUTONOMOField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CIFNIFTYPE CIF_NIF_EMPRESA_USUARIA {
            get {
                return this.cIF_NIF_EMPRESA_USUARIAField;
            }
            set {
                this.cIF_NIF_EMPRESA_USUARIAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CUENTA_COTIZACION_EMPRESA_USUARIA {
            get {
                return this.cUENTA_COTIZACION_EMPRESA_USUARIAField;
            }
            set {
                this.cUENTA_COTIZACION_EMPRESA_USUARIAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RAZON_SOCIAL_EMPRESA_USUARIA {
            get {
                return this.rAZON_SOCIAL_EMPRESA_USUARIAField;
            }
            set {
                this.rAZON_SOCIAL_EMPRESA_USUARIAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_CTO_PLANTILLA {
            get {
                return this.iND_CTO_PLANTILLAField;
            }
            set {
                this.iND_CTO_PLANTILLAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_EMPRESARIO_AUTONOMO {
            get {
                return this.iND_EMPRESARIO_AUTONOMOField;
            }
            set {
                this.iND_EMPRESARIO_AUTONOMOField = value;
            }
        }
    }
}
