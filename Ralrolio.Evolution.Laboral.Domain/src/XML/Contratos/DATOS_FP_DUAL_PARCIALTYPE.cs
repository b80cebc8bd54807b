namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_FP_DUAL_PARCIALTYPE {
        
        private FECHA_PERIODOTYPE pRIMER_PERIODO_FORMATIVOField;
        
        private FECHA_PERIODOTYPE sEGUNDO_PERIODO_FORMATIVOField;
        
        private FECHA_PERIODOTYPE tERCER_PERIODO_FORMATIVOField;
        
        private FECHA_PERIODOTYPE cUARTO_PERIODO_FORMATIVOField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FECHA_PERIODOTYPE PRIMER_PERIODO_FORMATIVO {
            get {
                return this.pRIMER_PERIODO_FORMATIVOField;
            }
            set {
                this.pRIMER_PERIODO_FORMATIVOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FECHA_PERIODOTYPE SEGUNDO_PERIODO_FORMATIVO {
            get {
                return this.sEGUNDO_PERIODO_FORMATIVOField;
            }
            set {
                this.sEGUNDO_PERIODO_FORMATIVOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FECHA_PERIODOTYPE TERCER_PERIODO_FORMATIVO {
            get {
                return this.tERCER_PERIODO_FORMATIVOField;
            }
            set {
                this.tERCER_PERIODO_FORMATIVOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FECHA_PERIODOTYPE CUARTO_PERIODO_FORMATIVO {
            get {
                return this.cUARTO_PERIODO_FORMATIVOField;
            }
            set {
                this.cUARTO_PERIODO_FORMATIVOField = value;
            }
        }
    }
}
