[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class ERE_TYPE {
    
    private string tipoEnvioField;
    
    private DATOS_EMPRESA_TYPE datos_EmpresaField;
    
    private DATOS_PROCEDIMIENTO_TYPE datos_ProcedimientoField;
    
    private DATOS_CENTRO_TRABAJO_TYPE[] datos_Centro_Trabajo_AfectadoField;
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string TipoEnvio {
        get {
            return this.tipoEnvioField;
        }
        set {
            this.tipoEnvioField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public DATOS_EMPRESA_TYPE Datos_Empresa {
        get {
            return this.datos_EmpresaField;
        }
        set {
            this.datos_EmpresaField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public DATOS_PROCEDIMIENTO_TYPE Datos_Procedimiento {
        get {
            return this.datos_ProcedimientoField;
        }
        set {
            this.datos_ProcedimientoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Datos_Centro_Trabajo_Afectado", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public DATOS_CENTRO_TRABAJO_TYPE[] Datos_Centro_Trabajo_Afectado {
        get {
            return this.datos_Centro_Trabajo_AfectadoField;
        }
        set {
            this.datos_Centro_Trabajo_AfectadoField = value;
        }
    }
}
