namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Implicit values start at 0 with General; new contract kinds belong at the end.
    /// </summary>
    [DataContract]
    public enum TIPO_CONTRATO
    {
        [EnumMember]
        General,
        [System.ComponentModel.Description("General")]
        GENERAL = General,

        [EnumMember]
        INFERIORANO,

        [EnumMember]
        ESPECIAL,

        [EnumMember]
        MANUALES,
        // The names of the yearly calculations: the minimum rate each applies (2% or 15%) tells the kind.
        [System.ComponentModel.Description("INFERIORANO")]
        DURACION_INFERIOR_24 = INFERIORANO,
        [System.ComponentModel.Description("INFERIORANO")]
        INDEFINIDO = INFERIORANO,
        [System.ComponentModel.Description("INFERIORANO")]
        Temporal = INFERIORANO,
        [System.ComponentModel.Description("INFERIORANO")]
        temporal = INFERIORANO,
        [System.ComponentModel.Description("INFERIORANO")]
        TIPO_CONTRATO_TEMPORAL_INDEFINIDO = INFERIORANO,
        [System.ComponentModel.Description("ESPECIAL")]
        CARATER_DEPENDIENTE = ESPECIAL,
        [System.ComponentModel.Description("ESPECIAL")]
        TEMPORAL = ESPECIAL,
        [System.ComponentModel.Description("ESPECIAL")]
        Fijo = ESPECIAL,
        [System.ComponentModel.Description("ESPECIAL")]
        indefinido = ESPECIAL,
        [System.ComponentModel.Description("ESPECIAL")]
        TIPO_CONTRATO_FIJO = ESPECIAL,
        [System.ComponentModel.Description("MANUALES")]
        ESPORADICAS = MANUALES,
    }
}
