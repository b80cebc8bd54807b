namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._112_anulacion {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ANULACION_MOVIMIENTOS_CONTRATADATOS_IDENTIFICACION {
        
        private string iDENTIFICADOR_COMUNICACIONField;
        
        private string nUMERODOCUMENTOField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IDENTIFICADOR_COMUNICACION {
            get {
                return this.iDENTIFICADOR_COMUNICACIONField;
            }
            set {
                this.iDENTIFICADOR_COMUNICACIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUMERODOCUMENTO {
            get {
                return this.nUMERODOCUMENTOField;
            }
            set {
                this.nUMERODOCUMENTOField = value;
            }
        }
    }
}
