/*
 * Defines the numeric payroll concept codes in bands. Pay items start at 2, self-employed items
 * sit at 111–112, and extra payments with their deductions and prorations fill the 100s to 300s.
 * Informative bases and percentages sit in the 350s, worker deductions in the 400s, and employer
 * contributions and bonuses in the 600s, with a separate run from 10001 upward.
 * TipoConceptoCalculadoSalarialEnum in the same namespace copies some of these codes as its own
 * values, so one integer can be read through either type. No member has the value 0, so an unset
 * field of this type holds 0, which Enum.IsDefined reports as no member.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones
{
    /// <summary>
    /// Payroll concept codes grouped by numeric range. DataContract serializes each member by its
    /// name, so renaming a member breaks stored or exchanged data. Where values are stored as
    /// integers, changing a number breaks them too. Gaps between values are intentional, so new
    /// codes must go into the range of their group.
    /// </summary>
    [DataContract]
    public enum ConceptosNominaEnum
    {
        //Conceptos retributivos 2 a 59
        [EnumMember]
        SalarioBase = 2,
        [EnumMember]
        Antiguedad = 3,
        [EnumMember]
        PlusConvenio = 6,
        [EnumMember]
        ToxicosPeligrosos = 8,
        [EnumMember]
        Nocturnidad = 9,
        [EnumMember]
        Puntualidad = 15,
        /// <summary>
        /// Overtime comes as two normal kinds at 16 and 17 and two structural kinds at 18 and 19.
        /// TipoDiaYHoraEnum gives its four overtime hour kinds the same numbers 16 to 19.
        /// </summary>
        [EnumMember]
        HorasExtrasNormalesTipo1 = 16,
        [EnumMember]
        HorasExtrasNormalesTipo2 = 17,
        [EnumMember]
        HorasExtrasEstructTipo1 = 18,
        [EnumMember]
        HorasExtrasEstructTipo2 = 19,
        [EnumMember]
        HorasEfectivas = 20,
        /// <summary>
        /// EnEspecie (23) and RendimientosEnEspecie (54) are separate codes. Other in-kind codes
        /// sit at 291, 292, 380 and 428, so a search by the EnEspecie name returns several bands.
        /// </summary>
        [EnumMember]
        EnEspecie = 23,
        [EnumMember]
        Atrasos = 31,
        [EnumMember]
        PlusTransporte = 32,
        [EnumMember]
        Comisiones = 33,
        [EnumMember]
        Dietas = 34,
        [EnumMember]
        GastosViaje = 35,
        /// <summary>
        /// Codes 410–412, 431, 435–437, 609–614, 616 and 620–622 also carry the
        /// VacacionesNoDisfrutadas suffix, so this pay line at 36 is one of many codes with that
        /// name.
        /// </summary>
        [EnumMember]
        VacacionesNoDisfrutadas = 36,
        /// <summary>
        /// IndemnizacionFiniquito (41) and FaltaPreavisoFiniquitoEmpresa (53) sit in the pay band,
        /// while FaltaPreavisoFiniquitoTrabajador sits at 213 in the discount band.
        /// </summary>
        [EnumMember]
        IndemnizacionFiniquito = 41,
        [EnumMember]
        OtrasIndemnizaciones = 42,
        [EnumMember]
        DiasSancion = 43,
        [EnumMember]
        Absentismo = 44,
        [EnumMember]
        PrestacionITEmpresa = 46,
        /// <summary>
        /// The INSS indemnity codes pair by name with the Garantia codes at no fixed offset.
        /// Accident is 47 with 51, illness is 48 with 50, maternity is 49 with 52 and pregnancy
        /// risk is 55 with 56.
        /// </summary>
        [EnumMember]
        IndemnizacionAccidenteINSS = 47,
        [EnumMember]
        IndemnizacionEnfermedadINSS = 48,
        [EnumMember]
        IndemnizacionMaternidadINSS = 49,
        [EnumMember]
        GarantiaEnfermedad = 50,
        [EnumMember]
        GarantiaAccidente = 51,
        [EnumMember]
        GarantiaMaternidad = 52,
        [EnumMember]
        FaltaPreavisoFiniquitoEmpresa = 53,
        [EnumMember]
        RendimientosEnEspecie = 54,
        [EnumMember]
        IndemnizacionRiesgoEmbarazoINSS = 55,
        [EnumMember]
        GarantiaRiesgoEmbarazo = 56,
        [EnumMember]
        AsuntosPropios = 57,
        [EnumMember]
        VacacionesDisfrutadas = 58,
        /// <summary>
        /// SalariosTramitacion at 59 closes the 2–59 band, and the next declared code is 111.
        /// </summary>
        [EnumMember]
        SalariosTramitacion = 59,

        //Conceptos retributivos Autónomos 111 y 112
        [EnumMember]
        CuotaAutonomo = 111,
        [EnumMember]
        Bonus = 112,

        //Conceptos retributivos 113 a 159 
        [EnumMember]
        Festividad = 113,
        [EnumMember]
        ExcesoVacacionesDisfrutadas = 114,
        [EnumMember]
        FestividadNocturna = 115,        
        /// <summary>
        /// The extra-payment codes 131–137 share their last two digits with the deductions at
        /// 231–237 and the prorations at 331–337. For example, PagaNavidad is 132,
        /// DescuentoPagaNavidad is 232 and ProrrataPagaNavidad is 332, so adding 100 or 200 moves
        /// between the three.
        /// </summary>
        [EnumMember]
        PagaVerano = 131,
        [EnumMember]
        PagaNavidad = 132,
        /// <summary>
        /// Paga1 to Paga5 run from 133 to 137 in order, so PagaN is 132 + N. For example, Paga3 is
        /// 135.
        /// </summary>
        [EnumMember]
        Paga1 = 133,
        [EnumMember]
        Paga2 = 134,
        [EnumMember]
        Paga3 = 135,
        [EnumMember]
        Paga4 = 136,
        [EnumMember]
        Paga5 = 137,
        /// <summary>
        /// This code sits right after the Paga range but is a gross total, not an extra payment, so
        /// it has no 2xx or 3xx counterpart.
        /// </summary>
        [EnumMember]
        TotalBrutoNomina = 138,

        //Otros Descuentos 200 a 299 
        [EnumMember]
        OtrosDescuentos1 = 200,
        /// <summary>
        /// OtrosDescuentos1 to OtrosDescuentos10 run from 200 to 209, so OtrosDescuentosN is 199 +
        /// N. For example, OtrosDescuentos7 is 206.
        /// </summary>
        [EnumMember]
        OtrosDescuentos2 = 201,
        [EnumMember]
        OtrosDescuentos3 = 202,
        [EnumMember]
        OtrosDescuentos4 = 203,
        [EnumMember]
        OtrosDescuentos5 = 204,
        [EnumMember]
        OtrosDescuentos6 = 205,
        [EnumMember]
        OtrosDescuentos7 = 206,
        [EnumMember]
        OtrosDescuentos8 = 207,
        [EnumMember]
        OtrosDescuentos9 = 208,
        [EnumMember]
        OtrosDescuentos10 = 209,
        /// <summary>
        /// OtrosDescuentosPaga1 to OtrosDescuentosPaga3 continue at 210–212, and 213 is taken by
        /// FaltaPreavisoFiniquitoTrabajador further down.
        /// </summary>
        [EnumMember]
        OtrosDescuentosPaga1 = 210,
        [EnumMember]
        OtrosDescuentosPaga2 = 211,
        [EnumMember]
        OtrosDescuentosPaga3 = 212,
        /// <summary>
        /// The plus-100 rule from the Paga codes holds only for 231–237 in this band. The 200–213
        /// and 287–292 codes have no 1xx partner.
        /// </summary>
        [EnumMember]
        DescuentoPagaVerano = 231,
        [EnumMember]
        DescuentoPagaNavidad = 232,
        [EnumMember]
        DescuentoPaga1 = 233,
        [EnumMember]
        DescuentoPaga2 = 234,
        [EnumMember]
        DescuentoPaga3 = 235,
        [EnumMember]
        DescuentoPaga4 = 236,
        [EnumMember]
        DescuentoPaga5 = 237,
        /// <summary>
        /// This member is declared after the 23x block but keeps its own value of 213. Declaration
        /// order has no effect on values or serialization.
        /// </summary>
        [EnumMember]
        FaltaPreavisoFiniquitoTrabajador = 213,

        //Descuentos por aspectos a 3 y anticipo de pagas extras

        [EnumMember]
        AnticiposNomina = 287,
        /// <summary>
        /// Advances and loans come in payslip and extra-payment pairs: 287 and 288 for advances,
        /// and 289 and 290 for loans.
        /// </summary>
        [EnumMember]
        AnticiposPagaExtra = 288,
        [EnumMember]
        PrestamosNomina = 289,
        [EnumMember]
        PrestamosPagaExtra = 290,
        [EnumMember]
        DtoValoresEnEspecie = 291,
        [EnumMember]
        DtoValoresEnEspecieAutonomo = 292,

        //Prorratas de pagas Extra
        [EnumMember]
        ProrrataPagaVerano = 331,
        [EnumMember]
        ProrrataPagaNavidad = 332,
        [EnumMember]
        ProrrataPaga1 = 333,
        [EnumMember]
        ProrrataPaga2 = 334,
        [EnumMember]
        ProrrataPaga3 = 335,
        [EnumMember]
        ProrrataPaga4 = 336,
        [EnumMember]
        ProrrataPaga5 = 337,
        /// <summary>
        /// AtrasoPagas at 338 follows ProrrataPaga5 but breaks the offset rule. Subtracting 200
        /// gives 138, which is TotalBrutoNomina and not a Paga.
        /// </summary>
        [EnumMember]
        AtrasoPagas = 338,

        //Informativos Bases Descuentos
        [EnumMember]
        BaseSSBCCTrabajador = 352,
        /// <summary>
        /// This band mixes bases (352, 356) with members named as percentages (357, 360, 363, 378,
        /// 380), and its numbers are not contiguous.
        /// </summary>
        [EnumMember]
        BaseAccidentesTrabajo = 356,
        [EnumMember]
        PorcentajeAccidentesTrabajo = 357,
        [EnumMember]
        PorcentajeHorasExtra = 360,
        [EnumMember]
        PorcentajeHorasExtraEstructurales = 363,
        [EnumMember]
        PorcentajeIRPF = 378,
        [EnumMember]
        PorcentajeIRPFEnEspecie = 380,

        // Informativos Deducciones
        [EnumMember]
        DeduccionBCCTrabajador = 400,
        /// <summary>
        /// The worker deductions 400, 401 and 402 match by name the employer codes 601, 604 and
        /// 605. The employer side also has IT and IMS codes at 602 and 603, which have no worker
        /// code.
        /// </summary>
        [EnumMember]
        DeduccionDesempleoTrabajador = 401,
        [EnumMember]
        DeduccionFormacionProfesionalTrabajador = 402,
        [EnumMember]
        DeduccionHorasExtraNormalesTrabajador = 403,
        [EnumMember]
        DeduccionHorasExtraEstructuralesTrabajador = 404,
        /// <summary>
        /// DeduccionTotalDescuentos at 405 is a total that sits inside the deduction band, between
        /// the overtime deductions (403, 404) and Fogasa (409).
        /// </summary>
        [EnumMember]
        DeduccionTotalDescuentos = 405,
        [EnumMember]
        DeduccionFogasaTrabajador = 409,
        /// <summary>
        /// Codes 410–412 repeat 400–402 for VacacionesNoDisfrutadas by adding 10, so 400 becomes
        /// 410 and 402 becomes 412.
        /// </summary>
        [EnumMember]
        DeduccionBCCTrabajadorVacacionesNoDisfrutadas = 410,
        [EnumMember]
        DeduccionDesempleoTrabajadorVacacionesNoDisfrutadas = 411,
        [EnumMember]
        DeduccionFormacionProfesionalTrabajadorVacacionesNoDisfrutadas = 412,
        /// <summary>
        /// The income-tax deductions split by payment type run from 420 to 429.
        /// </summary>
        [EnumMember]
        DeduccionIRPFTrabajador = 420,
        [EnumMember]
        DeduccionIRPFPagaVeranoTrabajador = 421,
        [EnumMember]
        DeduccionIRPFPagaNavidadTrabajador = 422,
        [EnumMember]
        DeduccionIRPFPagaBeneficiosActualTrabajador = 423,
        [EnumMember]
        DeduccionIRPFPagaBeneficiosAnteriorTrabajador = 424,
        [EnumMember]
        DeduccionIRPFPagaEspecial1Trabajador = 425,
        [EnumMember]
        DeduccionIRPFPagaEspecial2Trabajador = 426,
        [EnumMember]
        DeduccionIRPFPagaEspecial3Trabajador = 427,
        [EnumMember]
        DeduccionIRPFEspecieTrabajador = 428,
        [EnumMember]
        DeduccionIRPFFiniquito = 429,
        /// <summary>
        /// MEI comes as a regular and a VacacionesNoDisfrutadas entry: 430 and 431 for the worker,
        /// and 615 and 616 for the employer.
        /// </summary>
        [EnumMember]
        DeduccionTrabajadorMEI = 430,
        [EnumMember]
        DeduccionTrabajadorVacacionesNoDisfrutadasMEI = 431,
        /// <summary>
        /// CAST1 to CAST3 run from 432 to 434, and their VacacionesNoDisfrutadas forms are 3 higher
        /// at 435–437. For example, CAST2 is 433 and its form is 436.
        /// </summary>
        [EnumMember]
        DeduccionTrabajadorCAST1 = 432,
        [EnumMember]
        DeduccionTrabajadorCAST2 = 433,
        [EnumMember]
        DeduccionTrabajadorCAST3 = 434,
        [EnumMember]
        DeduccionTrabajadorVacacionesNoDisfrutadasCAST1 = 435,
        [EnumMember]
        DeduccionTrabajadorVacacionesNoDisfrutadasCAST2 = 436,
        [EnumMember]
        DeduccionTrabajadorVacacionesNoDisfrutadasCAST3 = 437,

        // Bonificaciones por cuenta del Trabajador a Cargo de la Empresa 492 a 510 //

        [EnumMember]
        DeduccionOtrosDescuentosSeguridadSocialTrabajador = 492,
        /// <summary>
        /// Only 492–495 are declared in this band, and TipoConceptoCalculadoSalarialEnum reuses
        /// 492, 493 and 494.
        /// </summary>
        [EnumMember]
        DeduccionOtrosDescuentosAccidenteTrabajoTrabajador = 493,
        [EnumMember]
        DeduccionOtrosDescuentosHorasExtraTrabajador = 494,
        [EnumMember]
        DeduccionOtrosDescuentosHorasExtraEstructuralesTrabajador = 495,

        //Otros complementarios 520 a 539

        [EnumMember]
        TotalNeto = 520,
        /// <summary>
        /// TotalNeto is 520, apart from the gross total TotalBrutoNomina at 138.
        /// </summary>
        [EnumMember]
        ContingenciasComunesMaternidadTiempoParcial = 535,
        [EnumMember]
        ContingenciasComunesERETiempoParcial = 536,

        // Deducciones empresa por cuenta del trabajador 601 a 640

        [EnumMember]
        AportacionBCCEmpresa = 601,
        /// <summary>
        /// The employer codes 601–606 have VacacionesNoDisfrutadas forms 8 higher, so 601 becomes
        /// 609 and 606 becomes 614. The overtime codes 607 and 608 have no such form.
        /// </summary>
        [EnumMember]
        AportacionITEmpresa = 602,
        [EnumMember]
        AportacionIMSEmpresa = 603,
        [EnumMember]
        AportacionDesempleoEmpresa = 604,
        [EnumMember]
        AportacionFormacionProfesionalEmpresa = 605,
        [EnumMember]
        AportacionFogasaEmpresa = 606,
        [EnumMember]
        AportacionHorasExtraNormalesEmpresa = 607,
        [EnumMember]
        AportacionHorasExtraEstructuralesEmpresa = 608,
        [EnumMember]
        AportacionBCCEmpresaVacacionesNoDisfrutadas = 609,
        [EnumMember]
        AportacionITEmpresaVacacionesNoDisfrutadas = 610,
        [EnumMember]
        AportacionIMSEmpresaVacacionesNoDisfrutadas = 611,
        [EnumMember]
        AportacionDesempleoEmpresaVacacionesNoDisfrutadas = 612,
        [EnumMember]
        AportacionFormacionProfesionalEmpresaVacacionesNoDisfrutadas = 613,
        [EnumMember]
        AportacionFogasaEmpresaVacacionesNoDisfrutadas = 614,
        [EnumMember]
        AportacionEmpresaMEI = 615,
        [EnumMember]
        AportacionEmpresaVacacionesNoDisfrutadasMEI = 616,

        /// <summary>
        /// The CAST employer codes 617–622 line up with the worker codes 432–437 in the same order.
        /// </summary>
        [EnumMember]
        AportacionEmpresaCAST1 = 617,
        [EnumMember]
        AportacionEmpresaCAST2 = 618,
        [EnumMember]
        AportacionEmpresaCAST3 = 619,
        [EnumMember]
        AportacionEmpresaVacacionesNoDisfrutadasCAST1 = 620,
        [EnumMember]
        AportacionEmpresaVacacionesNoDisfrutadasCAST2 = 621,
        [EnumMember]
        AportacionEmpresaVacacionesNoDisfrutadasCAST3 = 622,

        //10 Conceptos de bonificaciones o aportaciondes empresariales
        [EnumMember]
        ReduccionPracticas = 640,
        /// <summary>
        /// Codes 640–662 are not contiguous, so a range test such as 640 &lt;= code &lt;= 662 also
        /// accepts numbers like 642 that name no member.
        /// </summary>
        [EnumMember]
        ReduccionPPE = 641,
        [EnumMember]
        BonificacionTutoria = 646,
        [EnumMember]
        FormacionPresencial = 650,
        [EnumMember]
        FormacionADistancia = 651,
        [EnumMember]
        BonificacionSegSocial = 653,
        [EnumMember]
        ReduccionCotRegAgrario = 654,
        [EnumMember]
        BonificacionFormacionContinua = 656,
        [EnumMember]
        ReduccionCotRegAgrarioIT = 657,
        [EnumMember]
        IncrementoCotizacionContratoTemporalMenor30Dias = 658,
        [EnumMember]
        CotizacionEspecialSolidaridad = 659,
        [EnumMember]
        CotizacionAdicionalJubilacionBomberos = 660,
        [EnumMember]
        CotizacionFuncionarios = 661,
        [EnumMember]
        ReduccionCCCITTrabajadores62Anyos = 662,

        // Concepts of the civil servants' payroll and of settlements that the automatic
        // garnishment reads but this version's concept masters do not hold: their codes lie
        // outside the masters' range, so they match no payslip line.
        [EnumMember]
        EmbargoIRPF = 10001,
        /// <summary>
        /// This run is numbered one step at a time with no gaps from 10001 through 10049.
        /// </summary>
        [EnumMember]
        EmbargoMuface = 10002,
        [EnumMember]
        EmbargoMUGECO = 10003,
        /// <summary>
        /// The ImportaPactadoDescontarNomina codes 10004–10015 mostly come in triples of a base
        /// name, a PDI form and a JAS form, for example 10004, 10005 and 10006.
        /// </summary>
        [EnumMember]
        ImportaPactadoDescontarNominaMutualidadAltoCargo = 10004,
        [EnumMember]
        ImportaPactadoDescontarNominaMutualidadAltoCargoPDI = 10005,
        [EnumMember]
        ImportaPactadoDescontarNominaMutualidadAltoCargoJAS = 10006,
        [EnumMember]
        ImportaPactadoDescontarNominaMutualidadGeneralFuncionarios = 10007,
        [EnumMember]
        ImportaPactadoDescontarNominaMutualidadGeneralFuncionarios2005 = 10008,
        [EnumMember]
        ImportaPactadoDescontarNominaMutualidadOtrosFuncionarios = 10009,
        [EnumMember]
        ImportaPactadoDescontarNominaMutualidadOtrosFuncionariosPDI = 10010,
        [EnumMember]
        ImportaPactadoDescontarNominaMutualidadOtrosFuncionariosJAS = 10011,
        [EnumMember]
        ImportaPactadoDescontarNominaMutualidadGeneralVictimasTemporada = 10012,
        [EnumMember]
        ImportaPactadoDescontarNominaMutualidadGeneralVictimasTemporadaPDI = 10013,
        [EnumMember]
        ImportaPactadoDescontarNominaMutualidadGeneralVictimasTemporadaJAS = 10014,
        [EnumMember]
        ImportaPactadoDescontarNominaMutualidadNuclReg = 10015,
        [EnumMember]
        IndemnizacionImporteSalarioSegunObjetivosImporte = 10016,
        [EnumMember]
        IndemnizacionImporteLIMEImporte = 10017,
        [EnumMember]
        IndemnizacionOtrosConceptosExentos = 10018,
        [EnumMember]
        CoeficienteAdicionalIRPFFiniquito = 10019,
        [EnumMember]
        GratificacionExtraordinaria = 10020,
        [EnumMember]
        IncrementoDietasExentas = 10021,
        [EnumMember]
        IncrementoDietasNoExentas = 10022,
        [EnumMember]
        CGATporLimpiezas = 10023,
        [EnumMember]
        CGATporTransportes = 10024,
        /// <summary>
        /// CuotaAccidenteTrabajo, CuotaHorasExtra and CuotaHorasExtraEstructurales at 10025–10027
        /// are separate codes from BaseAccidentesTrabajo (356) and the overtime deductions (403,
        /// 404).
        /// </summary>
        [EnumMember]
        CuotaAccidenteTrabajo = 10025,
        [EnumMember]
        CuotaHorasExtra = 10026,
        [EnumMember]
        CuotaHorasExtraEstructurales = 10027,
        [EnumMember]
        CuotaSSTrabajador = 10028,
        [EnumMember]
        TributoEntesRecaudadoresYCotizacionesSS = 10029,
        [EnumMember]
        AdelantoSalarial = 10030,
        [EnumMember]
        ConceptoDiminutor = 10031,
        [EnumMember]
        DescuentoSalarialNoProrrateable = 10032,
        [EnumMember]
        DescuentoSalarialProrrateable = 10033,
        [EnumMember]
        DesvinculacionProporcional = 10034,
        [EnumMember]
        DevolucionDescuentoSalarialPorVacaciones = 10035,
        [EnumMember]
        DifIdoneoRetribComplPenRegimenEspHjsMinerData = 10036,
        [EnumMember]
        IncrementoFijo = 10037,
        [EnumMember]
        IncrementoVariable = 10038,
        /// <summary>
        /// RegularizacionIRPF and RegularizacionIRPFNegativa take the adjacent numbers 10039 and
        /// 10040.
        /// </summary>
        [EnumMember]
        RegularizacionIRPF = 10039,
        [EnumMember]
        RegularizacionIRPFNegativa = 10040,
        [EnumMember]
        SISTELASolidaridad = 10041,
        [EnumMember]
        VacacionesNoDisfrutadasAnioAnterior = 10042,
        ConceptoSalarialGeneradoPorIRPFDeVacaciones = 10043,
        CuotaIntegrableDesempleo = 10044,
        AportacionVacacionesCuotaIntegrableDesempleo = 10045,
        /// <summary>
        /// The four RetenBaseCom codes 10046–10049 differ only in the contingency named at the end
        /// of each name.
        /// </summary>
        RetenBaseComAccidenteTrabajo = 10046,
        RetenBaseComEnfermedadComun = 10047,
        RetenBaseComEnfermedadProfesional = 10048,
        RetenBaseComOtrasSituacionesDeIncapacidadTemporal = 10049,
    }
}
