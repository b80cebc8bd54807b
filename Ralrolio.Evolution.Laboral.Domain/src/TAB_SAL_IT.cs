[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public partial class TAB_SAL_IT {
    
    private TAB_SAL_ITCOMPUTO_HORAS cOMPUTO_HORASField;
    
    private CAT_PROF_IT[] cATEGORIAS_PROFESIONALESField;
    
    private int aÑOField;
    
    public TAB_SAL_ITCOMPUTO_HORAS COMPUTO_HORAS {
        get {
            return this.cOMPUTO_HORASField;
        }
        set {
            this.cOMPUTO_HORASField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("CAT_PROF_IT", IsNullable = false)]
    public CAT_PROF_IT[] CATEGORIAS_PROFESIONALES {
        get {
            return this.cATEGORIAS_PROFESIONALESField;
        }
        set {
            this.cATEGORIAS_PROFESIONALESField = value;
        }
    }
    
    public int AÑO {
        get {
            return this.aÑOField;
        }
        set {
            this.aÑOField = value;
        }
    }
}
