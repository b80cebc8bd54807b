namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._37_eliminacion_movimientos_previos {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DATOSOPERACION {
        
        private string eMPRESA_CCCField;
        
        private string uSOLIBRE_EMPRESAField;
        
        private string nUMERO_AFILIACIONField;
        
        private string iDENTIFICADOR_PERSONA_FISICAField;
        
        private string fECHA_REAL_SITUACIONField;
        
        private SITUACION_ALTA_BAJA_TYPE sITUACIONField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EMPRESA_CCC {
            get {
                return this.eMPRESA_CCCField;
            }
            set {
                this.eMPRESA_CCCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string USOLIBRE_EMPRESA {
            get {
                return this.uSOLIBRE_EMPRESAField;
            }
            set {
                this.uSOLIBRE_EMPRESAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUMERO_AFILIACION {
            get {
                return this.nUMERO_AFILIACIONField;
            }
            set {
                this.nUMERO_AFILIACIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IDENTIFICADOR_PERSONA_FISICA {
            get {
                return this.iDENTIFICADOR_PERSONA_FISICAField;
            }
            set {
                this.iDENTIFICADOR_PERSONA_FISICAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_REAL_SITUACION {
            get {
                return this.fECHA_REAL_SITUACIONField;
            }
            set {
                this.fECHA_REAL_SITUACIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SITUACION_ALTA_BAJA_TYPE SITUACION {
            get {
                return this.sITUACIONField;
            }
            set {
                this.sITUACIONField = value;
            }
        }
    }
}
