namespace Ralrolio.Evolution.Laboral.Domain.XML.Certificados
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class RESPUESTA_CERTIFICADO_EMPRESA_TYPECuenta_cotizacion {
        
        private object cCCField;
        
        private string[] errores_GeneralField;
        
        private RESPUESTA_CERTIFICADO_EMPRESA_TYPECuenta_cotizacionDatos_Trabajador[] datos_TrabajadorField;
        
        private RESPUESTA_CERTIFICADO_EMPRESA_TYPECuenta_cotizacionDescripcion_Resultado descripcion_ResultadoField;
        
        private int num_Trabajadores_TotalField;
        
        private int num_Trabajadores_ProcesadosField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object CCC {
            get {
                return this.cCCField;
            }
            set {
                this.cCCField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Error", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public string[] Errores_General {
            get {
                return this.errores_GeneralField;
            }
            set {
                this.errores_GeneralField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Datos_Trabajador", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RESPUESTA_CERTIFICADO_EMPRESA_TYPECuenta_cotizacionDatos_Trabajador[] Datos_Trabajador {
            get {
                return this.datos_TrabajadorField;
            }
            set {
                this.datos_TrabajadorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RESPUESTA_CERTIFICADO_EMPRESA_TYPECuenta_cotizacionDescripcion_Resultado Descripcion_Resultado {
            get {
                return this.descripcion_ResultadoField;
            }
            set {
                this.descripcion_ResultadoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Num_Trabajadores_Total {
            get {
                return this.num_Trabajadores_TotalField;
            }
            set {
                this.num_Trabajadores_TotalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Num_Trabajadores_Procesados {
            get {
                return this.num_Trabajadores_ProcesadosField;
            }
            set {
                this.num_Trabajadores_ProcesadosField = value;
            }
        }
    }
}
