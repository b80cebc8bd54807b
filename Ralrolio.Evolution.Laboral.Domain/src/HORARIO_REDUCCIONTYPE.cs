[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class HORARIO_REDUCCIONTYPE {
    
    private string desdeField;
    
    private string hastaField;
    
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
}
