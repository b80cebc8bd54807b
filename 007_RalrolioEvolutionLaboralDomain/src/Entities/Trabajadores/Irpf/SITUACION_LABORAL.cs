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
        OtrasSituaciones,
        [System.ComponentModel.Description("TrabajadorActivo")]
        NODESEMPLEADO = TrabajadorActivo,
        [System.ComponentModel.Description("Desempleado")]
        SITUACION_LABORAL_PARO_COBRO_PRESTACION = Desempleado,
        [System.ComponentModel.Description("OtrasSituaciones")]
        OTRAS = OtrasSituaciones,
        [EnumMember]
        SITUACION_LABORAL_DEMANDANTES_OCUPADOS_MOVILIDAD_SUBSIDIO = 4
    }
}
