namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_BONIFICACIONTYPE_TRANSFORMACION {
        
        private string aCOGIDO_MATERNIDAD_EXCEDENCIAField;
        
        private string cOLECTIVO_DISCAPACITADOSField;
        
        private string cODIGO_COLECTIVO_BONIFField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ACOGIDO_MATERNIDAD_EXCEDENCIA {
            get {
                return this.aCOGIDO_MATERNIDAD_EXCEDENCIAField;
            }
            set {
                this.aCOGIDO_MATERNIDAD_EXCEDENCIAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string COLECTIVO_DISCAPACITADOS {
            get {
                return this.cOLECTIVO_DISCAPACITADOSField;
            }
            set {
                this.cOLECTIVO_DISCAPACITADOSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CODIGO_COLECTIVO_BONIF {
            get {
                return this.cODIGO_COLECTIVO_BONIFField;
            }
            set {
                this.cODIGO_COLECTIVO_BONIFField = value;
            }
        }
    }
}
