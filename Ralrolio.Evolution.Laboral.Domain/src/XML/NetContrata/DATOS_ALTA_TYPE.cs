namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_ALTA_TYPE {
        
        private string cCCField;
        
        private string cONTRATOField;
        
        private string fECHA_ALTAField;
        
        private string fECHA_BAJAField;
        
        private string cAUSABAJAField;
        
        private string fECHAVACACIONESField;
        
        private string iNDICATIVO_SAAField;
        
        private string gRUPO_TARIFAField;
        
        private string eXCLUIDOS_COTIZACIONField;
        
        private string cOEFICIENTEField;
        
        private string iCOTIZMENSUALField;
        
        private string oCUPACIONField;
        
        private string cONDDESEMPLEADOField;
        
        private byte gRADO_MINUSVALIAField;
        
        private string cONVENIOCOLECTIVOField;
        
        private string cAUSASUSTITUCIONField;
        
        private string aFILIASUSTITUCIONField;
        
        private string sEA_5JRField;
        
        private string rLCEField;
        
        private string pECULIARIDADField;
        
        private string mUJER_SUBREPRESENTADAField;
        
        private string iNCAPACIDAD_READMITIDOField;
        
        private string tRAB_DE_AUTONOMOField;
        
        private string rELEVOField;
        
        private string rENTA_ACTIVA_INSERCIONField;
        
        private string pARTO_ULTIM_24_MESESField;
        
        private string fIC_ESPECIFICOField;
        
        private string fOMENTO_EMPLEO_AGRARIOField;
        
        private string cOLE_TRABAJADORField;
        
        private string eXCLUSION_SOC_VICT_VIOLENCIAField;
        
        private string fECHA_INICIO_CONTRATOField;
        
        private string vINCULO_FAMILIARField;
        
        private string tIPO_INACTIVIDADField;
        
        private string mUJER_REINCORPORADAField;
        
        private string cAMB_PUESTO_TRABAJOField;
        
        private string tIPO_CESIONField;
        
        private string cCC_CESIONField;
        
        private string nSS_CESIONField;
        
        private string eXCEDENTE_S_INDField;
        
        private string pERDIDA_BENEFICIOSField;
        
        private string iND_TRAB_EMPRESAField;
        
        private string rEDUCC_JORNADAField;
        
        private string cTP_INICIALField;
        
        private string bENEFICIOSField;
        
        private string c_RED_EDAD_JUBField;
        
        private string sISTEMA_ESPECIALField;
        
        private string cOEF_P_SIS_ESPField;
        
        private string cAUSA_BASE_ADICField;
        
        private string cONFIRMAR_AVISO_PARCIALIDADField;
        
        private string mODALIDAD_COTIZACIONField;
        
        private string eXCLUIDOS_DESEMPLEOField;
        
        private string cNOField;
        
        private string categoria_ProfesionalField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CCC {
            get {
                return this.cCCField;
            }
            set {
                this.cCCField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string CONTRATO {
            get {
                return this.cONTRATOField;
            }
            set {
                this.cONTRATOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTRATO_XML {
            get {
                if ((this.cONTRATOField != default(string))) {
                    return this.cONTRATOField;
                }
                else {
                    return null;
                }
            }
            set {
                this.cONTRATOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_ALTA {
            get {
                return this.fECHA_ALTAField;
            }
            set {
                this.fECHA_ALTAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_BAJA {
            get {
                return this.fECHA_BAJAField;
            }
            set {
                this.fECHA_BAJAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CAUSABAJA {
            get {
                return this.cAUSABAJAField;
            }
            set {
                this.cAUSABAJAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHAVACACIONES {
            get {
                return this.fECHAVACACIONESField;
            }
            set {
                this.fECHAVACACIONESField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INDICATIVO_SAA {
            get {
                return this.iNDICATIVO_SAAField;
            }
            set {
                this.iNDICATIVO_SAAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GRUPO_TARIFA {
            get {
                return this.gRUPO_TARIFAField;
            }
            set {
                this.gRUPO_TARIFAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EXCLUIDOS_COTIZACION {
            get {
                return this.eXCLUIDOS_COTIZACIONField;
            }
            set {
                this.eXCLUIDOS_COTIZACIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string COEFICIENTE {
            get {
                return this.cOEFICIENTEField;
            }
            set {
                this.cOEFICIENTEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ICOTIZMENSUAL {
            get {
                return this.iCOTIZMENSUALField;
            }
            set {
                this.iCOTIZMENSUALField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OCUPACION {
            get {
                return this.oCUPACIONField;
            }
            set {
                this.oCUPACIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONDDESEMPLEADO {
            get {
                return this.cONDDESEMPLEADOField;
            }
            set {
                this.cONDDESEMPLEADOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public byte GRADO_MINUSVALIA {
            get {
                return this.gRADO_MINUSVALIAField;
            }
            set {
                this.gRADO_MINUSVALIAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONVENIOCOLECTIVO {
            get {
                return this.cONVENIOCOLECTIVOField;
            }
            set {
                this.cONVENIOCOLECTIVOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CAUSASUSTITUCION {
            get {
                return this.cAUSASUSTITUCIONField;
            }
            set {
                this.cAUSASUSTITUCIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AFILIASUSTITUCION {
            get {
                return this.aFILIASUSTITUCIONField;
            }
            set {
                this.aFILIASUSTITUCIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SEA_5JR {
            get {
                return this.sEA_5JRField;
            }
            set {
                this.sEA_5JRField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RLCE {
            get {
                return this.rLCEField;
            }
            set {
                this.rLCEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PECULIARIDAD {
            get {
                return this.pECULIARIDADField;
            }
            set {
                this.pECULIARIDADField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MUJER_SUBREPRESENTADA {
            get {
                return this.mUJER_SUBREPRESENTADAField;
            }
            set {
                this.mUJER_SUBREPRESENTADAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INCAPACIDAD_READMITIDO {
            get {
                return this.iNCAPACIDAD_READMITIDOField;
            }
            set {
                this.iNCAPACIDAD_READMITIDOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TRAB_DE_AUTONOMO {
            get {
                return this.tRAB_DE_AUTONOMOField;
            }
            set {
                this.tRAB_DE_AUTONOMOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RELEVO {
            get {
                return this.rELEVOField;
            }
            set {
                this.rELEVOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RENTA_ACTIVA_INSERCION {
            get {
                return this.rENTA_ACTIVA_INSERCIONField;
            }
            set {
                this.rENTA_ACTIVA_INSERCIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PARTO_ULTIM_24_MESES {
            get {
                return this.pARTO_ULTIM_24_MESESField;
            }
            set {
                this.pARTO_ULTIM_24_MESESField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FIC_ESPECIFICO {
            get {
                return this.fIC_ESPECIFICOField;
            }
            set {
                this.fIC_ESPECIFICOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FOMENTO_EMPLEO_AGRARIO {
            get {
                return this.fOMENTO_EMPLEO_AGRARIOField;
            }
            set {
                this.fOMENTO_EMPLEO_AGRARIOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string COLE_TRABAJADOR {
            get {
                return this.cOLE_TRABAJADORField;
            }
            set {
                this.cOLE_TRABAJADORField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EXCLUSION_SOC_VICT_VIOLENCIA {
            get {
                return this.eXCLUSION_SOC_VICT_VIOLENCIAField;
            }
            set {
                this.eXCLUSION_SOC_VICT_VIOLENCIAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FECHA_INICIO_CONTRATO {
            get {
                return this.fECHA_INICIO_CONTRATOField;
            }
            set {
                this.fECHA_INICIO_CONTRATOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VINCULO_FAMILIAR {
            get {
                return this.vINCULO_FAMILIARField;
            }
            set {
                this.vINCULO_FAMILIARField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TIPO_INACTIVIDAD {
            get {
                return this.tIPO_INACTIVIDADField;
            }
            set {
                this.tIPO_INACTIVIDADField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MUJER_REINCORPORADA {
            get {
                return this.mUJER_REINCORPORADAField;
            }
            set {
                this.mUJER_REINCORPORADAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CAMB_PUESTO_TRABAJO {
            get {
                return this.cAMB_PUESTO_TRABAJOField;
            }
            set {
                this.cAMB_PUESTO_TRABAJOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TIPO_CESION {
            get {
                return this.tIPO_CESIONField;
            }
            set {
                this.tIPO_CESIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CCC_CESION {
            get {
                return this.cCC_CESIONField;
            }
            set {
                this.cCC_CESIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NSS_CESION {
            get {
                return this.nSS_CESIONField;
            }
            set {
                this.nSS_CESIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EXCEDENTE_S_IND {
            get {
                return this.eXCEDENTE_S_INDField;
            }
            set {
                this.eXCEDENTE_S_INDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PERDIDA_BENEFICIOS {
            get {
                return this.pERDIDA_BENEFICIOSField;
            }
            set {
                this.pERDIDA_BENEFICIOSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_TRAB_EMPRESA {
            get {
                return this.iND_TRAB_EMPRESAField;
            }
            set {
                this.iND_TRAB_EMPRESAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string REDUCC_JORNADA {
            get {
                return this.rEDUCC_JORNADAField;
            }
            set {
                this.rEDUCC_JORNADAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CTP_INICIAL {
            get {
                return this.cTP_INICIALField;
            }
            set {
                this.cTP_INICIALField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BENEFICIOS {
            get {
                return this.bENEFICIOSField;
            }
            set {
                this.bENEFICIOSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string C_RED_EDAD_JUB {
            get {
                return this.c_RED_EDAD_JUBField;
            }
            set {
                this.c_RED_EDAD_JUBField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SISTEMA_ESPECIAL {
            get {
                return this.sISTEMA_ESPECIALField;
            }
            set {
                this.sISTEMA_ESPECIALField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string COEF_P_SIS_ESP {
            get {
                return this.cOEF_P_SIS_ESPField;
            }
            set {
                this.cOEF_P_SIS_ESPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CAUSA_BASE_ADIC {
            get {
                return this.cAUSA_BASE_ADICField;
            }
            set {
                this.cAUSA_BASE_ADICField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONFIRMAR_AVISO_PARCIALIDAD {
            get {
                return this.cONFIRMAR_AVISO_PARCIALIDADField;
            }
            set {
                this.cONFIRMAR_AVISO_PARCIALIDADField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MODALIDAD_COTIZACION {
            get {
                return this.mODALIDAD_COTIZACIONField;
            }
            set {
                this.mODALIDAD_COTIZACIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EXCLUIDOS_DESEMPLEO {
            get {
                return this.eXCLUIDOS_DESEMPLEOField;
            }
            set {
                this.eXCLUIDOS_DESEMPLEOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CNO {
            get {
                return this.cNOField;
            }
            set {
                this.cNOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CATEGORIA_PROFESIONAL {
            get {
                return this.categoria_ProfesionalField;
            }
            set {
                this.categoria_ProfesionalField = value;
            }
        }
    }
}
