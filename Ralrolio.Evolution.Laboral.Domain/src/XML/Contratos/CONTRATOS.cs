namespace Ralrolio.Evolution.Laboral.Domain.XML.Contratos {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CONTRATOS {
        
        private CONTRATO100TYPE[] cONTRATO_100Field;
        
        private CONTRATO130TYPE[] cONTRATO_130Field;
        
        private CONTRATO150TYPE[] cONTRATO_150Field;
        
        private CONTRATO200TYPE[] cONTRATO_200Field;
        
        private CONTRATO230TYPE[] cONTRATO_230Field;
        
        private CONTRATO250TYPE[] cONTRATO_250Field;
        
        private CONTRATO300TYPE[] cONTRATO_300Field;
        
        private CONTRATO330TYPE[] cONTRATO_330Field;
        
        private CONTRATO350TYPE[] cONTRATO_350Field;
        
        private CONTRATO401TYPE[] cONTRATO_401Field;
        
        private CONTRATO402TYPE[] cONTRATO_402Field;
        
        private CONTRATO403TYPE[] cONTRATO_403Field;
        
        private CONTRATO404TYPE[] cONTRATO_404Field;
        
        private CONTRATO405TYPE[] cONTRATO_405Field;
        
        private CONTRATO406TYPE[] cONTRATO_406Field;
        
        private CONTRATO407TYPE[] cONTRATO_407Field;
        
        private CONTRATO409TYPE[] cONTRATO_409Field;
        
        private CONTRATO410TYPE[] cONTRATO_410Field;
        
        private CONTRATO412TYPE[] cONTRATO_412Field;
        
        private CONTRATO413TYPE[] cONTRATO_413Field;
        
        private CONTRATO420TYPE[] cONTRATO_420Field;
        
        private CONTRATO421TYPE[] cONTRATO_421Field;
        
        private CONTRATO430TYPE[] cONTRATO_430Field;
        
        private CONTRATO441TYPE[] cONTRATO_441Field;
        
        private CONTRATO450TYPE[] cONTRATO_450Field;
        
        private CONTRATO452TYPE[] cONTRATO_452Field;
        
        private CONTRATO501TYPE[] cONTRATO_501Field;
        
        private CONTRATO502TYPE[] cONTRATO_502Field;
        
        private CONTRATO503TYPE[] cONTRATO_503Field;
        
        private CONTRATO505TYPE[] cONTRATO_505Field;
        
        private CONTRATO506TYPE[] cONTRATO_506Field;
        
        private CONTRATO507TYPE[] cONTRATO_507Field;
        
        private CONTRATO509TYPE[] cONTRATO_509Field;
        
        private CONTRATO510TYPE[] cONTRATO_510Field;
        
        private CONTRATO513TYPE[] cONTRATO_513Field;
        
        private CONTRATO520TYPE[] cONTRATO_520Field;
        
        private CONTRATO521TYPE[] cONTRATO_521Field;
        
        private CONTRATO530TYPE[] cONTRATO_530Field;
        
        private CONTRATO540TYPE[] cONTRATO_540Field;
        
        private CONTRATO541TYPE[] cONTRATO_541Field;
        
        private CONTRATO550TYPE[] cONTRATO_550Field;
        
        private CONTRATO552TYPE[] cONTRATO_552Field;
        
        private CONTRATO970TYPE[] cONTRATO_970Field;
        
        private CONTRATO980TYPE[] cONTRATO_980Field;
        
        private CONTRATO990TYPE[] cONTRATO_990Field;
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_100", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO100TYPE[] CONTRATO_100 {
            get {
                return this.cONTRATO_100Field;
            }
            set {
                this.cONTRATO_100Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_130", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO130TYPE[] CONTRATO_130 {
            get {
                return this.cONTRATO_130Field;
            }
            set {
                this.cONTRATO_130Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_150", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO150TYPE[] CONTRATO_150 {
            get {
                return this.cONTRATO_150Field;
            }
            set {
                this.cONTRATO_150Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_200", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO200TYPE[] CONTRATO_200 {
            get {
                return this.cONTRATO_200Field;
            }
            set {
                this.cONTRATO_200Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_230", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO230TYPE[] CONTRATO_230 {
            get {
                return this.cONTRATO_230Field;
            }
            set {
                this.cONTRATO_230Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_250", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO250TYPE[] CONTRATO_250 {
            get {
                return this.cONTRATO_250Field;
            }
            set {
                this.cONTRATO_250Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_300", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO300TYPE[] CONTRATO_300 {
            get {
                return this.cONTRATO_300Field;
            }
            set {
                this.cONTRATO_300Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_330", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO330TYPE[] CONTRATO_330 {
            get {
                return this.cONTRATO_330Field;
            }
            set {
                this.cONTRATO_330Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_350", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO350TYPE[] CONTRATO_350 {
            get {
                return this.cONTRATO_350Field;
            }
            set {
                this.cONTRATO_350Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_401", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO401TYPE[] CONTRATO_401 {
            get {
                return this.cONTRATO_401Field;
            }
            set {
                this.cONTRATO_401Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_402", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO402TYPE[] CONTRATO_402 {
            get {
                return this.cONTRATO_402Field;
            }
            set {
                this.cONTRATO_402Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_403", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO403TYPE[] CONTRATO_403 {
            get {
                return this.cONTRATO_403Field;
            }
            set {
                this.cONTRATO_403Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_404", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO404TYPE[] CONTRATO_404 {
            get {
                return this.cONTRATO_404Field;
            }
            set {
                this.cONTRATO_404Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_405", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO405TYPE[] CONTRATO_405 {
            get {
                return this.cONTRATO_405Field;
            }
            set {
                this.cONTRATO_405Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_406", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO406TYPE[] CONTRATO_406 {
            get {
                return this.cONTRATO_406Field;
            }
            set {
                this.cONTRATO_406Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_407", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO407TYPE[] CONTRATO_407 {
            get {
                return this.cONTRATO_407Field;
            }
            set {
                this.cONTRATO_407Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_409", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO409TYPE[] CONTRATO_409 {
            get {
                return this.cONTRATO_409Field;
            }
            set {
                this.cONTRATO_409Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_410", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO410TYPE[] CONTRATO_410 {
            get {
                return this.cONTRATO_410Field;
            }
            set {
                this.cONTRATO_410Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_412", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO412TYPE[] CONTRATO_412 {
            get {
                return this.cONTRATO_412Field;
            }
            set {
                this.cONTRATO_412Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_413", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO413TYPE[] CONTRATO_413 {
            get {
                return this.cONTRATO_413Field;
            }
            set {
                this.cONTRATO_413Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_420", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO420TYPE[] CONTRATO_420 {
            get {
                return this.cONTRATO_420Field;
            }
            set {
                this.cONTRATO_420Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_421", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO421TYPE[] CONTRATO_421 {
            get {
                return this.cONTRATO_421Field;
            }
            set {
                this.cONTRATO_421Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_430", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO430TYPE[] CONTRATO_430 {
            get {
                return this.cONTRATO_430Field;
            }
            set {
                this.cONTRATO_430Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_441", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO441TYPE[] CONTRATO_441 {
            get {
                return this.cONTRATO_441Field;
            }
            set {
                this.cONTRATO_441Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_450", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO450TYPE[] CONTRATO_450 {
            get {
                return this.cONTRATO_450Field;
            }
            set {
                this.cONTRATO_450Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_452", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO452TYPE[] CONTRATO_452 {
            get {
                return this.cONTRATO_452Field;
            }
            set {
                this.cONTRATO_452Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_501", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO501TYPE[] CONTRATO_501 {
            get {
                return this.cONTRATO_501Field;
            }
            set {
                this.cONTRATO_501Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_502", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO502TYPE[] CONTRATO_502 {
            get {
                return this.cONTRATO_502Field;
            }
            set {
                this.cONTRATO_502Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_503", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO503TYPE[] CONTRATO_503 {
            get {
                return this.cONTRATO_503Field;
            }
            set {
                this.cONTRATO_503Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_505", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO505TYPE[] CONTRATO_505 {
            get {
                return this.cONTRATO_505Field;
            }
            set {
                this.cONTRATO_505Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_506", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO506TYPE[] CONTRATO_506 {
            get {
                return this.cONTRATO_506Field;
            }
            set {
                this.cONTRATO_506Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_507", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO507TYPE[] CONTRATO_507 {
            get {
                return this.cONTRATO_507Field;
            }
            set {
                this.cONTRATO_507Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_509", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO509TYPE[] CONTRATO_509 {
            get {
                return this.cONTRATO_509Field;
            }
            set {
                this.cONTRATO_509Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_510", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO510TYPE[] CONTRATO_510 {
            get {
                return this.cONTRATO_510Field;
            }
            set {
                this.cONTRATO_510Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_513", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO513TYPE[] CONTRATO_513 {
            get {
                return this.cONTRATO_513Field;
            }
            set {
                this.cONTRATO_513Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_520", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO520TYPE[] CONTRATO_520 {
            get {
                return this.cONTRATO_520Field;
            }
            set {
                this.cONTRATO_520Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_521", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO521TYPE[] CONTRATO_521 {
            get {
                return this.cONTRATO_521Field;
            }
            set {
                this.cONTRATO_521Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_530", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO530TYPE[] CONTRATO_530 {
            get {
                return this.cONTRATO_530Field;
            }
            set {
                this.cONTRATO_530Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_540", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO540TYPE[] CONTRATO_540 {
            get {
                return this.cONTRATO_540Field;
            }
            set {
                this.cONTRATO_540Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_541", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO541TYPE[] CONTRATO_541 {
            get {
                return this.cONTRATO_541Field;
            }
            set {
                this.cONTRATO_541Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_550", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO550TYPE[] CONTRATO_550 {
            get {
                return this.cONTRATO_550Field;
            }
            set {
                this.cONTRATO_550Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_552", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO552TYPE[] CONTRATO_552 {
            get {
                return this.cONTRATO_552Field;
            }
            set {
                this.cONTRATO_552Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_970", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO970TYPE[] CONTRATO_970 {
            get {
                return this.cONTRATO_970Field;
            }
            set {
                this.cONTRATO_970Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_980", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO980TYPE[] CONTRATO_980 {
            get {
                return this.cONTRATO_980Field;
            }
            set {
                this.cONTRATO_980Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CONTRATO_990", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONTRATO990TYPE[] CONTRATO_990 {
            get {
                return this.cONTRATO_990Field;
            }
            set {
                this.cONTRATO_990Field = value;
            }
        }
    }
}
