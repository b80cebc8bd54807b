using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.Serialization;


namespace Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk.MarcalAsesor
{
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [Serializable]
    [DataContract]
    public enum TipoDocumentoMarcalEnum : int
    {
        [Description("Nómina")]
        [EnumMember]
        Nomina = 1,

        [Description("Paga Extra")]
        [EnumMember]
        PagasExtra = 2,

        [Description("Finiquito")]
        [EnumMember]
        Finiquito = 3
    }
}
