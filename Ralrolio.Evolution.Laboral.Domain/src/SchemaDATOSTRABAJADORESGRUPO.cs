using System;
using System.Xml.Serialization;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class DATOS_TRABAJADORESGRUPOTYPE
{

    private string iDENTIFICADORPFISICAField;

    private NOMBREAPELLIDOSTYPE nOMBRE_APELLIDOSField;

    private string sEXOField;

    private string fECHA_NACIMIENTOField;

    private string nACIONALIDADField;

    private string mUNICIPIO_RESIDENCIAField;

    private string pAIS_RESIDENCIAField;

    private string nUMERO_SEGURIDAD_SOCIALField;

    private string nIVEL_FORMATIVOField;

    /// <remarks/>
    [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string IDENTIFICADORPFISICA
    {
        get
        {
            return this.iDENTIFICADORPFISICAField;
        }
        set
        {
            this.iDENTIFICADORPFISICAField = value;
        }
    }

    /// <remarks/>
    [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public NOMBREAPELLIDOSTYPE NOMBRE_APELLIDOS
    {
        get
        {
            return this.nOMBRE_APELLIDOSField;
        }
        set
        {
            this.nOMBRE_APELLIDOSField = value;
        }
    }

    /// <remarks/>
    [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SEXO
    {
        get
        {
            return this.sEXOField;
        }
        set
        {
            this.sEXOField = value;
        }
    }

    /// <remarks/>
    [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FECHA_NACIMIENTO
    {
        get
        {
            return this.fECHA_NACIMIENTOField;
        }
        set
        {
            this.fECHA_NACIMIENTOField = value;
        }
    }

    /// <remarks/>
    [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string NACIONALIDAD
    {
        get
        {
            return this.nACIONALIDADField;
        }
        set
        {
            this.nACIONALIDADField = value;
        }
    }

    /// <remarks/>
    [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string MUNICIPIO_RESIDENCIA
    {
        get
        {
            return this.mUNICIPIO_RESIDENCIAField;
        }
        set
        {
            this.mUNICIPIO_RESIDENCIAField = value;
        }
    }

    /// <remarks/>
    [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string PAIS_RESIDENCIA
    {
        get
        {
            return this.pAIS_RESIDENCIAField;
        }
        set
        {
            this.pAIS_RESIDENCIAField = value;
        }
    }

    /// <remarks/>
    [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string NUMERO_SEGURIDAD_SOCIAL
    {
        get
        {
            return this.nUMERO_SEGURIDAD_SOCIALField;
        }
        set
        {
            this.nUMERO_SEGURIDAD_SOCIALField = value;
        }
    }

    /// <remarks/>
    [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string NIVEL_FORMATIVO
    {
        get
        {
            return this.nIVEL_FORMATIVOField;
        }
        set
        {
            this.nIVEL_FORMATIVOField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class DATOS_GENERALESCONTRATOGRUPOTYPE
{

    private string iDENTIFICADORPFISICA_PRINCIPALField;

    private string fECHA_INICIOField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string IDENTIFICADORPFISICA_PRINCIPAL
    {
        get
        {
            return this.iDENTIFICADORPFISICA_PRINCIPALField;
        }
        set
        {
            this.iDENTIFICADORPFISICA_PRINCIPALField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string FECHA_INICIO
    {
        get
        {
            return this.fECHA_INICIOField;
        }
        set
        {
            this.fECHA_INICIOField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class COPIABASICA_TIPOTYPE
{

    private DATOS_CONTRATOTYPECOPIABASICA dATOS_CONTRATOField;

    private DATOS_COMUNICA_COPIA_BASICATYPE dATOS_COPIABASICAField;

    private DATOS_USOLIBRE_EMPRESATYPE dATOS_USOLIBRE_EMPRESAField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public DATOS_CONTRATOTYPECOPIABASICA DATOS_CONTRATO
    {
        get
        {
            return this.dATOS_CONTRATOField;
        }
        set
        {
            this.dATOS_CONTRATOField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public DATOS_COMUNICA_COPIA_BASICATYPE DATOS_COPIABASICA
    {
        get
        {
            return this.dATOS_COPIABASICAField;
        }
        set
        {
            this.dATOS_COPIABASICAField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public DATOS_USOLIBRE_EMPRESATYPE DATOS_USOLIBRE_EMPRESA
    {
        get
        {
            return this.dATOS_USOLIBRE_EMPRESAField;
        }
        set
        {
            this.dATOS_USOLIBRE_EMPRESAField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class DATOS_CONTRATOTYPECOPIABASICA
{

    private string cLAVE_CONTRATOField;

    private string iD_PFISICAField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string CLAVE_CONTRATO
    {
        get
        {
            return this.cLAVE_CONTRATOField;
        }
        set
        {
            this.cLAVE_CONTRATOField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ID_PFISICA
    {
        get
        {
            return this.iD_PFISICAField;
        }
        set
        {
            this.iD_PFISICAField = value;
        }
    }
}
