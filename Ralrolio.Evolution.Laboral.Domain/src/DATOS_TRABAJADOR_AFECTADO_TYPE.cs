[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class DATOS_TRABAJADOR_AFECTADO_TYPE {
    
    private string nIFNIEField;
    
    private string nombreField;
    
    private string apellido1Field;
    
    private string tipoTransaccionField;
    
    private string tipoProcedimientoField;
    
    private DATOS_CALENDARIOTYPE datos_CalendarioField;
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string NIFNIE {
        get {
            return this.nIFNIEField;
        }
        set {
            this.nIFNIEField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Nombre {
        get {
            return this.nombreField;
        }
        set {
            this.nombreField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Apellido1 {
        get {
            return this.apellido1Field;
        }
        set {
            this.apellido1Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string TipoTransaccion {
        get {
            return this.tipoTransaccionField;
        }
        set {
            this.tipoTransaccionField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string TipoProcedimiento {
        get {
            return this.tipoProcedimientoField;
        }
        set {
            this.tipoProcedimientoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public DATOS_CALENDARIOTYPE Datos_Calendario {
        get {
            return this.datos_CalendarioField;
        }
        set {
            this.datos_CalendarioField = value;
        }
    }
}
