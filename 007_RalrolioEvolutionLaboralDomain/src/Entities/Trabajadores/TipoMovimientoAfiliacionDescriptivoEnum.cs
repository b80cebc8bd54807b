namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Descripción tipos de movimientos de afiliación.
    /// </summary>
    [DataContractAttribute]
    public enum TipoMovimientoAfiliacionDescriptivoEnum
    {
        /// <summary>
        /// Members carry no explicit numbers, so each takes its position starting at zero;
        /// inserting or reordering a member shifts the underlying value of every later one for
        /// anything stored or compared as an integer.
        /// </summary>
        [EnumMember]
        Alta,

        [EnumMember]
        Baja,

        [EnumMember]
        CambioContrato,

        [EnumMember]
        CambioGrupoCotizacion,

        [EnumMember]
        CambioOcupacionAT,

        [EnumMember]
        TrabajadoresSubcontratadosCedidos,

        [EnumMember]
        MovimientoAfiliacionIncidenciaJornadasReales,

        [EnumMember]
        MovimientoAfiliacionIncidenciaInactividadFrutasYHortalizas,

        [EnumMember]
        AnotacionDiasTrabajados,

        [EnumMember]
        EliminacionDiasTrabajados,

        [EnumMember]
        EliminacionMovimientoPrevioAlta,

        [EnumMember]
        EliminacionMovimientoPrevioBaja,

        [EnumMember]
        MovimientoAfiliacionAnotacionCodigoConvenioColectivo,

        [EnumMember]
        MovimientoAfiliacionModificacionCodigoConvenioColectivo,

        [EnumMember]
        MovimientoAfiliacionIncidenciaERE,

        [EnumMember]
        MovimientoAfiliacionIncidenciaHuelga,

        [EnumMember]
        MovimientoAfiliacionIncidenciaHuelgaParcial,

        [EnumMember]
        ConsultaSituacionAfiliadoEmpresa,

        [EnumMember]
        DuplicadosTA2,

        [EnumMember]
        InformeDatosCotizacion,

        [EnumMember]
        InformeDatosCotizacionRelacionLaboral,

        [EnumMember]
        MovimientoAfiliacionModificacionCNO,

        [EnumMember]
        MovimientoAfiliacionIncidenciaInactividadNoCotizacionPermanencias,

        [EnumMember]
        MecanizacionDiasPracticas,

        [EnumMember]
        EliminacionDiasPracticas,

        [EnumMember]
        NotificacionCuotasEmpresaPPE,

        /// <summary>
        /// Adding a new member at the end keeps the numbers of all existing members unchanged.
        /// </summary>
        [EnumMember]
        EliminacionCuotasEmpresaPPE,
        [EnumMember]
        AltaDeTrabajadorJonada = 27,
        [EnumMember]
        AltaDeTrabajadorPorPrestamoDeMoDeContratAdministradoresConcursales = 28,
        [EnumMember]
        AnulacionDeAltaPrevia = 29,
        [EnumMember]
        AnulacionDeBajaPrevia = 30,
        [EnumMember]
        BajaDeTrabajadorPorSustitucion = 31,
        [EnumMember]
        CambioDeContratoDelTrabajador = 32,
        [EnumMember]
        CompletarAfiliacionAltaIniciativaEmpleador = 33,
        [EnumMember]
        ConceptosNoRetributivos = 34,
        [EnumMember]
        DeclaracionInicialDeRegimenEspecialTrabajadoresAutonomos = 35,
        [EnumMember]
        EmpresasDeTemproadesRectificacionDeCotizacion = 36,
        [EnumMember]
        EmpresasDeTemproadesRelacionDeTrabajadores = 37,
        [EnumMember]
        EmpresasDiscontinuaCotizacionEnAltaDelTrabajador = 38,
        [EnumMember]
        FinDeTrabajoDelTrabajadorJonada = 39,
        [EnumMember]
        ModificacionDeFechaRealDeAlta = 40,
        [EnumMember]
        SituacionEspecialDiasBaja = 41,
        [EnumMember]
        SituacionEspecialHorasMensuales = 42,
        [EnumMember]
        TraspasoDeTrabajadorYContrato = 43,
        [EnumMember]
        VariacionDeDatosDelTrabajador = 44,
    }
}
