namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Indica la situacion laboral del trabajador, de cara al calculo del IRPF.
    /// </summary>
    [DataContract]
    public enum SITUACION_LABORAL
    {
        [EnumMember]
        TrabajadorActivo,

        [EnumMember]
        Pensionista,
        [System.ComponentModel.Description("Pensionista")]
        PENSIONISTA = Pensionista,

        [EnumMember]
        Desempleado,
        [System.ComponentModel.Description("Desempleado")]
        DESEMPLEADO = Desempleado,

        [EnumMember]
        OtrasSituaciones
    }
}
