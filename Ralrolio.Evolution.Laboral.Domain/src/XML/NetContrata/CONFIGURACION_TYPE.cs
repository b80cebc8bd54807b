namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CONFIGURACION_TYPE {
        
        private string cIFField;
        
        private string cIF_USUARIOField;
        
        private string cERTIFICADOField;
        
        private uint oPCIONField;
        
        private bool oPCIONFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CIF {
            get {
                return this.cIFField;
            }
            set {
                this.cIFField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CIF_USUARIO {
            get {
                return this.cIF_USUARIOField;
            }
            set {
                this.cIF_USUARIOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CERTIFICADO {
            get {
                return this.cERTIFICADOField;
            }
            set {
                this.cERTIFICADOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public uint OPCION {
            get {
                return this.oPCIONField;
            }
            set {
                this.oPCIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OPCIONSpecified {
            get {
                return this.oPCIONFieldSpecified;
            }
            set {
                this.oPCIONFieldSpecified = value;
            }
        }
    }
}
