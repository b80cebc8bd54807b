namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Same members and values as DISCAPACIDAD; keep the two in step if either changes.
    /// </summary>
    [DataContract]
    public enum DiscapacidadEnum
    {
        [EnumMember]
        SinDiscapacidad,
        [System.ComponentModel.Description("SinDiscapacidad")]
        SinMinusvalia = SinDiscapacidad,
        [System.ComponentModel.Description("SinDiscapacidad")]
        SinValoracion = SinDiscapacidad,

        [EnumMember]
        Superior33Inferior65,
        [System.ComponentModel.Description("Superior33Inferior65")]
        Menor65 = Superior33Inferior65,
        [System.ComponentModel.Description("Superior33Inferior65")]
        Igual33Menor65 = Superior33Inferior65,

        [EnumMember]
        SuperiorIgual65,
        [System.ComponentModel.Description("SuperiorIgual65")]
        Mayor65 = SuperiorIgual65,
        [System.ComponentModel.Description("SuperiorIgual65")]
        IgualO91Int = SuperiorIgual65,
        [System.ComponentModel.Description("SuperiorIgual65")]
        DiscapacidadGradoIgualOSuperior66 = SuperiorIgual65,
        [System.ComponentModel.Description("Superior33Inferior65")]
        DiscapacidadGradoSuperior33e_Inferior66 = Superior33Inferior65,
        [System.ComponentModel.Description("SinDiscapacidad")]
        NoContemplada = SinDiscapacidad,
    }
}
