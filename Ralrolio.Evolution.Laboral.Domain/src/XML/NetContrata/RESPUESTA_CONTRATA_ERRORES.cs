using System.Xml.Serialization;
namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata { 
/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class RESPUESTA_CONTRATA_ERRORES {
        
        private string eRROR1Field;

        private string eRROR2Field;

        private string eRROR3Field;

        private string eRROR4Field;

        /// <remarks/>
        public string ERROR1 {
            get {
                return this.eRROR1Field;
            }
            set {
                this.eRROR1Field = value;
            }
        }

        /// <remarks/>
        public string ERROR2 {
            get {
                return this.eRROR2Field;
            }
            set {
                this.eRROR2Field = value;
            }
        }

        /// <remarks/>
        public string ERROR3 {
            get {
                return this.eRROR3Field;
            }
            set {
                this.eRROR3Field = value;
            }
        }

        /// <remarks/>
        public string ERROR4 {
            get {
                return this.eRROR4Field;
            }
            set {
                this.eRROR4Field = value;
            }
        }

        /// <summary>
        /// Une en un solo texto los errores informados, uno por línea.
        /// </summary>
        public string GetErrores() {
            string errores = this.ERROR1 ?? string.Empty;
            if (!string.IsNullOrEmpty(this.ERROR2)) {
                errores += System.Environment.NewLine + this.ERROR2;
            }
            if (!string.IsNullOrEmpty(this.ERROR3)) {
                errores += System.Environment.NewLine + this.ERROR3;
            }
            if (!string.IsNullOrEmpty(this.ERROR4)) {
                errores += System.Environment.NewLine + this.ERROR4;
            }
            return errores;
        }
    }
}
