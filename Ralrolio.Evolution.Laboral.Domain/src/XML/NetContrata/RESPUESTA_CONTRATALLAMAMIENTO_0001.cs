using System.Xml.Serialization;
namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata { 
/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class RESPUESTA_CONTRATALLAMAMIENTO_0001 : RESPUESTA_CONTRATA_ERRORES_RESULTADO {
        
        private string dNITRABAField;

        private string iDLLAMAMIENTOField;
        
        private string fECHACOMUNICACIONField;
        
        private string uSOLIBRE_EMPRESAField;
        
        /// <remarks/>
        public string DNITRABA {
            get {
                return this.dNITRABAField;
            }
            set {
                this.dNITRABAField = value;
            }
        }

        /// <remarks/>
        public string IDLLAMAMIENTO {
            get {
                return this.iDLLAMAMIENTOField;
            }
            set {
                this.iDLLAMAMIENTOField = value;
            }
        }

        /// <remarks/>
        public string FECHACOMUNICACION {
            get {
                return this.fECHACOMUNICACIONField;
            }
            set {
                this.fECHACOMUNICACIONField = value;
            }
        }
        
        /// <remarks/>
        public string USOLIBRE_EMPRESA {
            get {
                return this.uSOLIBRE_EMPRESAField;
            }
            set {
                this.uSOLIBRE_EMPRESAField = value;
            }
        }
    }
}
