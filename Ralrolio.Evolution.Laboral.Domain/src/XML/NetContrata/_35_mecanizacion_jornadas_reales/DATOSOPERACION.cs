namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._35_mecanizacion_jornadas_reales {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DATOSOPERACION {
        
        private string nUMERO_AFILIACIONField;
        
        private string eMPRESA_CCCField;
        
        private string iDENTIFICADOR_PERSONA_FISICAField;
        
        private string sECUENCIAField;
        
        private string mESField;
        
        private string aNIOField;
        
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
        public string SECUENCIA {
            get {
                return this.sECUENCIAField;
            }
            set {
                this.sECUENCIAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MES {
            get {
                return this.mESField;
            }
            set {
                this.mESField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ANIO {
            get {
                return this.aNIOField;
            }
            set {
                this.aNIOField = value;
            }
        }
    }
}
