namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Same members as DiscapacidadEnum, both starting at 0, so a cast between them maps member to
    /// member.
    /// </summary>
    [DataContract]
    public enum DISCAPACIDAD
    {
        [EnumMember]
        SinDiscapacidad,

        [EnumMember]
        Superior33Inferior65,

        [EnumMember]
        SuperiorIgual65,
        [System.ComponentModel.Description("SinDiscapacidad")]
        NO = SinDiscapacidad,
        [System.ComponentModel.Description("SinDiscapacidad")]
        DISCAPACIDAD_NO = SinDiscapacidad,
        [System.ComponentModel.Description("Superior33Inferior65")]
        DISM33 = Superior33Inferior65,
        [System.ComponentModel.Description("Superior33Inferior65")]
        DISCAPACIDAD_INFERIOR33 = Superior33Inferior65,
        [System.ComponentModel.Description("SuperiorIgual65")]
        DISM65CONMOV = SuperiorIgual65,
        [System.ComponentModel.Description("SuperiorIgual65")]
        DISCAPACIDAD_SUPERIOR33 = SuperiorIgual65,
    }
}
