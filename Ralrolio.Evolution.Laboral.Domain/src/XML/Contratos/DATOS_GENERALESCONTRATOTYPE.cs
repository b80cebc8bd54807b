namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DATOS_GENERALESCONTRATOTYPE {
        
        private string fECHA_INICIOField;
        
        private string fECHA_TERMINOField;
        
        private string iND_CONVENIO_COLECTIVOField;
        
        private string nIVEL_FORMATIVOField;
        
        private string iND_DISCAPACIDADField;
        
        private string cODIGO_OCUPACIONField;
        
        private string iD_OFERTAField;
        
        private string cODIGOPROGRAMAEMPLEOField;
        
        private string nACIONALIDAD_CTField;
        
        private string mUNICIPIO_CTField;
        
        private string oTRAS_LEGISLACIONESField;
        
        private string tEMPORAL_MINUSV_BONIFICADOField;
        
        private string fORMACION_BONIFICADOField;
        
        private string dATOS_CAMPAÑASField;
        
        private string iND_EMPRESA_AAPP_UNIVERSIDADField;
        
        private string rEGULARIZACION_RDL_5_2011Field;
        
        private string iND_LEY_27_2011Field;
        
        private string pROGRAMA_ACTIVACION_EMPLEOField;
        
        private string rEAL_DECRETO_368_2021Field;
        
        private string rEAL_DECRETO_1435_1985Field;
        
        private string rEAL_DECRETO_1006_1985Field;
        
        private string lEY_ORG_UNIVERSIDADES_6_2001Field;
        
        private string lEY_ORG_SIS_UNIVERSITARIO_2_2023Field;
        
        private string iNDICATIVO_PRTRField;
        
        private string oRDEN_MINISTERIALField;
        
        private string aFECTADOS_DANA_2024Field;
        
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
        public string FECHA_TERMINO {
            get {
                return this.fECHA_TERMINOField;
            }
            set {
                this.fECHA_TERMINOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_CONVENIO_COLECTIVO {
            get {
                return this.iND_CONVENIO_COLECTIVOField;
            }
            set {
                this.iND_CONVENIO_COLECTIVOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NIVEL_FORMATIVO {
            get {
                return this.nIVEL_FORMATIVOField;
            }
            set {
                this.nIVEL_FORMATIVOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_DISCAPACIDAD {
            get {
                return this.iND_DISCAPACIDADField;
            }
            set {
                this.iND_DISCAPACIDADField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CODIGO_OCUPACION {
            get {
                return this.cODIGO_OCUPACIONField;
            }
            set {
                this.cODIGO_OCUPACIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ID_OFERTA {
            get {
                return this.iD_OFERTAField;
            }
            set {
                this.iD_OFERTAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CODIGOPROGRAMAEMPLEO {
            get {
                return this.cODIGOPROGRAMAEMPLEOField;
            }
            set {
                this.cODIGOPROGRAMAEMPLEOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NACIONALIDAD_CT {
            get {
                return this.nACIONALIDAD_CTField;
            }
            set {
                this.nACIONALIDAD_CTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MUNICIPIO_CT {
            get {
                return this.mUNICIPIO_CTField;
            }
            set {
                this.mUNICIPIO_CTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OTRAS_LEGISLACIONES {
            get {
                return this.oTRAS_LEGISLACIONESField;
            }
            set {
                this.oTRAS_LEGISLACIONESField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TEMPORAL_MINUSV_BONIFICADO {
            get {
                return this.tEMPORAL_MINUSV_BONIFICADOField;
            }
            set {
                this.tEMPORAL_MINUSV_BONIFICADOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FORMACION_BONIFICADO {
            get {
                return this.fORMACION_BONIFICADOField;
            }
            set {
                this.fORMACION_BONIFICADOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DATOS_CAMPAÑAS {
            get {
                return this.dATOS_CAMPAÑASField;
            }
            set {
                this.dATOS_CAMPAÑASField = value;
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
        public string REGULARIZACION_RDL_5_2011 {
            get {
                return this.rEGULARIZACION_RDL_5_2011Field;
            }
            set {
                this.rEGULARIZACION_RDL_5_2011Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IND_LEY_27_2011 {
            get {
                return this.iND_LEY_27_2011Field;
            }
            set {
                this.iND_LEY_27_2011Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PROGRAMA_ACTIVACION_EMPLEO {
            get {
                return this.pROGRAMA_ACTIVACION_EMPLEOField;
            }
            set {
                this.pROGRAMA_ACTIVACION_EMPLEOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string REAL_DECRETO_368_2021 {
            get {
                return this.rEAL_DECRETO_368_2021Field;
            }
            set {
                this.rEAL_DECRETO_368_2021Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string REAL_DECRETO_1435_1985 {
            get {
                return this.rEAL_DECRETO_1435_1985Field;
            }
            set {
                this.rEAL_DECRETO_1435_1985Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string REAL_DECRETO_1006_1985 {
            get {
                return this.rEAL_DECRETO_1006_1985Field;
            }
            set {
                this.rEAL_DECRETO_1006_1985Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LEY_ORG_UNIVERSIDADES_6_2001 {
            get {
                return this.lEY_ORG_UNIVERSIDADES_6_2001Field;
            }
            set {
                this.lEY_ORG_UNIVERSIDADES_6_2001Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LEY_ORG_SIS_UNIVERSITARIO_2_2023 {
            get {
                return this.lEY_ORG_SIS_UNIVERSITARIO_2_2023Field;
            }
            set {
                this.lEY_ORG_SIS_UNIVERSITARIO_2_2023Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INDICATIVO_PRTR {
            get {
                return this.iNDICATIVO_PRTRField;
            }
            set {
                this.iNDICATIVO_PRTRField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ORDEN_MINISTERIAL {
            get {
                return this.oRDEN_MINISTERIALField;
            }
            set {
                this.oRDEN_MINISTERIALField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AFECTADOS_DANA_2024 {
            get {
                return this.aFECTADOS_DANA_2024Field;
            }
            set {
                this.aFECTADOS_DANA_2024Field = value;
            }
        }
    }
}
