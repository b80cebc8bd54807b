/*
 * Lists the descriptive affiliation movement types as a data contract enum in which every member
 * carries [EnumMember], so serialized data holds member names while integer storage holds member
 * numbers. The first 27 members take implicit numbers 0 to 26. From AltaDeTrabajadorJonada onward
 * the numbers are set explicitly, and no member uses 46 to 49.
 */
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

        /// <summary>
        /// CambioContrato is 2 by position, while the member of the same name in
        /// TipoMovimientoAfiliacionEnum is 121. Converting between the two types by name keeps the
        /// meaning, and converting by integer cast does not.
        /// </summary>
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
        /// <summary>
        /// The explicit 27 follows EliminacionCuotasEmpresaPPE, which is implicitly 26. A member
        /// added just above this line without a number would also get 27, and C# accepts the
        /// duplicate, leaving two names for one value.
        /// </summary>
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
        /// <summary>
        /// ALTA_NS is 45 here, while the member of the same name in TipoMovimientoAfiliacionEnum
        /// sits at position 133, so a mapping between the two enums has to go by name.
        /// </summary>
        [EnumMember] ALTA_NS = 45,
        /// <summary>
        /// Numbering jumps from 45 to 50. The integers 46 to 49 can still be cast to this type, but
        /// Enum.IsDefined returns false for them and ToString gives only the digits.
        /// </summary>
        [EnumMember] CORREGIR_Y_ACTUALIZAR_BASES_CC = 50,
        [EnumMember] COSTE_SS_DETERMINACION_ASIGNACION_COLABORADORES = 51,
        [EnumMember] COSTE_SS_HORAS_EXTRAS_FUERZA_MAYOR_DET = 52,
        [EnumMember] COSTE_SS_INCLUIR_COMPLEMENTARIA = 53,
        [EnumMember] COSTE_SS_INCLUIR_COMPLEMENTARIA_CONV_SEG_SOCIAL = 54,
        [EnumMember] COSTE_SS_PLANES_PENSIONES_E_INDIVIDUAL = 55,
        [EnumMember] DTFLD = 56,
        [EnumMember] DTFNFD = 57,
        /// <summary>
        /// An exact name match with TipoMovimientoAfiliacionEnum finds no partner for
        /// ERE_PARCIAL_TEMPORAL_ESTIM or INCLUIR_INCLUIR_COTIZACION_COMPLEMENTARIA_ADICIONAL,
        /// because that enum names them ERE_PARCIAL_TEMPORAL and
        /// INCLUIR_COTIZACION_COMPLEMENTARIA_ADICIONAL.
        /// </summary>
        [EnumMember] ERE_PARCIAL_TEMPORAL_ESTIM = 58,
        [EnumMember] ESTIMACION_PE = 59,
        [EnumMember] INCLUIR_INCLUIR_COTIZACION_COMPLEMENTARIA_ADICIONAL = 60,
        [EnumMember] INCLUIR_SOLO_COTIZACION_COMPLEMENTARIA = 61,
        [EnumMember] INCLUIR_TODOS = 62,
        [EnumMember] INCLUIR_Y_COTIZACION_COMPLEMENTARIA = 63,
        [EnumMember] PTC_A_FIJA = 64,
        [EnumMember] REENGANCHE_COMPLEMENTARIA_CONV_SEG_SOCIAL = 65,
        [EnumMember] REENGANCHE_ERTE_CONCLUSION = 66,
        [EnumMember] REENGANCHE_FIJO_DISCONTINUO_SIN_COMPLEMENTARIA = 67,
        [EnumMember] REENGANCHE_FIJO_DISCONT_COMPLEMENTARIA = 68,
        [EnumMember] REENGANCHE_FIJO_DISCONT_INCLUIR = 69,
        [EnumMember] REENGANCHE_FUERZA_MAYOR_PRORROGADO = 70,
        /// <summary>
        /// At 71 this is the highest value, so a member appended after it without a number takes
        /// 72.
        /// </summary>
        [EnumMember] TEST_CALCULO_DEFINITIVO_APORTACIONES_PLANES_PENSIONES = 71,
    }
}
