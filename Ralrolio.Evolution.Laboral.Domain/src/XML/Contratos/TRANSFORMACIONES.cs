namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TRANSFORMACIONES {
        
        private TRANSFORMACION_109TYPE[] tRANSFORMACION_109Field;
        
        private TRANSFORMACION_139TYPE[] tRANSFORMACION_139Field;
        
        private TRANSFORMACION_189TYPE[] tRANSFORMACION_189Field;
        
        private TRANSFORMACION_209TYPE[] tRANSFORMACION_209Field;
        
        private TRANSFORMACION_239TYPE[] tRANSFORMACION_239Field;
        
        private TRANSFORMACION_289TYPE[] tRANSFORMACION_289Field;
        
        private TRANSFORMACION_309TYPE[] tRANSFORMACION_309Field;
        
        private TRANSFORMACION_339TYPE[] tRANSFORMACION_339Field;
        
        private TRANSFORMACION_389TYPE[] tRANSFORMACION_389Field;
        
        [System.Xml.Serialization.XmlElementAttribute("TRANSFORMACION_109", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TRANSFORMACION_109TYPE[] TRANSFORMACION_109 {
            get {
                return this.tRANSFORMACION_109Field;
            }
            set {
                this.tRANSFORMACION_109Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TRANSFORMACION_139", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TRANSFORMACION_139TYPE[] TRANSFORMACION_139 {
            get {
                return this.tRANSFORMACION_139Field;
            }
            set {
                this.tRANSFORMACION_139Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TRANSFORMACION_189", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TRANSFORMACION_189TYPE[] TRANSFORMACION_189 {
            get {
                return this.tRANSFORMACION_189Field;
            }
            set {
                this.tRANSFORMACION_189Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TRANSFORMACION_209", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TRANSFORMACION_209TYPE[] TRANSFORMACION_209 {
            get {
                return this.tRANSFORMACION_209Field;
            }
            set {
                this.tRANSFORMACION_209Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TRANSFORMACION_239", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TRANSFORMACION_239TYPE[] TRANSFORMACION_239 {
            get {
                return this.tRANSFORMACION_239Field;
            }
            set {
                this.tRANSFORMACION_239Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TRANSFORMACION_289", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TRANSFORMACION_289TYPE[] TRANSFORMACION_289 {
            get {
                return this.tRANSFORMACION_289Field;
            }
            set {
                this.tRANSFORMACION_289Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TRANSFORMACION_309", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TRANSFORMACION_309TYPE[] TRANSFORMACION_309 {
            get {
                return this.tRANSFORMACION_309Field;
            }
            set {
                this.tRANSFORMACION_309Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TRANSFORMACION_339", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TRANSFORMACION_339TYPE[] TRANSFORMACION_339 {
            get {
                return this.tRANSFORMACION_339Field;
            }
            set {
                this.tRANSFORMACION_339Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TRANSFORMACION_389", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TRANSFORMACION_389TYPE[] TRANSFORMACION_389 {
            get {
                return this.tRANSFORMACION_389Field;
            }
            set {
                this.tRANSFORMACION_389Field = value;
            }
        }
    }
}
