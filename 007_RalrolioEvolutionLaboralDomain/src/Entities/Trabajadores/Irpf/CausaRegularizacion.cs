namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The numeric value is one less than the number in the name: Causa1 is 0 and Causa11 is 10.
    /// </summary>
    [DataContract]
    public enum CausaRegularizacion
    {
        [EnumMember]
        Causa1,

        [EnumMember]
        Causa2,

        [EnumMember]
        Causa3,

        [EnumMember]
        Causa4,

        [EnumMember]
        Causa5,

        [EnumMember]
        Causa6,

        [EnumMember]
        Causa7,

        [EnumMember]
        Causa8,

        [EnumMember]
        Causa9,

        [EnumMember]
        Causa10,

        [EnumMember]
        Causa11,
        [System.ComponentModel.Description("Causa1")]
        CambioRetribuciones = Causa1,
        [System.ComponentModel.Description("Causa2")]
        CambioDatos = Causa2,
        [System.ComponentModel.Description("Causa3")]
        PagoPensionCompensadoraConyuge = Causa3,
        [System.ComponentModel.Description("Causa4")]
        PagoAnualidadesAlimentos = Causa4,
        [System.ComponentModel.Description("Causa5")]
        CambioSituacionFamiliar = Causa5,
        [System.ComponentModel.Description("Causa6")]
        PerdidaResidenciaCeutaMelilla = Causa6,
        [System.ComponentModel.Description("Causa7")]
        AdquisicionResidenciaCeutaMelilla = Causa7,
        [System.ComponentModel.Description("Causa8")]
        ComienzoRealizarTrabajosFueraCeutaMelilla = Causa8,
        [System.ComponentModel.Description("Causa9")]
        PrestamoViviendaHabitualPagosHistoricos = Causa9,
        [System.ComponentModel.Description("Causa10")]
        SustitucionPrestamoViviendaHabitualPorOtroDistinto = Causa10,
        [System.ComponentModel.Description("Causa11")]
        PrestamoViviendaHabitualPagosPosteriores = Causa11,
        // The names the IRPF calculation service gives the causes, in the same order (CalculoIRPFService).
        [System.ComponentModel.Description("Causa1")]
        PrimeraImposicionPrestamoViviendaHabitual = Causa1,
        [System.ComponentModel.Description("Causa2")]
        SegundaImposicionPrestamoViviendaHabitual = Causa2,
        [System.ComponentModel.Description("Causa3")]
        ExtincionPrestamoViviendaHabitual = Causa3,
        [System.ComponentModel.Description("Causa4")]
        PerdidaRequisitosPrestamoViviendaHabitual = Causa4,
        [System.ComponentModel.Description("Causa5")]
        CambioPrestamoViviendaHabitual = Causa5,
        [System.ComponentModel.Description("Causa6")]
        CambioSitversEnPeriodoEstancia = Causa6,
        [System.ComponentModel.Description("Causa7")]
        NiegaDatosHijos = Causa7,
        [System.ComponentModel.Description("Causa8")]
        PrincipioOriginal = Causa8,
        [System.ComponentModel.Description("Causa9")]
        RevisoaLargoPlazo = Causa9,
        [System.ComponentModel.Description("Causa10")]
        EstudiosGeneralesNoDiscapacitados = Causa10,
        [System.ComponentModel.Description("Causa11")]
        CambioFPInicial = Causa11,
    }

}
