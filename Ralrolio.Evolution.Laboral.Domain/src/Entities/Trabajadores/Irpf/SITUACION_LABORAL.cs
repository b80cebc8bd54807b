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

        [EnumMember]
        Desempleado,

        [EnumMember]
        OtrasSituaciones,
        [EnumMember]
        SITUACION_LABORAL_DEMANDANTES_OCUPADOS_MOVILIDAD_SUBSIDIO = 4
    }
}
