[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public partial class CAT_PROF_IT {
    
    private string cODIGOField;
    
    private string[] gRUPOField;
    
    private string nOMBREField;
    
    public string CODIGO {
        get {
            return this.cODIGOField;
        }
        set {
            this.cODIGOField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("GRUPO")]
    public string[] GRUPO {
        get {
            return this.gRUPOField;
        }
        set {
            this.gRUPOField = value;
        }
    }
    
    public string NOMBRE {
        get {
            return this.nOMBREField;
        }
        set {
            this.nOMBREField = value;
        }
    }
}
