[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public partial class TAB_SAL_ITCOMPUTO_HORAS {
    
    private decimal cOMPUTO_HORAS_TOTALField;
    
    public decimal COMPUTO_HORAS_TOTAL {
        get {
            return this.cOMPUTO_HORAS_TOTALField;
        }
        set {
            this.cOMPUTO_HORAS_TOTALField = value;
        }
    }
}
