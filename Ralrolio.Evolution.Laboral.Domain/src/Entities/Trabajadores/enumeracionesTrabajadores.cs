/*
 * Enumerations for a worker's employment record. They cover severance days-per-year rules and the
 * date and method used for severance, submission status, payment method, bonus generation mode,
 * reasons for duplicating a contract, beneficiary types, two termination cause lists,
 * substitution-contract causes, enrolment versus termination, and ERE types. Most members carry
 * EnumMember without a Value, so DataContractSerializer writes them by name. Their numbers come
 * from explicit assignments or, where none is written, from position. Several lists follow
 * external code tables with gaps, so values must be kept exactly as written and new members given
 * an unused number.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    using System.ComponentModel.DataAnnotations;
    using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// EscogerDiasPorAnyo = 0 is the "not yet chosen" state and is also what a default-initialised
    /// field holds; the other members are explicit 1 to 8 and should keep those numbers once
    /// stored.
    /// </summary>
    [DataContract]
    public enum DiasPorAnyo
    {
        [EnumMember] EscogerDiasPorAnyo = 0,

        [EnumMember] DespidoImprocedente = 1,

        [EnumMember] DespidoCausasTecnologicasFuerzaMayor = 2,

        [EnumMember] FinContratoFijoObra = 3,

        [EnumMember] FinContratoTemporalEmpresasReinsercion = 4,

        [EnumMember] DespidoImprocedenteFomentoEmpleo = 5,

        [EnumMember] FinContratoDuracionDeterminada = 6,

        [EnumMember] ModificacionSustancialCondicionesTrabajo = 7,

        [EnumMember] JubilacionEmpresario30Dias = 8,
        /// <summary>
        /// Normal and _360 continue the explicit numbering at 9 and 10, so the type spans 0 to 10
        /// and a new rule would take 11.
        /// </summary>
        [EnumMember]
        Normal = 9,
        [EnumMember]
        _360 = 10,
    }


    /// <summary>
    /// Only Pendiente is numbered; Enviado, Conforme, Erroneo and Expirado take 1 to 4 by
    /// position, so the order of the members is part of the stored value. Error is Erroneo.
    /// </summary>
    [DataContract]
    public enum EstadoEnum
    {
        [EnumMember] Pendiente = 0,
        [EnumMember] Enviado,
        [EnumMember] Conforme,
        [EnumMember] Erroneo,
        [EnumMember] Expirado,
        /// <summary>
        /// ProcesadoCorrectamente gets 5 by position, after Expirado at 4. Appending keeps every
        /// earlier value, but inserting a member anywhere above raises the number of every member
        /// after the insert point.
        /// </summary>
        [EnumMember] ProcesadoCorrectamente,
    }

    /// <summary>
    /// Picks which date the severance period is counted from; DesdeFechaAlta is 0 and so is the
    /// default.
    /// </summary>
    [DataContract]
    public enum FechasCalculoParaIndemnizacion
    {
        [EnumMember] DesdeFechaAlta = 0,

        /// <summary>
        /// Only 0 and 1 are named. Any other stored number still converts to this type by cast but
        /// matches neither option.
        /// </summary>
        [EnumMember] DesdeFechaAntiguedad = 1,
    }

    /// <summary>
    /// PorDiasTrabajados is 0 and therefore the default when no calculation method is set.
    /// </summary>
    [DataContract]
    public enum FormasCalculoIndemnizacion
    {
        [EnumMember] PorDiasTrabajados = 0,

        [EnumMember] PorPorcentaje = 1
    }

    /// <summary>
    /// Values 0 to 4 are explicit; TRF is 0 and so is what an unset payment method reads as.
    /// </summary>
    [DataContract]
    public enum MetodoPagoEnum
    {
        /// <summary>
        /// CHK and CHKTalonario are different values, 1 and 4, and are not interchangeable.
        /// </summary>
        [EnumMember] TRF=0,
        [EnumMember] CHK=1,
        [EnumMember] Tarjeta=2,
        [EnumMember] Efectivo=3,
        [EnumMember] CHKTalonario=4,
        /// <summary>
        /// SEPA, AdeudoSepa, Universal and Otro extend the explicit run to 5 to 8 with no gap, so a
        /// new method would take 9.
        /// </summary>
        [EnumMember]
        SEPA = 5,
        [EnumMember]
        AdeudoSepa = 6,
        [EnumMember]
        Universal = 7,
        [EnumMember]
        Otro = 8,
    }

    /// <summary>
    /// Starts at 1, so the default value 0 is not a named member and must be handled by callers.
    /// </summary>
    [DataContract]
    public enum ModoGeneracionBonus
    {
        [EnumMember] BonusProrrateado = 1,
        /// <summary>
        /// BonusMinimizado is 2. Because no member is 0, Enum.IsDefined returns false for an unset
        /// value, which tells it apart from the two modes.
        /// </summary>
        [EnumMember] BonusMinimizado = 2,
    }

    /// <summary>
    /// NuevaContratacion is 0 and so is the default reason when none is given.
    /// </summary>
    [DataContract]
    public enum RazonDuplicacionEnum
    {
        [EnumMember] NuevaContratacion = 0,

        /// <summary>
        /// Values continue contiguously from 1 to 6, each written out, so moving a member within
        /// the list does not change its number. RenovacionMismoContrato at 6 is the highest.
        /// </summary>
        [EnumMember] VariacionCondicionesContrato = 1,
        [EnumMember] PasoAFijo = 2,
        [EnumMember] DuplicadoPorError = 3,
        [EnumMember] Vencimientos = 4,
        [EnumMember] EmpresaTransferida = 5,
        [EnumMember] RenovacionMismoContrato = 6,
    }

    /// <summary>
    /// Two codes per member: the enum number (0 to 8) is what is serialised, while the Value
    /// attribute holds the two-character external code. They do not match, e.g.
    /// BeneficiarioAcreditado is 1 but carries "11".
    /// </summary>
    [DataContract]
    public enum TipoBeneficiarioSistemaNacionalGarantiaJuvenil
    {
        /// <summary>
        /// The external codes leap from "01" to "11" and from "11" to "16", so neither the enum
        /// number nor the previous code predicts the next code.
        /// </summary>
        [Value("01")]
        [EnumMember] BeneficiarioSolicitado = 0,
        [Value("11")]
        [EnumMember] BeneficiarioAcreditado = 1,
        [Value("16")]
        [EnumMember] BeneficiarioFNGJBajaCualificacion = 2,
        [Value("17")]
        [EnumMember] BeneficiarioCeutaMelilla = 3,
        [Value("18")]
        [EnumMember] BeneficiarioFormacionPracticaCooperativaSociedadLaboral = 4,
        [Value("19")]
        [EnumMember] BeneficiarioCtFormacionArt23RDL1_2023 = 5,
        [Value("20")]
        [EnumMember] BeneficiarioTransfCtFijoDiscSEAArt29RDL1_2023 = 6,
        [Value("21")]
        [EnumMember] BeneficiarioIncorporacionSociosCoopSocLabArt28RDL1_2023 = 7,

        /// <summary>
        /// The external codes skip "22", so the next member cannot be assumed to carry the code
        /// after "21"; read it from the attribute.
        /// </summary>
        [Value("23")]
        [EnumMember] EntrenadoresMonitoresLey7_2024 = 8
    }

    /// <summary>
    /// The numbers are the external cause codes and have gaps (e.g. no 52, 57 or 90); keep each
    /// value exactly as written rather than renumbering. There is no member for 0, so a default
    /// value matches nothing.
    /// </summary>
    [DataContract]
    public enum TipoCausaBajaCendarEnum
    {
        /// <summary>
        /// Alta is 1 and the next member jumps to 51, leaving 2 to 50 without a member.
        /// </summary>
        [EnumMember]
        Alta = 1,

        /// <summary>
        /// Between 51 and 99 the codes are sparse. No member exists for 52, 57, 59 to 62, 64, 66,
        /// 70 to 72, 75, 78, 79, 81 to 84, 86 to 88, 90 or 95 to 98, so casting such a stored
        /// number yields an unnamed value.
        /// </summary>
        [EnumMember]
        BajaVoluntariaDimision = 51,

        [EnumMember]
        BajaDespidoDisciplinarioIndividual = 53,

        [EnumMember]
        BajaNoVoluntariaPorOtrasCausas = 54,

        [EnumMember]
        BajaPorFusionAbsorsionEmpresa = 55,

        [EnumMember]
        BajaPorFallecimiento = 56,

        [EnumMember]
        BajaPorPasealaSituaciondePensionista = 58,

        [EnumMember]
        BajaPorExcedenciaVoluntariaForzosa = 63,

        [EnumMember]
        BajaPorAgotamientoIT = 65,

        [EnumMember]
        BajaPorParoEstacional = 67,

        [EnumMember]
        BajaPorExcedenciaMaternal = 68,

        [EnumMember]
        BajaPorSuspensionTemporalERE = 69,

        [EnumMember]
        BajaPorCuidadoDeFamiliares = 73,

        [EnumMember]
        BajaPorOtrasCausasDeSuspension = 74,

        [EnumMember]
        BajaPorExcedenciaViolenciaDeGenero = 76,

        [EnumMember]
        BajaPorDespidoColectivo = 77,

        [EnumMember]
        SuspensionPorViolenciaDeGenero = 80,

        [EnumMember]
        BajaPorNoSuperarElPeriodoDePrueba = 85,

        [EnumMember]
        BajaPorCambioDeCCCDatosPorTrabajador = 89,
        
        [EnumMember]
        BajaPorDespidoPorCausasObjetivasEmpresa = 91,
        
        [EnumMember]
        BajaPorDespidoPorCausasObjetivasTrabajador = 92,

        [EnumMember]
        BajaPorFinDeContratoTemporal = 93,

        [EnumMember]
        BajaPorPaseInactividadFijosDiscontinuos = 94, 

        /// <summary>
        /// From 99 onward the codes run without a gap up to 126 at the end of the type.
        /// </summary>
        [EnumMember]
        OtrasCausasDeBaja = 99,
        [EnumMember]
        CesionDeTrabajadoresSolicitada = 100,
        [EnumMember]
        CausaProcposequeELMVA = 101,
        [EnumMember]
        HuelgaTotalOBloqueo = 102,
        [EnumMember]
        SuspensionFuerzaMayor = 103,
        /// <summary>
        /// Members from here to the end of the type (104 to 126) have no EnumMember attribute, so
        /// they are outside the data contract. DataContractSerializer cannot write or read these
        /// values, though they still work as ordinary numbers in code and numeric storage.
        /// </summary>
        AT_INICIOACT_AGRARIO = 104,
        AT_FINALIZAGIROTEMP = 105,
        AT_FINALIZAGIROTEMP_PUNT_PREF = 106,
        AT_BAJAEXCEDENCIAFORZOSA = 107,
        AT_BAJAMATERNIDADMADRECENSADO = 108,
        AT_BAJAASISTELIBREMADRECEN = 109,
        AT_BAJAASISTELIBRECULPADRECEN = 110,
        AT_BAJAASISTELIBREPADRECEN = 111,
        AT_BAJAASISTELIBREAMBIGUA_PUN = 112,
        AT_FINCONTRATOARTISTA = 113,
        AT_FINENFERMO_AYUDADO_PORFAMILIA = 114,
        AT_ENFERMO_EN_PROHIBICION_VGA = 115,
        AT_FINENFERMORECLUIDO = 116,
        AT_HOSPITALIZADA_CES_REA = 117,
        AT_FINLACTANCIAARTIFICIAL = 118,
        AT_PREPARTO_ADELANTAMIENTO = 119,
        AT_FINPLURIEMPLEO = 120,
        AT_FINPLURIEMPLEOREDUJORNADA = 121,
        AT_BAJAMENOR18SANPERMATER = 122,
        AT_BAJARUPTURACAUSAMENOR18DESCON = 123,
        AT_BAJA_JUSTIFICADA_UNIPERSONAL = 124,
        AT_FINALIZAGIROTEMP_FIN_PLAN = 125,
        AT_BAJAMENOR18_SANPER_CESEADM = 126,
    }

    /// <summary>
    /// Explicit codes 1 to 35 in an unbroken run; 0 is not a member, so an unset field matches no
    /// cause.
    /// </summary>
    [DataContract]
    public enum TipoCausaBajaCertEmpresaEnum
    {
        [EnumMember] DespidoTrabajador = 1,

        [EnumMember] DespidoPorCausasObjetivas = 2,

        [EnumMember] MuerteEmpresario = 3,

        [EnumMember] JubilacionEmpresario = 4,

        [EnumMember] IncapacidadDelEmpresario = 5,

        [EnumMember] ExtincionDecisionEmpresaDeclaracionGranIncapacidad = 6,

        [EnumMember] CesePeriodoPruebaInstanciaEmpresario = 7,

        [EnumMember] CesePeriodoPruebaAcuerdoConsejoRector = 8,

        [EnumMember] CesePeriodoPruebaInstanciaTrabajador = 9,

        [EnumMember] CeseVoluntadEmpresarioRelacionLaboralAltaDireccion = 10,

        [EnumMember] FinContratoTemporal = 11,

        [EnumMember] FinContratoTemporalInstanciaTrabajador = 12,

        [EnumMember] FinRelacionAdministrativaTemporalFuncionariosEmpleo = 13,

        [EnumMember] ResolucionTrabajadorTraslado = 14,

        [EnumMember] FinInterrupcionActividadTrabajadoresFijoDiscontinuos = 15,

        [EnumMember] ExtincionContratoAutorizadaERE = 16,

        [EnumMember] SuspensionContratoAutorizadaERE = 17,

        [EnumMember] ReduccionTemporalJornadaAutorizadaERE = 18,

        [EnumMember] SuspensionVoluntariaRelacionLaboral = 19,

        [EnumMember] ExpulsionSocioCooperativa = 20,

        [EnumMember] BajaVoluntariaTrabajador = 21,

        [EnumMember] FinalizacionResolucionInvoluntariaCompromisoFuerzasArmadas = 22,

        [EnumMember] FinActuacionFinalizacionContratoArtistas = 23,

        [EnumMember] FinActividadFijaDiscontinuaTrabajosFijos = 24,

        [EnumMember] FinalizacionVinculoSocietarioDuracionDeterminada = 25,

        [EnumMember] Excedencia = 26,

        [EnumMember] CeseInvoluntarioCaracterDefinitivo = 27,

        [EnumMember] PerdidaCaracterInvoluntarioDefinitivo = 28,

        [EnumMember] ConclusionServicioTiempoMaximo = 29,

        [EnumMember] DespidoIneptitudFaltaAdaptacionAsistenciaTrabajo = 30,

        [EnumMember] ResolucionTrabajadorModificacionCondicionesTrabajo = 31,

        [EnumMember] ExtincionVoluntariaRelacionLaboral = 32,

        [EnumMember] ResolucionTrabajadorCausaJusta = 33,

        [EnumMember] ExtincionMotivoInherenteConstruccion = 34,

        [EnumMember] ExtincionServicioHogar = 35,
        /// <summary>
        /// The unbroken run continues past 35 up to 82 at the end of the type, so the next free
        /// code is 83.
        /// </summary>
        [EnumMember] MotivoMenor = 36,
        [EnumMember] MotivoERTETotal = 37,
        [EnumMember]
        ReducciondeJornadardelabrador = 38,
        [EnumMember]
        SuspensiondecontratodeMutuoAcuerdo = 39,
        /// <summary>
        /// AT_MATRIMONIO_Informativa through VencimientoObra (40 to 75) lack EnumMember, so they
        /// are not part of the data contract and DataContractSerializer will not write or read
        /// them. The attributed members resume at 76.
        /// </summary>
        AT_MATRIMONIO_Informativa = 40,
        ATR_BAJAINCAPACIDADVARONR_Informativa = 41,
        ATR_ENFERMOAYUDADOPORFAMILIA_Informativa = 42,
        ATR_ENFERMOENPROHIBICIONVGA_Informativa = 43,
        ATR_ENFERMOENCASAPORCONDIC_Informativa = 44,
        ATR_ENFERMORECLUIDO_Informativa = 45,
        ATR_HOSPITALIZADACESREÁREA_Informativa = 46,
        ATR_HOSPITALIZADA_Informativa = 47,
        ATR_PARTOLACT_Informativa = 48,
        ATR_PREPARTOADEL_Informativa = 49,
        ATR_RIESGOEMBARAZADA_Informativa = 50,
        BAJAMENOR18DES_Informativa = 51,
        BAJAMENOR18DESSANPER_Informativa = 52,
        AT_BAJINJUST_Informativa = 53,
        AT_DESPIDO_Informativa = 54,
        AT_TERMINCONTRATO_Informativa = 55,
        CONTRATO_NO_TEMPORAL_Informativa = 56,
        INICIO_JUBILACION_Informativa = 57,
        AT_DEFUNCION_Informativa = 58,
        AT_DIROPE_Informativa = 59,
        AT_ECSEDE_Informativa = 60,
        AT_ECUENTA_Informativa = 61,
        AT_ENFERMOYCUIDACIOINFANT_Informativa = 62,
        AT_ENFERMOYCUIDAMAYOR_Informativa = 63,
        CONTRATO_TEMPORAL_Informativa = 64,
        IT_INAEM_DESPIDO_Informativa = 65,
        IT_INAEM_DIR_Informativa = 66,
        IT_INAEM_ERESIDUA_Informativa = 67,
        IT_INAEM_TERMINACION_Informativa = 68,
        FIN_INCAPACIDAD_Informativa = 69,
        FIN_JUBILACION_Informativa = 70,
        AT_EXCEDENCIA_Informativa = 71,
        AT_SUSPENSION_Informativa = 72,
        AT_OTRAS_Informativa = 73,
        SinDerechoIndemnizacionBajaVoluntaria = 74,
        VencimientoObra = 75,
        [EnumMember]
        ClausulasConvenioCausaObjetivaDistintasDespidoColectivo = 76,
        [EnumMember]
        EfectuacionPreavisoEscrito = 77,
        [EnumMember]
        FaltaPreaviso = 78,
        [EnumMember]
        IniciativadelTrabajador = 79,
        [EnumMember]
        Jubilacion = 80,
        [EnumMember]
        MuerteFalleFalleci = 81,
        [EnumMember]
        Otras = 82,
    }


    /// <summary>
    /// The codes jump from 7 to 9 and from 13 to 88 and 99; the gaps are part of the code list and
    /// must not be closed when adding members.
    /// </summary>
    [DataContract]
    public enum TipoCausaContratoSustitucion
    {
        [EnumMember]
        SustitucionporExcedenciaporcuidadodefamiliares = 1,

        [EnumMember]
        SustitucionpordescansoporMaternidadoRiesgodelEmbarazo = 2,

        [EnumMember]
        SustitucionJubiladoanticipadamentealo64anyos = 3,

        [EnumMember]
        SustitucionMinusvalido = 4,

        [EnumMember]
        SustitucionMinusvalidoensituaciondeIT = 5,

        [EnumMember]
        VictimasdeViolenciadeGenero = 6,

        [EnumMember]
        Coberturavacantedisminucionempleofijo = 7,

        [EnumMember]
        SustitucionVictimaViolenciaSexual = 9,

        [EnumMember]
        DescansoNacimientoCuidadoMenor = 10,

        [EnumMember]
        DescansoNacimientoCuidadoMenorSustituto = 11,

        [EnumMember]
        RiesgoEmbarazoLactanciaNatural = 12,

        [EnumMember]
        RiesgoEmbarazoLactanciaSustituto = 13,

        [EnumMember]
        SustituirTrabajadoresDchoReservaPuestoTrabajo = 88,

        [EnumMember]
        SustitucionCoberturaTemporalDuranteProcesoSeleccion = 99,
        /// <summary>
        /// After 99 the codes continue contiguously from 100 to 104, so the next free value is 105.
        /// </summary>
        [EnumMember]
        IncorporacionTrabajadorReservaPuestoNoDerechoConservacion = 100,
        [EnumMember]
        SustitucionTrabajadorPermisoEvasa = 101,
        [EnumMember]
        SustitucionTrabajadorRealizaFormacionPractica = 102,
        [EnumMember]
        TrabajadorRealizaPeriodoPruebaPuestoTrabajo = 103,
        [EnumMember]
        VacantePuestoTrabajoProcesoSeleccionPromocion = 104,
    }

    /// <summary>
    /// Alta = 0, so an unset value reads as an enrolment rather than a termination.
    /// </summary>
    [DataContract]
    public enum TipoAltaBajaEnum
    {
        [EnumMember] Alta = 0,

        /// <summary>
        /// Only 0 and 1 exist, so the value acts as a two-way choice; any other number cast to this
        /// type names neither.
        /// </summary>
        [EnumMember] Baja = 1,
    }

    /// <summary>
    /// Explicit and contiguous from 0 to 63; members are told apart only by their numbers, so new
    /// types must be appended with the next free value, not inserted, or stored values would change
    /// meaning.
    /// </summary>
    [DataContract]
    public enum TipoEREEnum
    {
        /// <summary>
        /// Each value is written explicitly, so a member placed out of ascending order still keeps
        /// its written number. Order in the list carries no meaning.
        /// </summary>
        [EnumMember] EREETOPSinPrestReduccion = 0,

        [EnumMember] EREETOPConPrestSuspensionReduccion = 1,

        [EnumMember] EREFMSinPrestReduccion = 2,

        [EnumMember] EREFMConPrestSuspensionReduccion = 3,

        [EnumMember] EREDesde27062020 = 4,

        [EnumMember] EREPosteriorERECovid19Desde27062020 = 5,

        [EnumMember] ERECovid19 = 6,

        [EnumMember] ERECovid19Desde27062019 = 7,

        /// <summary>
        /// Reincorporacion members are not paired with their starting type by a fixed offset. For
        /// example, ERECovid19 is 6 and ReincorporacionERECovid19 is 8, while EREDesde27062020 is 4
        /// and ReincorporacionEREDesde27062020 is 9.
        /// </summary>
        [EnumMember] ReincorporacionERECovid19 = 8,

        [EnumMember] ReincorporacionEREDesde27062020 = 9,

        [EnumMember] ReincorporacionPosteriorERECovid19ERECovid19Desde27062020 = 10,

        [EnumMember] ReincorporacionERECovid19Desde27062020 = 11,

        [EnumMember] EREFMImpedimentoActiviadaDesde01102020 = 12,

        [EnumMember] EREFMLimitacionActividadDesde01102020InicioInactividad = 13,

        [EnumMember] EREFMCNAEProrrogadosDesde01102020InicioInactividad = 14,

        [EnumMember] EREFMCadenaValorProrrogadosDesde01102020InicioInactividad = 15,

        [EnumMember] ETOPCNAEPosterior01102020ERTEFMETOPInicioInactividad = 16,

        [EnumMember] ETOPCNAEERTEETOPProrrogadosDesde01102020InicioInactividad = 17,

        [EnumMember] ETOPCadenaValorPosterior01102020ERTEFMInicioInactividad = 18,

        [EnumMember] ReincorporacionActividadERTEImpedimentoDesde01102020 = 19,

        [EnumMember] ReincorporacionActividadInactividadERTELimitacionDesde01102020 = 20,

        [EnumMember] ReincorporacionInactividadERTEFMCNAEProrrogadoDesde01102020 = 21,

        [EnumMember] ReincorporacionActividadInactividadERTEFMCadenaValorProrrogadoDesde01102020 = 22,

        [EnumMember] ReincorporacionActividadInactividadETOPCNAEPosterior01102020ERTEFMETOP = 23,

        [EnumMember] ReincorporacionActividadInactividadETOPCNAEERTEETOPProrrogadosDesde01102020 = 24,

        [EnumMember] ReincorporacionActividadInactividadETOPCadenaValorPosterior01102020ERTEFM = 25,

        /// <summary>
        /// The blocks 26 to 33, 34 to 41 and 42 to 49 repeat the same eight-member pattern with
        /// different dates in the names. A new block would follow that layout but must still take
        /// the next free numbers at the end.
        /// </summary>
        [EnumMember] EREFMImpedimentoActiviadaDesde01022021 = 26,

        [EnumMember] EREFMLimitacionActividadDesde01022021InicioInactividad = 27,

        [EnumMember] ETOPCNAEPosterior01022021ERTEFMETOPInicioInactividad = 28,

        [EnumMember] ETOPCadenaValorPosterior01022021ERTEFMInicioInactividad = 29,

        [EnumMember] ReincorporacionActividadERTEImpedimentoDesde01022021 = 30,

        [EnumMember] ReincorporacionActividadInactividadERTELimitacionDesde01022021 = 31,

        [EnumMember] ReincorporacionActividadInactividadETOPCNAEPosterior01022021ERTEFMETOP = 32,

        [EnumMember] ReincorporacionActividadInactividadETOPCadenaValorPosterior01022021ERTEFM = 33,

        [EnumMember] EREFMImpedimentoActiviadaDesde01062021 = 34,

        [EnumMember] EREFMLimitacionActividadDesde01062021InicioInactividad = 35,

        [EnumMember] ETOPCNAEPosterior01062021ERTEFMETOPInicioInactividad = 36,

        [EnumMember] ETOPCadenaValorPosterior01062021ERTEFMInicioInactividad = 37,

        [EnumMember] ReincorporacionActividadERTEImpedimentoDesde01062021 = 38,

        [EnumMember] ReincorporacionActividadInactividadERTELimitacionDesde01062021 = 39,

        [EnumMember] ReincorporacionActividadInactividadETOPCNAEPosterior01062021ERTEFMETOP = 40,

        [EnumMember] ReincorporacionActividadInactividadETOPCadenaValorPosterior01062021ERTEFM = 41,

        [EnumMember] EREFMImpedimentoActiviadaDesde01112021InicioInactividad = 42,

        [EnumMember] EREFMLimitacionActividadDesde01112021InicioInactividad = 43,

        [EnumMember] ETOPCNAEPosterior01112021ERTEFMETOPInicioInactividad = 44,

        [EnumMember] ETOPCadenaValorPosterior01112021ERTEFMInicioInactividad = 45,

        [EnumMember] ReincorporacionActividadInactividadERTEImpedimentoDesde01112021 = 46,

        [EnumMember] ReincorporacionActividadInactividadERTELimitacionDesde01112021 = 47,

        [EnumMember] ReincorporacionActividadInactividadETOPCNAEPosterior01112021ERTEFMETOP = 48,

        [EnumMember] ReincorporacionActividadInactividadETOPCadenaValorPosterior01112021ERTEFM = 49,

        [EnumMember] EREFMImpedimentoActiviadaErupcionVolcanInicioInactividad = 50,

        [EnumMember] EREFMLimitacionActividadErupcionVolcanInicioInactividad = 51,

        [EnumMember] ReincorporacionActividadInactividadERTEImpedimentoERUPCIONVOLCAN = 52,

        [EnumMember] ReincorporacionActividadInactividadERTELimitacionERUPCIONVOLCAN = 53,

        [EnumMember] EREFMDesde01112021SinExoneracionInicioInactividad = 54,

        [EnumMember] ETOPDesde01112021SinExoneracionInicioInactividad = 55,

        [EnumMember] EREFMImpedimentoActiviadaDesde01032022InicioInactividad = 56,

        [EnumMember] EREFMLimitacionActividadDesde01032022InicioInactividad = 57,

        /// <summary>
        /// MecanismoRED members sit at 58, 62 and 63, with other types at 59 to 61 between them, so
        /// searching by that name prefix does not give a contiguous range.
        /// </summary>
        [EnumMember] MecanismoREDInicioInactividad0304 = 58,

        [EnumMember] ERTEFMDANARDL6_2024Inactividad0506 = 59,

        [EnumMember] ERTEFMDANARDL7_2024Inactividad0708 = 60,

        [EnumMember] ERTEETOPDANARDL7_2024InactividadP1P2 = 61,

        [EnumMember] MecanismoREDERTESECTFABRICVEHICMOTORInactividadP3P4 = 62,

        [EnumMember] MecanismoREDERTESECTFABVEHMOTCADVALORInactividadP5P6 = 63,
        /// <summary>
        /// The explicit numbering carries on past 63 without a gap, from AislamientoPreventivo at
        /// 64 to Fuerza_Mayor at 170, so the next free value is 171.
        /// </summary>
        [EnumMember] AislamientoPreventivo = 64,
        [EnumMember] AislamientoPreventivoPagoEmpresa = 65,
        /// <summary>
        /// Trailing numbers in names such as 41 or 42 belong to the name only and differ from the
        /// enum value; CausaHuelgaParcialRegimenAgrario41 is 66.
        /// </summary>
        [EnumMember] CausaHuelgaParcialRegimenAgrario41 = 66,
        [EnumMember] CausaHuelgaParcialRegimenGeneral42 = 67,
        [EnumMember] CausaHuelgaRegCarAgrario15 = 68,
        [EnumMember] CausaHuelgaRegGenAgrario16 = 69,
        [EnumMember] CausaReducidaRegCarenteAgrario11 = 70,
        [EnumMember] CausaReducidaRegCarenteAgrarioART033 = 71,
        [EnumMember] CausaReducidaRegGeneralAgrario12 = 72,
        [EnumMember] CausaReducidaRegGeneralAgrarioART034 = 73,
        [EnumMember] CausaSuspRegCarenteAgrario03 = 74,
        [EnumMember] CausaSuspRegCarenteAgrarioART021 = 75,
        [EnumMember] CausaSuspRegGeneralAgrario04 = 76,
        [EnumMember] CausaSuspRegGeneralAgrarioART022 = 77,
        [EnumMember] CierreEstablecimiento = 78,
        [EnumMember] CierreEstablecimientoPagoEmpresa = 79,
        [EnumMember] CrianzaProtegidaReduccion = 80,
        [EnumMember] CrianzaProtegidaReduccionPagoEmpresa = 81,
        [EnumMember] CrianzaProtegidaSuspension = 82,
        [EnumMember] CrianzaProtegidaSuspensionPagoEmpresa = 83,
        /// <summary>
        /// Several members come in pairs whose second name ends in PagoEmpresa, each pair on
        /// consecutive values: Cuarentena 84 and CuarentenaPagoEmpresa 85, CierreEstablecimiento 78
        /// and 79.
        /// </summary>
        [EnumMember] Cuarentena = 84,
        [EnumMember] CuarentenaPagoEmpresa = 85,
        [EnumMember] CuidadoMenor = 86,
        [EnumMember] CuidadoMenorPagoEmpresa = 87,
        [EnumMember] CuidadoProtesionLabor = 88,
        [EnumMember] EnfermedadAccidende_Trabajo = 89,
        [EnumMember] EnfermedadComun = 90,
        [EnumMember] ImpedimientoClausurasAfectacionPermanente = 91,
        [EnumMember] InactividadPlenaTrabajadorCausaHuelgaTotal49 = 92,
        [EnumMember] InactividadSinEmpresaReguladaEnRegimenCarente52 = 93,
        [EnumMember] InactividadSinEreTrabajadoresReguladosEnRegimen48 = 94,
        [EnumMember] IncapacidadParcial = 95,
        [EnumMember] Internacion = 96,
        [EnumMember] InvalidezProceso = 97,
        [EnumMember] InvalidezTrabajador = 98,
        [EnumMember] InvalidezTransitoria = 99,
        [EnumMember] JornadaLaboralFlexible = 100,
        [EnumMember] Licencia = 101,
        [EnumMember] LicenciaConSueldo = 102,
        [EnumMember] LicenciaPendiente = 103,
        [EnumMember] LicenciaPendientePagoEmpresa = 104,
        [EnumMember] Maternidad = 105,
        [EnumMember] MuerteProceso = 106,
        [EnumMember] MuerteTrabajador = 107,
        [EnumMember] OtraReduccion = 108,
        [EnumMember] OtraReduccionPagoEmpresa = 109,
        [EnumMember] OtraSuspension = 110,
        [EnumMember] OtraSuspensionPagoEmpresa = 111,
        [EnumMember] PermisoSinSueldo = 112,
        [EnumMember] ProteccionEmpleoReduccion = 113,
        [EnumMember] ProteccionEmpleoReduccionPagoEmpresa = 114,
        [EnumMember] ProteccionEmpleoSuspension = 115,
        [EnumMember] ProteccionEmpleoSuspensionPagoEmpresa = 116,
        [EnumMember] ReactivacionCausaReduccionRegimenCarente131 = 117,
        [EnumMember] ReactivacionCausaReduccionRegimenCarenteAgrario = 118,
        [EnumMember] ReactivacionCausaReduccionRegimenGeneralART032 = 119,
        [EnumMember] ReactivacionCausaReduccionRegimenGeneralAgrario = 120,
        [EnumMember] ReactivacionCausaSuspensionRegimenCarenteART02 = 121,
        [EnumMember] ReactivacionCausaSuspensionRegimenCarenteAgrarioART022 = 122,
        [EnumMember] ReactivacionCausaSuspensionRegimenGeneralART02 = 123,
        [EnumMember] ReactivacionCausaSuspensionRegimenGeneralAgrarioART022 = 124,
        [EnumMember] ReactivacionInactividadPlenaTrabajadorCausaHuelgaTotal50 = 125,
        [EnumMember] RechazoLicenciaDerivaISL = 126,
        [EnumMember] ReduccionAcuerdoPactado = 127,
        [EnumMember] ReduccionHorasJornada = 128,
        [EnumMember] ReduccionHorasPornada = 129,
        [EnumMember] ReincorporacionCausaHuelgaCarenteAgrario = 130,
        [EnumMember] ReincorporacionCausaHuelgaGeneralAgrario = 131,
        [EnumMember] ReincorporacionCausaHuelgaRegimenCarente = 132,
        [EnumMember] ReincorporacionCausaReduccionCarenteAgrario = 133,
        [EnumMember] ReincorporacionCausaReduccionGeneralAgrario = 134,
        [EnumMember] ReincorporacionCausaSuspensionRegimenCarenteAgrario = 135,
        [EnumMember] ReincorporacionCausaSuspensionRegimenGeneralAgrario = 136,
        [EnumMember] ReincorporacionTrabajadoresCausaReduccionRegimenCarente = 137,
        [EnumMember] ReincorporacionTrabajadoresCausaReduccionRegimenGeneral = 138,
        [EnumMember] ReincorporacionTrabajadoresCausaSuspensionRegimGeneral = 139,
        [EnumMember] ReincorporacionTrabajadoresCausaSuspensiontRegimenCarente = 140,
        [EnumMember] SituacionInterrupcionCausaHuelgaParcialGeneralAgrario45 = 141,
        [EnumMember] SituacionInterrupcionCausaHuelgaParcialRegimenCarente44 = 142,
        [EnumMember] SituacionInterrupcionCausaHuelgaParcialRegimenCarenteAgrario46 = 143,
        [EnumMember] SituacionInterrupcionCausaHuelgaParcialRegimenGeneral43 = 144,
        /// <summary>
        /// Suspension185Dias and SuspensionHasta185Dias are distinct values, 145 and 149, as are
        /// Suspension417Dias at 146 and SuspensionHasta417Dias at 150.
        /// </summary>
        [EnumMember] Suspension185Dias = 145,
        [EnumMember] Suspension417Dias = 146,
        [EnumMember] SuspensionAcuerdoPactado = 147,
        [EnumMember] SuspensionAplicarFlexibilidadLaboral = 148,
        [EnumMember] SuspensionHasta185Dias = 149,
        [EnumMember] SuspensionHasta417Dias = 150,
        [EnumMember] SuspensionRechazoLicenciaDerivaISLave = 151,
        [EnumMember] SuspensionTrabajo = 152,
        [EnumMember] SuspensionTrabajoResolucionDGR = 153,
        [EnumMember] TenenciaFlexibilidadLaboralDispuestaCausaCorrupcion = 154,
        [EnumMember] TrabCausaHuelgRegCarente13 = 155,
        [EnumMember] TrabCausaHuelgaRegGen14 = 156,
        [EnumMember] TrabCausaReducRegCarente09 = 157,
        [EnumMember] TrabCausaReducRegGeneral10 = 158,
        [EnumMember] TrabCausaReducidaRegCarenteART031 = 159,
        [EnumMember] TrabCausaReducidaRegGeneralART032 = 160,
        [EnumMember] TrabCausaSuspRegCarente01 = 161,
        [EnumMember] TrabCausaSuspRegCarenteART019 = 162,
        [EnumMember] TrabCausaSuspRegGeneral02 = 163,
        [EnumMember] TrabCausaSuspRegGeneralART020 = 164,
        [EnumMember] TrabajadoresCausaHuelgaParcialRegimenCarente39 = 165,
        [EnumMember] TrabajadoresCausaHuelgaParcialRegimenGeneral40 = 166,
        [EnumMember] Vacaciones = 167,
        [EnumMember] Derivado_crisis_COVID = 168,
        [EnumMember] Derivado_crisis_COVID_sin_ingreso_minimo_vital = 169,
        [EnumMember] Fuerza_Mayor = 170,
    }
}
