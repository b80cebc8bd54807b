using System.Xml.Serialization;
namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata { 
/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class RESPUESTA_CONTRATA : RespuestaNetContrata {
        
        private RESPUESTA_CONTRATACONTRATO_0001 cONTRATO_0001Field;

        private RESPUESTA_CONTRATAPRORROGA_0001 pRORRAGA_0001Field;

        private RESPUESTA_CONTRATATRANSFORMACION_0001 tRANSFORMACION_0001Field;

        private RESPUESTA_CONTRATALLAMAMIENTO_0001 lLAMAMIENTO_0001Field;

        private RESPUESTA_CONTRATAHORAS_0001 hORAS_0001Field;

        private IDCONTRATO_0001 iDCONTRATO_0001Field;
        
        private HUELLA_0001 hUELLA_0001Field;

        /// <remarks/>
        public RESPUESTA_CONTRATACONTRATO_0001 CONTRATO_0001 {
            get {
                return this.cONTRATO_0001Field;
            }
            set {
                this.cONTRATO_0001Field = value;
            }
        }

        /// <remarks/>
        public RESPUESTA_CONTRATAPRORROGA_0001 PRORROGA_0001 {
            get {
                return this.pRORRAGA_0001Field;
            }
            set {
                this.pRORRAGA_0001Field = value;
            }
        }

        /// <remarks/>
        public RESPUESTA_CONTRATATRANSFORMACION_0001 TRANSFORMACION_0001 {
            get {
                return this.tRANSFORMACION_0001Field;
            }
            set {
                this.tRANSFORMACION_0001Field = value;
            }
        }

        /// <remarks/>
        public RESPUESTA_CONTRATALLAMAMIENTO_0001 LLAMAMIENTO_0001 {
            get {
                return this.lLAMAMIENTO_0001Field;
            }
            set {
                this.lLAMAMIENTO_0001Field = value;
            }
        }

        /// <remarks/>
        public RESPUESTA_CONTRATAHORAS_0001 HORAS_0001 {
            get {
                return this.hORAS_0001Field;
            }
            set {
                this.hORAS_0001Field = value;
            }
        }

        /// <remarks/>
        public IDCONTRATO_0001 IDCONTRATO_0001 {
            get {
                return this.iDCONTRATO_0001Field;
            }
            set {
                this.iDCONTRATO_0001Field = value;
            }
        }
        
        /// <remarks/>
        public HUELLA_0001 HUELLA_0001 {
            get {
                return this.hUELLA_0001Field;
            }
            set {
                this.hUELLA_0001Field = value;
            }
        }
    }
}
