using System.Xml.Serialization;
namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata { 
/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class DATOS_TRABAJADOR {
        
        private string dNITRABAField;
        
        private string fECHACOMUNICACIONField;
        
        private string fECHA_FINCONTRATO;

        private RESPUESTA_CERTIFICA_RESULTADO rESULTADOField;
        
        private string eRRORField;

        private RESPUESTA_CERTIFICA_ERRORES eRRORESField;
        
        private string dOCUMENTO1Field;
        
        private string dOCUMENTO2Field;
        
        private string pDFField;
        
        private TABLA tABLAField;
        
        private int tOTALFIeld;
        
        /// <remarks/>
        public string DOCUMENTO1 {
            get {
                return this.dOCUMENTO1Field;
            }
            set {
                this.dOCUMENTO1Field = value;
            }
        }
        
        /// <remarks/>
        public string DOCUMENTO2 {
            get {
                return this.dOCUMENTO2Field;
            }
            set {
                this.dOCUMENTO2Field = value;
            }
        }
        
        /// <remarks/>
        public string PDF {
            get {
                return this.pDFField;
            }
            set {
                this.pDFField = value;
            }
        }
        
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
        public string FECHACOMUNICACION {
            get {
                return this.fECHACOMUNICACIONField;
            }
            set {
                this.fECHACOMUNICACIONField = value;
            }
        }

        /// <remarks/>
        public string FECHA_FINCONTRATO {
            get {
                return this.fECHA_FINCONTRATO;
            }
            set {
                this.fECHA_FINCONTRATO = value;
            }
        }

        /// <remarks/>
        public RESPUESTA_CERTIFICA_RESULTADO RESULTADO {
            get {
                return this.rESULTADOField;
            }
            set {
                this.rESULTADOField = value;
            }
        }
        
        /// <remarks/>
        public string ERROR {
            get {
                return this.eRRORField;
            }
            set {
                this.eRRORField = value;
            }
        }

        /// <remarks/>
        public RESPUESTA_CERTIFICA_ERRORES ERRORES {
            get {
                return this.eRRORESField;
            }
            set {
                this.eRRORESField = value;
            }
        }
        
        /// <remarks/>
        public TABLA TABLA {
            get {
                return this.tABLAField;
            }
            set {
                this.tABLAField = value;
            }
        }
        
        /// <remarks/>
        public int TOTAL {
            get {
                return this.tOTALFIeld;
            }
            set {
                this.tOTALFIeld = value;
            }
        }

        /// <summary>
        /// Devuelve en texto los registros presentes en la tabla, cada uno con su cabecera.
        /// </summary>
        public string GetRegistrosTabla() {
            string registros = string.Empty;
            if (this.TABLA != null) {
                registros += FormatearRegistro(1, this.TABLA.REGISTRO_1);
                registros += FormatearRegistro(2, this.TABLA.REGISTRO_2);
                registros += FormatearRegistro(3, this.TABLA.REGISTRO_3);
                registros += FormatearRegistro(4, this.TABLA.REGISTRO_4);
            }
            return registros;
        }

        private static string FormatearRegistro(int numero, object registro) {
            if (registro == null) {
                return string.Empty;
            }
            return "REGISTRO " + numero + System.Environment.NewLine
                + registro.ToString() + System.Environment.NewLine;
        }
    }
}
