[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class PERIODO_SUSP_TYPE {
    
    private string desdeField;
    
    private string hastaField;
    
    private HORARIO_REDUCCIONTYPE[] horario_ReduccionField;
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Desde {
        get {
            return this.desdeField;
        }
        set {
            this.desdeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Hasta {
        get {
            return this.hastaField;
        }
        set {
            this.hastaField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Horario_Reduccion", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public HORARIO_REDUCCIONTYPE[] Horario_Reduccion {
        get {
            return this.horario_ReduccionField;
        }
        set {
            this.horario_ReduccionField = value;
        }
    }
}
