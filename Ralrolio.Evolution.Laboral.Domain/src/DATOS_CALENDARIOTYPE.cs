[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class DATOS_CALENDARIOTYPE {
    
    private string fechaExtincionField;
    
    private PERIODO_SUSP_TYPE[] periodo_SuspReducField;
    
    private string porcentajeReduccionField;
    
    private string tipoReduccionField;
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FechaExtincion {
        get {
            return this.fechaExtincionField;
        }
        set {
            this.fechaExtincionField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Periodo_SuspReduc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public PERIODO_SUSP_TYPE[] Periodo_SuspReduc {
        get {
            return this.periodo_SuspReducField;
        }
        set {
            this.periodo_SuspReducField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string PorcentajeReduccion {
        get {
            return this.porcentajeReduccionField;
        }
        set {
            this.porcentajeReduccionField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string TipoReduccion {
        get {
            return this.tipoReduccionField;
        }
        set {
            this.tipoReduccionField = value;
        }
    }
}
