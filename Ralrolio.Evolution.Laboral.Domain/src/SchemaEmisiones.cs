using System;
using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public class row
{

    private string tipoField;

    private string ambitoField;

    private string territorioField;

    private string convenioField;

    private string vigenciaField;

    private string codigo_y_duracionField;

    private string documentoField;

    private string publicacionField;

    private string procesoField;

    private string codigoField;

    private string f_ultimaField;

    /// <remarks/>
    public string Tipo
    {
        get
        {
            return this.tipoField;
        }
        set
        {
            this.tipoField = value;
        }
    }

    /// <remarks/>
    public string Ambito
    {
        get
        {
            return this.ambitoField;
        }
        set
        {
            this.ambitoField = value;
        }
    }

    /// <remarks/>
    public string Territorio
    {
        get
        {
            return this.territorioField;
        }
        set
        {
            this.territorioField = value;
        }
    }

    /// <remarks/>
    public string Convenio
    {
        get
        {
            return this.convenioField;
        }
        set
        {
            this.convenioField = value;
        }
    }

    /// <remarks/>
    public string Vigencia
    {
        get
        {
            return this.vigenciaField;
        }
        set
        {
            this.vigenciaField = value;
        }
    }

    /// <remarks/>
    public string Codigo_y_duracion
    {
        get
        {
            return this.codigo_y_duracionField;
        }
        set
        {
            this.codigo_y_duracionField = value;
        }
    }

    /// <remarks/>
    public string Documento
    {
        get
        {
            return this.documentoField;
        }
        set
        {
            this.documentoField = value;
        }
    }

    /// <remarks/>
    public string Publicacion
    {
        get
        {
            return this.publicacionField;
        }
        set
        {
            this.publicacionField = value;
        }
    }

    /// <remarks/>
    public string Proceso
    {
        get
        {
            return this.procesoField;
        }
        set
        {
            this.procesoField = value;
        }
    }

    /// <remarks/>
    public string Codigo
    {
        get
        {
            return this.codigoField;
        }
        set
        {
            this.codigoField = value;
        }
    }

    /// <remarks/>
    public string F_ultima
    {
        get
        {
            return this.f_ultimaField;
        }
        set
        {
            this.f_ultimaField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public class DATOS_GENERALES
{

    private int vERSIONField;

    private string fICHEROSField;

    private string aMBITOField;

    private string nOMBREField;

    private string cODIGO_SSField;

    private string iNFO_BOEField;

    private string fECHA_ULT_ACTField;

    private int aÑO_APLIC_DESDEField;

    private int aÑO_APLIC_HASTAField;

    /// <remarks/>
    public int VERSION
    {
        get
        {
            return this.vERSIONField;
        }
        set
        {
            this.vERSIONField = value;
        }
    }

    /// <remarks/>
    public string FICHEROS
    {
        get
        {
            return this.fICHEROSField;
        }
        set
        {
            this.fICHEROSField = value;
        }
    }

    /// <remarks/>
    public string AMBITO
    {
        get
        {
            return this.aMBITOField;
        }
        set
        {
            this.aMBITOField = value;
        }
    }

    /// <remarks/>
    public string NOMBRE
    {
        get
        {
            return this.nOMBREField;
        }
        set
        {
            this.nOMBREField = value;
        }
    }

    /// <remarks/>
    public string CODIGO_SS
    {
        get
        {
            return this.cODIGO_SSField;
        }
        set
        {
            this.cODIGO_SSField = value;
        }
    }

    /// <remarks/>
    public string INFO_BOE
    {
        get
        {
            return this.iNFO_BOEField;
        }
        set
        {
            this.iNFO_BOEField = value;
        }
    }

    /// <remarks/>
    public string FECHA_ULT_ACT
    {
        get
        {
            return this.fECHA_ULT_ACTField;
        }
        set
        {
            this.fECHA_ULT_ACTField = value;
        }
    }

    /// <remarks/>
    public int AÑO_APLIC_DESDE
    {
        get
        {
            return this.aÑO_APLIC_DESDEField;
        }
        set
        {
            this.aÑO_APLIC_DESDEField = value;
        }
    }

    /// <remarks/>
    public int AÑO_APLIC_HASTA
    {
        get
        {
            return this.aÑO_APLIC_HASTAField;
        }
        set
        {
            this.aÑO_APLIC_HASTAField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public class CPTO_IT
{

    private long cODIGOField;

    private string nOMBREField;

    private decimal iMPORTEField;

    private bool iMPORTEFieldSpecified;

    private string tIPO_AMDHField;

    private string aTRASOSField;

    /// <remarks/>
    public long CODIGO
    {
        get
        {
            return this.cODIGOField;
        }
        set
        {
            this.cODIGOField = value;
        }
    }

    /// <remarks/>
    public string NOMBRE
    {
        get
        {
            return this.nOMBREField;
        }
        set
        {
            this.nOMBREField = value;
        }
    }

    /// <remarks/>
    public decimal IMPORTE
    {
        get
        {
            return this.iMPORTEField;
        }
        set
        {
            this.iMPORTEField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool IMPORTESpecified
    {
        get
        {
            return this.iMPORTEFieldSpecified;
        }
        set
        {
            this.iMPORTEFieldSpecified = value;
        }
    }

    /// <remarks/>
    public string TIPO_AMDH
    {
        get
        {
            return this.tIPO_AMDHField;
        }
        set
        {
            this.tIPO_AMDHField = value;
        }
    }

    /// <remarks/>
    public string ATRASOS
    {
        get
        {
            return this.aTRASOSField;
        }
        set
        {
            this.aTRASOSField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public class CONVENIO_XML
{

    private DATOS_GENERALES dATOS_GENERALESField;

    private CAT_PROF_IT[] cATALOGO_CAT_PROFField;

    private CPTO_IT[] cATALOGO_CPTOS_RETRIBField;

    private TAB_SAL_IT[] tABLAS_SALARIALESField;

    /// <remarks/>
    public DATOS_GENERALES DATOS_GENERALES
    {
        get
        {
            return this.dATOS_GENERALESField;
        }
        set
        {
            this.dATOS_GENERALESField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("CAT_PROF_IT", IsNullable = false)]
    public CAT_PROF_IT[] CATALOGO_CAT_PROF
    {
        get
        {
            return this.cATALOGO_CAT_PROFField;
        }
        set
        {
            this.cATALOGO_CAT_PROFField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("CPTO_IT", IsNullable = false)]
    public CPTO_IT[] CATALOGO_CPTOS_RETRIB
    {
        get
        {
            return this.cATALOGO_CPTOS_RETRIBField;
        }
        set
        {
            this.cATALOGO_CPTOS_RETRIBField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("TAB_SAL_IT", IsNullable = false)]
    public TAB_SAL_IT[] TABLAS_SALARIALES
    {
        get
        {
            return this.tABLAS_SALARIALESField;
        }
        set
        {
            this.tABLAS_SALARIALESField = value;
        }
    }
}
