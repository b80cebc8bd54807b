/*
 * Declares several DataContract enums for payroll variations: salary concept kinds, base kinds,
 * calculated contribution and deduction codes, day and hour count kinds, clock-in parameters, a
 * per-day strike flag and period situation kinds. TipoConceptoCalculadoSalarialEnum takes most of
 * its values from ConceptosNominaEnum, so one integer can be read through either type. The others
 * number their members with literals. Members serialize by name, so near-twins such as IT_NORMAL
 * and ITNormal are distinct values in stored data.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones
{
    [DataContract]
    public enum TipoConceptoSalarialEnum
    {
        /// <summary>
        /// Values run from 0 to 13 without gaps, and 0 is the default, so an unset field reads as
        /// Concepto.
        /// </summary>
        [EnumMember]
        Concepto = 0,
        [EnumMember]
        ComplementoBrutoNeto = 1,
        [EnumMember]
        Unidades = 2,
        [EnumMember]
        ConceptosCalculados = 3,
        [EnumMember]
        Bases = 4,
        [EnumMember]
        PagasExtra = 5,
        [EnumMember] E = 6,
        [EnumMember]
        Importe = 7,
        /// <summary>
        /// The Importe kinds 7–13 tell by name how an amount is given: fixed, per extra payment,
        /// per day, per hour, as a percentage or as proposed.
        /// </summary>
        [EnumMember]
        ImporteFijo = 8,
        [EnumMember]
        ImportePagaExtra = 9,
        [EnumMember]
        ImportePorDia = 10,
        [EnumMember]
        ImportePorHora = 11,
        [EnumMember]
        ImportePorcentaje = 12,
        [EnumMember]
        ImportePropuesto = 13,
    }

    [DataContract]
    public enum TipoConceptoBasesEnum
    {
        /// <summary>
        /// An unset field of this type holds 0, which reads as BaseContingencias.
        /// </summary>
        [EnumMember]
        BaseContingencias = 0,
        [EnumMember]
        BCC = 1,
        [EnumMember]
        BCP = 2,
        [EnumMember]
        BaseIRPF = 3,
        [EnumMember]
        BaseIRPEspecies = 4,
        [EnumMember]
        SalarioAnual = 5,
        [EnumMember]
        SalarioAnualB1 = 6,
        [EnumMember]
        SalarioAnualB2 = 7,
        /// <summary>
        /// SalarioBase is 8 here but 2 in ConceptosNominaEnum, so the two types cannot be converted
        /// into each other by number.
        /// </summary>
        [EnumMember]
        SalarioBase = 8,
        [EnumMember]
        TotalFijo = 9,
    }

    [DataContract]
    public enum TipoConceptoCalculadoSalarialEnum
    {
        /// <summary>
        /// Most members copy the number of the ConceptosNominaEnum member with the same name. For
        /// example, DeduccionBCCTrabajador is 400 in both, so casting that code through int lands
        /// on this member. A code with no value here, such as 422, casts to no named member. No
        /// member is 0, so an unset field names nothing.
        /// </summary>
        [EnumMember]
        DeduccionBCCTrabajador = ConceptosNominaEnum.DeduccionBCCTrabajador,
        [EnumMember]
        AportacionBCCEmpresa = ConceptosNominaEnum.AportacionBCCEmpresa,
        [EnumMember]
        AportacionITEmpresa = ConceptosNominaEnum.AportacionITEmpresa,
        [EnumMember]
        AportacionIMSEmpresa = ConceptosNominaEnum.AportacionIMSEmpresa,
        [EnumMember]
        AportacionDesempleoEmpresa = ConceptosNominaEnum.AportacionDesempleoEmpresa,
        [EnumMember]
        DeduccionDesempleoTrabajador = ConceptosNominaEnum.DeduccionDesempleoTrabajador,
        [EnumMember]
        DeduccionFormacionProfesionalTrabajador = ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajador,
        [EnumMember]
        DeduccionOtrosDescuentosSeguridadSocialTrabajador = ConceptosNominaEnum.DeduccionOtrosDescuentosSeguridadSocialTrabajador,
        [EnumMember]
        DeduccionOtrosDescuentosAccidenteTrabajoTrabajador = ConceptosNominaEnum.DeduccionOtrosDescuentosAccidenteTrabajoTrabajador,
        [EnumMember]
        AportacionFormacionProfesionalEmpresa = ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa,
        [EnumMember]
        DeduccionFogasaTrabajador = ConceptosNominaEnum.DeduccionFogasaTrabajador,
        [EnumMember]
        AportacionFogasaEmpresa = ConceptosNominaEnum.AportacionFogasaEmpresa,
        /// <summary>
        /// Of the income-tax deductions 420–429, only 420 and 428 appear in this type.
        /// </summary>
        [EnumMember]
        DeduccionIRPFTrabajador = ConceptosNominaEnum.DeduccionIRPFTrabajador,
        /// <summary>
        /// This member takes 494, the value of DeduccionOtrosDescuentosHorasExtraTrabajador.
        /// Casting ConceptosNominaEnum 403 therefore lands on no member here, while 494 lands on
        /// this one.
        /// </summary>
        [EnumMember]
        DeduccionHorasExtraNormalesTrabajador = ConceptosNominaEnum.DeduccionOtrosDescuentosHorasExtraTrabajador,
        [EnumMember]
        DeduccionHorasExtraEstructuralesTrabajador = 498,
        [EnumMember]
        AportacionHorasExtraNormalesEmpresa = ConceptosNominaEnum.AportacionHorasExtraNormalesEmpresa,
        [EnumMember]
        AportacionHorasExtraEstructuralesEmpresa = ConceptosNominaEnum.AportacionHorasExtraEstructuralesEmpresa,
        [EnumMember]
        DeduccionIRPFEspecieTrabajador = ConceptosNominaEnum.DeduccionIRPFEspecieTrabajador,
        /// <summary>
        /// The VacacionesNoDisfrutadas deductions 410–412 and contributions 609–614 appear in this
        /// type, while the CAST codes 432–437 and 617–622 do not.
        /// </summary>
        [EnumMember]
        DeduccionBCCTrabajadorVacacionesNoDisfrutadas = ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas,
        [EnumMember]
        DeduccionDesempleoTrabajadorVacacionesNoDisfrutadas = ConceptosNominaEnum.DeduccionDesempleoTrabajadorVacacionesNoDisfrutadas,
        [EnumMember]
        DeduccionFormacionProfesionalTrabajadorVacacionesNoDisfrutadas = ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajadorVacacionesNoDisfrutadas,
        [EnumMember]
        DeduccionTrabajadorMEI = ConceptosNominaEnum.DeduccionTrabajadorMEI,
        [EnumMember]
        DeduccionTrabajadorVacacionesNoDisfrutadasMEI = ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasMEI,
        [EnumMember]
        AportacionBCCEmpresaVacacionesNoDisfrutadas = ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas,
        [EnumMember]
        AportacionITEmpresaVacacionesNoDisfrutadas = ConceptosNominaEnum.AportacionITEmpresaVacacionesNoDisfrutadas,
        [EnumMember]
        AportacionIMSEmpresaVacacionesNoDisfrutadas = ConceptosNominaEnum.AportacionIMSEmpresaVacacionesNoDisfrutadas,
        [EnumMember]
        AportacionDesempleoEmpresaVacacionesNoDisfrutadas = ConceptosNominaEnum.AportacionDesempleoEmpresaVacacionesNoDisfrutadas,
        [EnumMember]
        AportacionFormacionProfesionalEmpresaVacacionesNoDisfrutadas = ConceptosNominaEnum.AportacionFormacionProfesionalEmpresaVacacionesNoDisfrutadas,
        [EnumMember]
        AportacionFogasaEmpresaVacacionesNoDisfrutadas = ConceptosNominaEnum.AportacionFogasaEmpresaVacacionesNoDisfrutadas,
        [EnumMember]
        AportacionEmpresaMEI = ConceptosNominaEnum.AportacionEmpresaMEI,
        [EnumMember]
        AportacionEmpresaVacacionesNoDisfrutadasMEI = ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasMEI,
    }

    [DataContract]
    public enum TipoDiaYHoraEnum
    {
        /// <summary>
        /// Count kinds use 0–32, then the numbering jumps to 100, leaving 33–99 unused. 0 is the
        /// default, so an unset field reads as DiasCotizacionAlta.
        /// </summary>
        [EnumMember]
        DiasCotizacionAlta = 0,
        /// <summary>
        /// DiasSancion, AsuntosPropios and VacacionesNoDisfrutadas also name members of
        /// ConceptosNominaEnum, but with other numbers: 1 against 43, 154 against 57 and 195
        /// against 36. Mapping between the two types has to go by name.
        /// </summary>
        [EnumMember]
        DiasSancion = 1,
        [EnumMember]
        DiasAbstencion = 2,
        [EnumMember]
        DiasHuelgaParcial = 3,
        [EnumMember]
        DiasHuelgaTotal = 4,
        [EnumMember]
        DiasDevengadosLargo = 5,
        [EnumMember]
        DiasTrabajadosLunesAViernes = 6,
        [EnumMember]
        DiasTrabajadosLunesASabado = 7,
        [EnumMember]
        DiasVacacionesDisfrutadasPeriodo = 8,
        [EnumMember]
        DiasVacacionesNoDisfrutadas = 9,
        [EnumMember]
        DiasAsuntosPropios = 10,
        [EnumMember]
        DiasExpedienteRegulacionEmpleo = 11,
        [EnumMember]
        DiasPermisoNoRetribuido = 12,
        [EnumMember]
        DiasPagaExtra = 13,
        [EnumMember]
        HorasDevengadas = 14,
        [EnumMember]
        HorasCotizadas = 15,
        /// <summary>
        /// These four overtime kinds at 16–19 share their numbers with HorasExtrasNormalesTipo1 to
        /// HorasExtrasEstructTipo2 in ConceptosNominaEnum, though the names are spelled
        /// differently.
        /// </summary>
        [EnumMember]
        HorasExtraNormalesTipo1 = 16,
        [EnumMember]
        HorasExtraNormalesTipo2 = 17,
        [EnumMember]
        HorasExtraEstructuralesTipo1 = 18,
        [EnumMember]
        HorasExtraEstructuralesTipo2 = 19,
        [EnumMember]
        HorasNocturnas = 20,
        [EnumMember]
        HorasFormacionPresencial = 21,
        [EnumMember]
        HorasFormacionADistancia = 22,
        [EnumMember]
        HorasComplementarias = 23,
        /// <summary>
        /// This member is a text entry in the payroll, not a count of days or hours.
        /// </summary>
        [EnumMember]
        TextoEspecialEnNomina = 24,
        [EnumMember]
        HorasDeTutoria = 25,
        [EnumMember]
        DiasJornadasRealesPracticas = 26,
        [EnumMember]
        DiasInactividad = 27,
        [EnumMember]
        DiasPermisoRetribuido = 28,
        /// <summary>
        /// Holiday hours come in four kinds at 29–32 that combine the complementary and night
        /// markers, for example HorasComplementariasFestivasNocturnas at 32.
        /// </summary>
        [EnumMember]
        HorasFestivas = 29,
        [EnumMember]
        HorasComplementariasFestivas = 30,
        [EnumMember]
        HorasFestivasNocturnas = 31,
        [EnumMember]
        HorasComplementariasFestivasNocturnas = 32,
        // Kinds named by the day-and-hour variation DTO, its binder and the import and listing DTOs.
        [EnumMember] Absentismo = 100,
        /// <summary>
        /// Names close to one another stay separate values: Vacaciones is 129, Vacacion is 149 and
        /// VacacionesDisfrutados is 194. A check for one does not match the others.
        /// </summary>
        [EnumMember] BajaAccidenteTrabajo = 101,
        [EnumMember] BajaEnfermedadProfesional = 102,
        [EnumMember] BajaExpedienteRegulacion = 103,
        [EnumMember] BajaIncapacidadTemporal = 104,
        [EnumMember] BajaMaternidad = 105,
        [EnumMember] BajaPorEnfermedad = 106,
        [EnumMember] DescanzoVacaciones = 107,
        [EnumMember] DiasLibresCompensatoriosConsumidos = 108,
        [EnumMember] DiasLibresCompensatoriosGenerados = 109,
        [EnumMember] DiasLibresCompensatoriosInterrupcionJornada = 110,
        [EnumMember] DiasLibresCompensatoriosPendientes = 111,
        [EnumMember] Festivos = 112,
        [EnumMember] Guardias = 113,
        [EnumMember] HorasAusentismo = 114,
        [EnumMember] IncapacidadTemporalInvalidez = 115,
        [EnumMember] Indefinido = 116,
        [EnumMember] JornadaReal = 117,
        [EnumMember] MaternidadPaternidad = 118,
        [EnumMember] PagoDelegado = 119,
        [EnumMember] PagoVacaciones = 120,
        [EnumMember] PermisoRetribuidoEstatuto = 121,
        [EnumMember] RealEstudios = 122,
        [EnumMember] RegulacionEmpleoPorFuerzaMayor = 123,
        [EnumMember] ResolucionExpedienteRegulacion = 124,
        [EnumMember] ResolucionExpedienteRegulacionSalidaTrabajador = 125,
        [EnumMember] SMI = 126,
        [EnumMember] TotalHorasMesConvenio = 127,
        [EnumMember] TotalHorasTrabajador = 128,
        [EnumMember] Vacaciones = 129,
        [EnumMember] VariacionesLaborales = 130,
        [EnumMember]
        ATEC_IT = 131,
        [EnumMember]
        AccidenteLaborAT = 132,
        [EnumMember]
        AccidenteNoLaboral = 133,
        [EnumMember]
        Ajuste = 134,
        [EnumMember]
        AtencionFamiliar = 135,
        [EnumMember]
        BajaIPALU = 136,
        [EnumMember]
        CesacionActividad = 137,
        [EnumMember]
        CierrePatronal = 138,
        [EnumMember]
        Desplazamiento = 139,
        [EnumMember]
        DesplazamientoPeriodo = 140,
        [EnumMember]
        Dieta = 141,
        [EnumMember]
        Disminuccion = 142,
        [EnumMember]
        EnfermedadComun = 143,
        [EnumMember]
        EnfermedadProfesional = 144,
        [EnumMember]
        Excedencia = 145,
        [EnumMember]
        Huelga = 146,
        [EnumMember]
        ReduccionJornadaPartoMultiple = 147,
        [EnumMember]
        SIT = 148,
        [EnumMember]
        Vacacion = 149,
        [EnumMember]
        AltaFueraDe = 150,
        [EnumMember]
        AnticipoHoras = 151,
        [EnumMember]
        AnticipoHorasRecuperables = 152,
        [EnumMember]
        AnticipoVacaciones = 153,
        [EnumMember]
        AsuntosPropios = 154,
        [EnumMember]
        Ausencias = 155,
        [EnumMember]
        AusenciasHoras = 156,
        [EnumMember]
        CompensacionHoras = 157,
        [EnumMember]
        DescansosPendiente = 158,
        [EnumMember]
        DescansosResuelto = 159,
        [EnumMember]
        DescansosSolicitado = 160,
        [EnumMember]
        DescansosUtilizados = 161,
        [EnumMember]
        DiaFestivo = 162,
        [EnumMember]
        DiasReservaPuestoTrabajo = 163,
        [EnumMember]
        ExcedenciaConServicios = 164,
        [EnumMember]
        ExcedenciaEspecial = 165,
        [EnumMember]
        ExcedenciaForzosa = 166,
        [EnumMember]
        ExcedenciaVoluntaria = 167,
        [EnumMember]
        ExtraOrdinaria100 = 168,
        /// <summary>
        /// The number in each name is part of the member: ExtraOrdinaria100 and ExtraOrdinaria50
        /// are 168 and 169, and FaltaInjustificada100 and FaltaInjustificada30 are 171 and 172.
        /// </summary>
        [EnumMember]
        ExtraOrdinaria50 = 169,
        [EnumMember]
        Fallece = 170,
        [EnumMember]
        FaltaInjustificada100 = 171,
        [EnumMember]
        FaltaInjustificada30 = 172,
        [EnumMember]
        FaltaJustificada = 173,
        [EnumMember]
        FaltaPorHoras = 174,
        [EnumMember]
        HoraExtraInjustificada = 175,
        [EnumMember]
        HoraExtraJusta = 176,
        [EnumMember]
        HorasAcumuladasReduccionJornada = 177,
        [EnumMember]
        HorasLibreDisposicion = 178,
        [EnumMember]
        HorasReduccionJornadaPorDerechoColectivoSindical = 179,
        [EnumMember]
        HorasSindicales = 180,
        [EnumMember]
        LibreConvenioColectivo = 181,
        [EnumMember]
        NoOcupaUltimoPuestoProComun = 182,
        [EnumMember]
        OtraEmpresa = 183,
        [EnumMember]
        PeriodoMenorDeUnMes = 184,
        [EnumMember]
        PermisoDeDia = 185,
        [EnumMember]
        PermisoEspecial = 186,
        [EnumMember]
        PermisoLactancia = 187,
        [EnumMember]
        PermisoTrabajadorPorHoras = 188,
        [EnumMember]
        PermisoTrabajadorTiempoParcial = 189,
        [EnumMember]
        PermisosRetribuidos = 190,
        [EnumMember]
        PermisosRetribuidosHoras = 191,
        [EnumMember]
        ReduccionJornada = 192,
        [EnumMember]
        ReduccionJornadaHoras = 193,
        [EnumMember]
        VacacionesDisfrutados = 194,
        [EnumMember]
        VacacionesNoDisfrutadas = 195,
        [EnumMember]
        VacacionesPorHoras = 196,
        Entrada = 197,
        Salida = 198,
        InicioCausaNoAsistenciaRetribuida = 199,
        FinCausaNoAsistenciaRetribuida = 200,
        /// <summary>
        /// The group at 201–212 mixes PascalCase and upper-case names, and under DataContract each
        /// one serializes exactly as written, for example DIAS_ERE_PARCIAL.
        /// </summary>
        [EnumMember] BajaConservacionParcialIT = 201,
        [EnumMember] BajaERTE = 202,
        [EnumMember] BajaIT = 203,
        [EnumMember] DiasFaltosInjustificados = 204,
        [EnumMember] RealesReaAgr = 205,
        [EnumMember] RealesSFH = 206,
        [EnumMember] DIAS_ERE_PARCIAL = 207,
        [EnumMember] DIAS_ERTE_CONCLUSION = 208,
        [EnumMember] DIAS_FUERZA_MAYOR_PRORROGADO = 209,
        [EnumMember] HORAS_EXTRAORDINARIAS_EN_FUERZA_MAYOR = 210,
        [EnumMember] REENGANCHE_FIJO_DISCONTINUO = 211,
        [EnumMember] TARGETS_PARA_SUPERACION_PTC = 212,
    }

    [DataContract]
    public enum TipoParametroClockInEnum
    {
        /// <summary>
        /// Values 0–4 are overtime, night and holiday hour kinds, and 0 is the default, so an unset
        /// field reads as HorasExtra.
        /// </summary>
        [EnumMember]
        HorasExtra = 0,
        [EnumMember]
        HorasNocturnas = 1,
        [EnumMember]
        HorasFestivas = 2,
        [EnumMember]
        HorasExtraNocturnas = 3,
        [EnumMember]
        HorasExtraFestivo = 4,
        ClockIn = 5,
        ClockOut = 6,
        Entrada = 7,
        Salida = 8,
        NuevoClockIn = 9,
    }

    [DataContract]
    public enum DiaVariacionEnum
    {
        /// <summary>
        /// Only two values exist, and 0 is the default, so an unset field reads as the case with no
        /// partial strike. HuelgaParcial holds only when 1 is set.
        /// </summary>
        [EnumMember]
        NoHuelgaParcialNoSituacionParticular337 = 0,
        [EnumMember]
        HuelgaParcial = 1,
    }

    [DataContract]
    public enum TipoSituacionPeriodoEnum
    {
        /// <summary>
        /// An unset field of this type holds 0, which reads as EnfermedadComunOAccidenteNoLaboral.
        /// </summary>
        [EnumMember]
        EnfermedadComunOAccidenteNoLaboral = 0,
        [EnumMember]
        AccidenteLaboral = 1,
        [EnumMember]
        RiesgoDuranteElEmbarazo = 2,
        [EnumMember]
        MaternidadPaternidad = 3,
        [EnumMember]
        MenstruacionIncapacitante = 4,
        [EnumMember]
        InterrupcionEmbarazo = 5,
        [EnumMember]
        GestacionSemana39 = 6,
        [EnumMember]
        IT_PAGO_DIRECTO = 7,
        [EnumMember]
        IT_SIN_PRESTACION = 8,
        [EnumMember]
        ITLargaDuracion = 9,
        [EnumMember]
        PeriodoDescanso = 10,
        [EnumMember]
        ITCOVID = 11,
        [EnumMember]
        IATCOVID = 12,
        [EnumMember]
        Excedencia = 13,
        [EnumMember]
        FinAccidenteNoLaboral = 14,
        /// <summary>
        /// ITNormal at 15 and IT_NORMAL at 17 are different members with different numbers and
        /// different serialized names.
        /// </summary>
        [EnumMember]
        ITNormal = 15,
        [EnumMember]
        IT_CONTINGENCIAS_COMUNES = 16,
        [EnumMember]
        IT_NORMAL = 17,
        [EnumMember]
        IT_PARCIAL = 18,
        [EnumMember]
        IT_REFLEJO = 19,
        [EnumMember]
        InicioAccidenteNoLaboral = 20,
        /// <summary>
        /// Maternidad (21) and Paternidad (22) exist beside the combined MaternidadPaternidad (3),
        /// so a test for one of them does not match the others.
        /// </summary>
        [EnumMember]
        Maternidad = 21,
        [EnumMember]
        Paternidad = 22,
        [EnumMember]
        Permiso = 23,
        [EnumMember]
        PermisoRetribuido = 24,
        /// <summary>
        /// Alta and Baja here are 25 and 26, with no numeric link to the Alta and Baja of
        /// AccionINSSEnum at 14 and 15.
        /// </summary>
        [EnumMember]
        Alta = 25,
        [EnumMember]
        Baja = 26,
        [EnumMember]
        ReduccionJornada = 27,
        [EnumMember]
        Vacacion = 28,
        [EnumMember]
        Mensual = 29,
        [EnumMember]
        PorPeriodoComputable = 30,
        FinIT = 31,
        InicioIT = 32,
        TrabajoParcial = 33,
        /// <summary>
        /// IncapacidadTemporal and IncapacitadoTemporalYActivoEmpresa carry on the numbering at 34
        /// and 35.
        /// </summary>
        [EnumMember] IncapacidadTemporal = 34,
        [EnumMember] IncapacitadoTemporalYActivoEmpresa = 35,
    }
}
