using System;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._53_consulta_ccc_naf_receptor_notificaciones_electronicas {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DATOSOPERACION {
        
        private string eMPRESA_CCCField;
        
        private string uSOLIBRE_EMPRESAField;
        
        private string iD_AUTORIZACIONField;
        
        private string nUMERO_SEGURIDAD_SOCIALField;
        
        private string iDENTIFICADOR_PERSONA_FISICAField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="positiveInteger")]
        public string ID_AUTORIZACION {
            get {
                return this.iD_AUTORIZACIONField;
            }
            set {
                this.iD_AUTORIZACIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUMERO_SEGURIDAD_SOCIAL {
            get {
                return this.nUMERO_SEGURIDAD_SOCIALField;
            }
            set {
                this.nUMERO_SEGURIDAD_SOCIALField = value;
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
    }
}
