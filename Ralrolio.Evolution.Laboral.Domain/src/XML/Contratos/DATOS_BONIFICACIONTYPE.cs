namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_BONIFICACIONTYPE {
        
        private string cODIGO_COLECTIVO_BONIFField;
        
        private string iNDIC_EMPLEAD_AUTONOMOField;
        
        private string eXCLUIDO_MENOR_30Field;
        
        private string lEY_31_2015Field;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CODIGO_COLECTIVO_BONIF {
            get {
                return this.cODIGO_COLECTIVO_BONIFField;
            }
            set {
                this.cODIGO_COLECTIVO_BONIFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INDIC_EMPLEAD_AUTONOMO {
            get {
                return this.iNDIC_EMPLEAD_AUTONOMOField;
            }
            set {
                this.iNDIC_EMPLEAD_AUTONOMOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EXCLUIDO_MENOR_30 {
            get {
                return this.eXCLUIDO_MENOR_30Field;
            }
            set {
                this.eXCLUIDO_MENOR_30Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LEY_31_2015 {
            get {
                return this.lEY_31_2015Field;
            }
            set {
                this.lEY_31_2015Field = value;
            }
        }
    }
}
