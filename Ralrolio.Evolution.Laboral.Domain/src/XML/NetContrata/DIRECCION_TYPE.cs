namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DIRECCION_TYPE {
        
        private string nUMEROField;
        
        private string eSCALERAField;
        
        private string pUERTAField;
        
        private string tIPO_VIAField;
        
        private string cODIGO_MUNICIPIOField;
        
        private string pISOField;
        
        private string vIAField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUMERO {
            get {
                return this.nUMEROField;
            }
            set {
                this.nUMEROField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ESCALERA {
            get {
                return this.eSCALERAField;
            }
            set {
                this.eSCALERAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PUERTA {
            get {
                return this.pUERTAField;
            }
            set {
                this.pUERTAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TIPO_VIA {
            get {
                return this.tIPO_VIAField;
            }
            set {
                this.tIPO_VIAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CODIGO_MUNICIPIO {
            get {
                return this.cODIGO_MUNICIPIOField;
            }
            set {
                this.cODIGO_MUNICIPIOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PISO {
            get {
                return this.pISOField;
            }
            set {
                this.pISOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VIA {
            get {
                return this.vIAField;
            }
            set {
                this.vIAField = value;
            }
        }
    }
}
