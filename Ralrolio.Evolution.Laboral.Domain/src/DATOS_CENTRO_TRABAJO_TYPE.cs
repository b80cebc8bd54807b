[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class DATOS_CENTRO_TRABAJO_TYPE {
    
    private string cIFNIFField;
    
    private string cCCField;
    
    private string domicilioField;
    
    private string localidadField;
    
    private DATOS_TRABAJADOR_AFECTADO_TYPE[] datos_Trabajador_AfectadoField;
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string CIFNIF {
        get {
            return this.cIFNIFField;
        }
        set {
            this.cIFNIFField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string CCC {
        get {
            return this.cCCField;
        }
        set {
            this.cCCField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Domicilio {
        get {
            return this.domicilioField;
        }
        set {
            this.domicilioField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Localidad {
        get {
            return this.localidadField;
        }
        set {
            this.localidadField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Datos_Trabajador_Afectado", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public DATOS_TRABAJADOR_AFECTADO_TYPE[] Datos_Trabajador_Afectado {
        get {
            return this.datos_Trabajador_AfectadoField;
        }
        set {
            this.datos_Trabajador_AfectadoField = value;
        }
    }
}
