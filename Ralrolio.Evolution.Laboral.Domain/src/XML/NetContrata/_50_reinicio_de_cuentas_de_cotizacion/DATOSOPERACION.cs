using System;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._50_reinicio_de_cuentas_de_cotizacion {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DATOSOPERACION {
        
        private string eMPRESA_CCCField;
        
        private string eMPRESA_CIFField;
        
        private string uSOLIBRE_EMPRESAField;
        
        private DOMICILIO_TYPE dOMICILIO_EMPRESAField;
        
        private DOMICILIO_TYPE dOMICILIO_ACTIVIDADField;
        
        private DOMICILIO_NOTIFICACION_TYPE dOMICILIO_NOTIFICACIONField;
        
        private string cNAE09Field;

        private string eNT_ACC_TRABAJOField;

        private string fECHA_ENT_ACC_TRABAJOField;

        private string mES_VENCIMIENTO_ACC_TRABAJOField;

        private MUTUA_IT_TYPE mUTUA_INCAPACIDAD_TEMPORALField;

        private bool mUTUA_INCAPACIDAD_TEMPORALFieldSpecified;

        private string fECHA_MUTUA_IT_CCField;
        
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
        public string EMPRESA_CIF {
            get {
                return this.eMPRESA_CIFField;
            }
            set {
                this.eMPRESA_CIFField = value;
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
        public DOMICILIO_TYPE DOMICILIO_EMPRESA {
            get {
                return this.dOMICILIO_EMPRESAField;
            }
            set {
                this.dOMICILIO_EMPRESAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DOMICILIO_TYPE DOMICILIO_ACTIVIDAD {
            get {
                return this.dOMICILIO_ACTIVIDADField;
            }
            set {
                this.dOMICILIO_ACTIVIDADField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DOMICILIO_NOTIFICACION_TYPE DOMICILIO_NOTIFICACION {
            get {
                return this.dOMICILIO_NOTIFICACIONField;
            }
            set {
                this.dOMICILIO_NOTIFICACIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="positiveInteger")]
        public string CNAE09 {
            get {
                return this.cNAE09Field;
            }
            set {
                this.cNAE09Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="positiveInteger")]
        public string ENT_ACC_TRABAJO {
            get {
                return this.eNT_ACC_TRABAJOField;
            }
            set {
                this.eNT_ACC_TRABAJOField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_ENT_ACC_TRABAJO {
            get {
                return this.fECHA_ENT_ACC_TRABAJOField;
            }
            set {
                this.fECHA_ENT_ACC_TRABAJOField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MES_VENCIMIENTO_ACC_TRABAJO {
            get {
                return this.mES_VENCIMIENTO_ACC_TRABAJOField;
            }
            set {
                this.mES_VENCIMIENTO_ACC_TRABAJOField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MUTUA_IT_TYPE MUTUA_INCAPACIDAD_TEMPORAL {
            get {
                return this.mUTUA_INCAPACIDAD_TEMPORALField;
            }
            set {
                this.mUTUA_INCAPACIDAD_TEMPORALField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MUTUA_INCAPACIDAD_TEMPORALSpecified {
            get {
                return this.mUTUA_INCAPACIDAD_TEMPORALFieldSpecified;
            }
            set {
                this.mUTUA_INCAPACIDAD_TEMPORALFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_MUTUA_IT_CC {
            get {
                return this.fECHA_MUTUA_IT_CCField;
            }
            set {
                this.fECHA_MUTUA_IT_CCField = value;
            }
        }
    }
}
