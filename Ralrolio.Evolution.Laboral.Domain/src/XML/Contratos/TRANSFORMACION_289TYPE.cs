namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TRANSFORMACION_289TYPE {
        
        private DATOS_EMPRESATYPE dATOS_EMPRESAField;
        
        private DATOS_CONTRATOTYPE dATOS_CONTRATOField;
        
        private DATOS_GENERALES_TRANSFORMACIONTYPE dATOS_GENERALES_TRANSFORMACIONField;
        
        private DATOS_CONTRATOTIEMPOPARCIALTYPE dATOS_CONTRATO_TIEMPO_PARCIALField;
        
        private DATOS_MEDIDASFOMENTOTYPE dATOS_MEDIDAS_FOMENTOField;
        
        private DATOS_ADICIONALES_TRANSFORMACIONTYPE dATOS_ADICIONALES_TRANSFORMACIONField;
        
        private DATOS_ANEXOCONTRATORELEVOTYPE dATOS_ANEXO_CONTRATO_RELEVOField;
        
        private DATOS_COMUNICA_COPIA_BASICATYPE dATOS_COMUNICA_COPIA_BASICAField;
        
        private DATOS_USOLIBRE_EMPRESATYPE dATOS_USOLIBRE_EMPRESAField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_EMPRESATYPE DATOS_EMPRESA {
            get {
                return this.dATOS_EMPRESAField;
            }
            set {
                this.dATOS_EMPRESAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_CONTRATOTYPE DATOS_CONTRATO {
            get {
                return this.dATOS_CONTRATOField;
            }
            set {
                this.dATOS_CONTRATOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_GENERALES_TRANSFORMACIONTYPE DATOS_GENERALES_TRANSFORMACION {
            get {
                return this.dATOS_GENERALES_TRANSFORMACIONField;
            }
            set {
                this.dATOS_GENERALES_TRANSFORMACIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_CONTRATOTIEMPOPARCIALTYPE DATOS_CONTRATO_TIEMPO_PARCIAL {
            get {
                return this.dATOS_CONTRATO_TIEMPO_PARCIALField;
            }
            set {
                this.dATOS_CONTRATO_TIEMPO_PARCIALField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_MEDIDASFOMENTOTYPE DATOS_MEDIDAS_FOMENTO {
            get {
                return this.dATOS_MEDIDAS_FOMENTOField;
            }
            set {
                this.dATOS_MEDIDAS_FOMENTOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_ADICIONALES_TRANSFORMACIONTYPE DATOS_ADICIONALES_TRANSFORMACION {
            get {
                return this.dATOS_ADICIONALES_TRANSFORMACIONField;
            }
            set {
                this.dATOS_ADICIONALES_TRANSFORMACIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_ANEXOCONTRATORELEVOTYPE DATOS_ANEXO_CONTRATO_RELEVO {
            get {
                return this.dATOS_ANEXO_CONTRATO_RELEVOField;
            }
            set {
                this.dATOS_ANEXO_CONTRATO_RELEVOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_COMUNICA_COPIA_BASICATYPE DATOS_COMUNICA_COPIA_BASICA {
            get {
                return this.dATOS_COMUNICA_COPIA_BASICAField;
            }
            set {
                this.dATOS_COMUNICA_COPIA_BASICAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DATOS_USOLIBRE_EMPRESATYPE DATOS_USOLIBRE_EMPRESA {
            get {
                return this.dATOS_USOLIBRE_EMPRESAField;
            }
            set {
                this.dATOS_USOLIBRE_EMPRESAField = value;
            }
        }
    }
}
