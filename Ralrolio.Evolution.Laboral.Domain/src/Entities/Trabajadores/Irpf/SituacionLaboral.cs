namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Indica la situacion laboral del trabajador, de cara al calculo del IRPF.
    /// </summary>
    [DataContract]
    public enum SituacionLaboral
    {
        [EnumMember]
        TrabajadorActivo = 1,

        [EnumMember]
        Pensionista = 2,

        [EnumMember]
        Desempleado = 3,

        [EnumMember]
        OtrasSituaciones = 4,
        [EnumMember]
        AeropuertoIngresadoDespuesJunio2012 = 5
    }
}
