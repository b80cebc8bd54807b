using System;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._110_consulta_id_contrato {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class IDCONTRATO_TIPO {
        
        private DOC_TYPE tIPODOCField;
        
        private string nIF_NIEField;
        
        private string fECHA_ALTAField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DOC_TYPE TIPODOC {
            get {
                return this.tIPODOCField;
            }
            set {
                this.tIPODOCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NIF_NIE {
            get {
                return this.nIF_NIEField;
            }
            set {
                this.nIF_NIEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_ALTA {
            get {
                return this.fECHA_ALTAField;
            }
            set {
                this.fECHA_ALTAField = value;
            }
        }
    }
}
