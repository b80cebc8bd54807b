using System;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._111_pedir_huella {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HUELLASTIPOTYPE {
        
        private string tIPO_HUELLAField;
        
        private string cLAVE_CONTRATOField;
        
        private string iDENTIFICADORPFISICAField;
        
        private string fECHA_INICIOField;
        
        private CIFNIFTYPE cIF_NIF_EMPRESAField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TIPO_HUELLA {
            get {
                return this.tIPO_HUELLAField;
            }
            set {
                this.tIPO_HUELLAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CLAVE_CONTRATO {
            get {
                return this.cLAVE_CONTRATOField;
            }
            set {
                this.cLAVE_CONTRATOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IDENTIFICADORPFISICA {
            get {
                return this.iDENTIFICADORPFISICAField;
            }
            set {
                this.iDENTIFICADORPFISICAField = value;
            }
        }
        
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
        public CIFNIFTYPE CIF_NIF_EMPRESA {
            get {
                return this.cIF_NIF_EMPRESAField;
            }
            set {
                this.cIF_NIF_EMPRESAField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CIFNIFTYPE {
        
        private string cIF_NIFField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CIF_NIF {
            get {
                return this.cIF_NIFField;
            }
            set {
                this.cIF_NIFField = value;
            }
        }
    }
}
