[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class DATOS_PROCEDIMIENTO_TYPE {
    
    private string numeroField;
    
    private string ambitoTerritorialField;
    
    private string tipoProcedimientoField;
    
    private string causaAlegadaField;
    
    private string acuerdoField;
    
    private string periodoAplicacionDesdeField;
    
    private string periodoAplicacionHastaField;
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Numero {
        get {
            return this.numeroField;
        }
        set {
            this.numeroField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string AmbitoTerritorial {
        get {
            return this.ambitoTerritorialField;
        }
        set {
            this.ambitoTerritorialField = value;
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
    public string CausaAlegada {
        get {
            return this.causaAlegadaField;
        }
        set {
            this.causaAlegadaField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Acuerdo {
        get {
            return this.acuerdoField;
        }
        set {
            this.acuerdoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string PeriodoAplicacionDesde {
        get {
            return this.periodoAplicacionDesdeField;
        }
        set {
            this.periodoAplicacionDesdeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string PeriodoAplicacionHasta {
        get {
            return this.periodoAplicacionHastaField;
        }
        set {
            this.periodoAplicacionHastaField = value;
        }
    }
}
