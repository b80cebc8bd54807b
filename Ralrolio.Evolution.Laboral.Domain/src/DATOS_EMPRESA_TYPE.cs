[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class DATOS_EMPRESA_TYPE {
    
    private string cIFNIFField;
    
    private string cCCField;
    
    private string nombreEmpresaField;
    
    private string domicilioField;
    
    private string localidadField;
    
    private string naturalezaField;
    
    private string empresaConBeneficiosField;
    
    private string fechaDecisionEmpresarialField;
    
    private string fechaResolAutoridadLaboralField;
    
    private string fechaInformeAAPPField;
    
    private string fechaResolucionJudicialField;
    
    private DATOS_REPRESENTANTE_TYPE datos_RepresentanteField;
    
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
    public string NombreEmpresa {
        get {
            return this.nombreEmpresaField;
        }
        set {
            this.nombreEmpresaField = value;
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
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Naturaleza {
        get {
            return this.naturalezaField;
        }
        set {
            this.naturalezaField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string EmpresaConBeneficios {
        get {
            return this.empresaConBeneficiosField;
        }
        set {
            this.empresaConBeneficiosField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FechaDecisionEmpresarial {
        get {
            return this.fechaDecisionEmpresarialField;
        }
        set {
            this.fechaDecisionEmpresarialField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FechaResolAutoridadLaboral {
        get {
            return this.fechaResolAutoridadLaboralField;
        }
        set {
            this.fechaResolAutoridadLaboralField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FechaInformeAAPP {
        get {
            return this.fechaInformeAAPPField;
        }
        set {
            this.fechaInformeAAPPField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FechaResolucionJudicial {
        get {
            return this.fechaResolucionJudicialField;
        }
        set {
            this.fechaResolucionJudicialField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public DATOS_REPRESENTANTE_TYPE Datos_Representante {
        get {
            return this.datos_RepresentanteField;
        }
        set {
            this.datos_RepresentanteField = value;
        }
    }
}
