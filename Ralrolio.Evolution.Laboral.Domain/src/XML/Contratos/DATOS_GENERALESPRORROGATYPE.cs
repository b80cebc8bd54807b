namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_GENERALESPRORROGATYPE {
        
        private string fECHA_INICIOField;
        
        private string fECHA_FINField;
        
        private string iNDICADOR_CONV_COLField;
        
        private string iNDICADOR_DISCONTINUIDADField;
        
        private string iND_EMPRESA_AAPP_UNIVERSIDADField;
        
        private string iND_PERIODO_AUTORIZA_DURACIONField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_INICIO {
            get {
                return this.fECHA_INICIOField;
            }
            set {
                this.fECHA_INICIOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_FIN {
            get {
                return this.fECHA_FINField;
            }
            set {
                this.fECHA_FINField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INDICADOR_CONV_COL {
            get {
                return this.iNDICADOR_CONV_COLField;
            }
            set {
                this.iNDICADOR_CONV_COLField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INDICADOR_DISCONTINUIDAD {
            get {
                return this.iNDICADOR_DISCONTINUIDADField;
            }
            set {
                this.iNDICADOR_DISCONTINUIDADField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_EMPRESA_AAPP_UNIVERSIDAD {
            get {
                return this.iND_EMPRESA_AAPP_UNIVERSIDADField;
            }
            set {
                this.iND_EMPRESA_AAPP_UNIVERSIDADField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_PERIODO_AUTORIZA_DURACION {
            get {
                return this.iND_PERIODO_AUTORIZA_DURACIONField;
            }
            set {
                this.iND_PERIODO_AUTORIZA_DURACIONField = value;
            }
        }
    }
}
