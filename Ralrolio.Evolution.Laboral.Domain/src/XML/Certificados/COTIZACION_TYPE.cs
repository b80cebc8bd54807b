namespace Ralrolio.Evolution.Laboral.Domain.XML.Certificados {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class COTIZACION_TYPE {
        
        private string anoField;
        
        private string mesField;
        
        private string numDiasCotizadosField;
        
        private string baseCotizacionContingenciasComunesField;
        
        private string baseCotizacionDesempleoField;
        
        private string observacionesField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Ano {
            get {
                return this.anoField;
            }
            set {
                this.anoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Mes {
            get {
                return this.mesField;
            }
            set {
                this.mesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NumDiasCotizados {
            get {
                return this.numDiasCotizadosField;
            }
            set {
                this.numDiasCotizadosField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BaseCotizacionContingenciasComunes {
            get {
                return this.baseCotizacionContingenciasComunesField;
            }
            set {
                this.baseCotizacionContingenciasComunesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BaseCotizacionDesempleo {
            get {
                return this.baseCotizacionDesempleoField;
            }
            set {
                this.baseCotizacionDesempleoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Observaciones {
            get {
                return this.observacionesField;
            }
            set {
                this.observacionesField = value;
            }
        }
    }
}
