using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado para el código del tipo de situación que determina 
    /// la exclusión social en que se encontraba la persona contratada.
    /// </summary>
    [DataContract]
    public enum TiposituacionExclusionSocialEnum
    {
        /// <summary>
        /// EXCLUSIÓN SOCIAL
        /// </summary>
        [EnumMember]
        [Value("1")]
        ExclusionSocial,

        /// <summary>
        /// VÍCTIMAS DE VIOLENCIA DOMÉSTICA 
        /// </summary>
        [EnumMember]
        [Value("2")]
        Victimasdeviolenciadomestica,

        /// <summary>
        /// VÍCTIMA DE VIOLENCIA DE GÉNERO 
        /// </summary>
        [EnumMember]
        [Value("3")]
        Victimadeviolenciadegenero,

        /// <summary>
        /// EXCLUSIÓN SOCIAL O ITINERARIO DE INSERCIÓN
        /// </summary>
        [EnumMember]
        [Value("4")]
        ExclusionsocialItinerariodeinsercion,

        /// <summary>
        /// FRACASO SOCIAL PREVIO DE INSERCIÓN Y/O RECAIDA EN EXCLUSIÓN SOCIAL
        /// </summary>
        [EnumMember]
        [Value("5")]
        Fracasoprevioinsercionrecaidaexcluidosocial,

        /// <summary>
        /// VÍCTIMAS DE VIOLENCIA DOMÉSTICA acreditación documental
        /// </summary>
        [EnumMember]
        [Value("6")]
        Victimasdeviolenciadomesticaacreditaciondocumental,

        /// <summary>
        /// VÍCTIMA DE VIOLENCIA DE GÉNERO acreditación documental
        /// </summary>
        [EnumMember]
        [Value("7")]
        Victimasdeviolenciadegeneroacreditaciondocumental,

        /// <summary>
        /// VÍCTIMAS DE TERRORISMO
        /// </summary>
        [EnumMember]
        [Value("8")]
        Victimasterrorismo,

        /// <summary>
        /// VÍCTIMAS DE TERRORISMO acreditación documental
        /// </summary>
        [EnumMember]
        [Value("9")]
        Victimasterrorismoacreditaciondocumental,

        /// <summary>
        /// RENTA MÍNIMA DE INSERCIÓN Perceptor
        /// </summary>
        [EnumMember]
        [Value("A")]
        RentaminimadeinsercionPerceptor,

        /// <summary>
        /// RENTA MÍNIMA DE INSERCIÓN Agotamiento
        /// </summary>
        [EnumMember]
        [Value("B")]
        RentaminimadeinsercionAgotamiento,

        /// <summary>
        /// INSTITUCIONES DE PROTECCIÓN DE MENORES Jóvenes Tutelados o Extutelados
        /// </summary>
        [EnumMember]
        [Value("C")]
        Institucionproteccionmenores,

        /// <summary>
        /// TRASTORNOS ADICTIVOS EN PROCESO DE REHABILITACIÓN O REINSERCIÓN SOCIAL
        /// </summary>
        [EnumMember]
        [Value("D")]
        Trastornosadictivosenrehabilitacion,

        /// <summary>
        /// RECLUSOS LIBERADOS CONDICIONALES/EXINTERNOS
        /// </summary>
        [EnumMember]
        [Value("E")]
        Reclusoliberadocondicionalexrecluso,

        /// <summary>
        /// MENOR RECLUSO EN LIBERTAD VIGILADA/EXINTERNO
        /// </summary>
        [EnumMember]
        [Value("F")]
        Menorreclusolibertadvigiladaexinterno,

        /// <summary>
        /// CENTRO DE ALOJAMIENTO ALTERNATIVO PROVINCIAS 51/52
        /// </summary>
        [EnumMember]
        [Value("G")]
        Centroalojamientoalternativoprov5152,

        /// <summary>
        /// SERVICIO O UNIDAD DE PREVENCIÓN Y COORDINACIÓN INSERCIÓN LABORAL PROVINCIAS 51/52
        /// </summary>
        [EnumMember]
        [Value("H")]
        Servicioprevencioninsercionlaboralprov5152,

        /// <summary>
        /// Victima Trata de Seres Humanos Acreditado por Autoridad Competente
        /// </summary>
        [EnumMember]
        [Value("I")]
        VictimaTrataSeresHumanos,

        /// <summary>
        /// Victima Trata de Seres Humanos Acreditación Documental
        /// </summary>
        [EnumMember]
        [Value("J")]
        VictimaTrataSeresHumanosAcreditacionDocumental,

        /// <summary>
        /// Excluido social a los que se refiere el artículo 2.1.d)6º del Reglamento de los Servicios Públicos de
        /// Empleo, que hayan sido atendidos por empresas de inserción a las que se refiere el artículo 4.1.c)
        /// de esta Ley, en los 12 meses anteriores a la contratación indefinida.
        /// (Art. 40 de la Ley 10/2021 )
        /// </summary>
        [EnumMember]
        [Value("K")]
        ExcluidoSocialEmpresaInsercion12MesesAntes,
        
        /// <summary>
        /// Victima Violencia Sexual (RDL 9/2024)
        /// Trabajadoras una vez acredite tal condición mientras se tramita la solicitud
        /// </summary>
        [EnumMember]
        [Value("M")]
        VictimaViolenciaSexual,

        /// <summary>
        /// Excluidos Sociales seleccionados como beneficiarios del ingreso Mínimo Vital
        /// </summary>
        [EnumMember]
        [Value("N")]
        ExclusionSocialRDL1_2023,

        /// <summary>
        /// Excluidos Sociales seleccionados como beneficiarios del ingreso Mínimo Vital excluidos socialmente atendido por una empresa de inserción
        /// </summary>
        [EnumMember]
        [Value("O")]
        ExcSocialEmpIns12MAntesIndfinidoRDL1_2023,
        [EnumMember]
        Preso = 23,
        [EnumMember]
        AlbergueInmigrantes = 24,
        [EnumMember]
        Atendidos___Centros_Servicios_Sociales = 25,
        [EnumMember]
        Atendidos___Centros_Servicios_Sociales_24_meses = 26,
        [EnumMember]
        AutonomoVictimasTerrorismo = 27,
        [EnumMember]
        BONIFICACION_VICTIMA_TRATA_O_VIOLENCIA_DE_GENERO = 28,
        [EnumMember]
        CartaInvitacion = 29,
        [EnumMember]
        CursosAccionOtros = 30,
        [EnumMember]
        DesempleadoDiscapacidadMas6Meses = 31,
        [EnumMember]
        DesempleadoMenor30AnhosEuskadiConCertificado = 32,
        [EnumMember]
        DesempleadosenregimendeAutonomos1principal = 33,
        [EnumMember]
        DesempleadosenregimendeAutonomos1secundaria = 34,
        [EnumMember]
        DesempleadosenregimendeAutonomos2principal = 35,
        [EnumMember]
        DesempleadosenregimendeAutonomos2secundaria = 36,
        [EnumMember]
        DesempleoLargaDuracionMayor55AnhosConSubvencion = 37,
        [EnumMember]
        Drogodependencia = 38,
        [EnumMember]
        Drogodependientes_En_Rehabilitacion = 39,
        [EnumMember]
        EmpresaRsc = 40,
        [EnumMember]
        FamiliaNumerosaSinPrestaciones = 41,
        [EnumMember]
        Familia_monoparental_24_meses = 42,
        [EnumMember]
        Fomentodelestablecimientoporcuentapropiaprincipal = 43,
        [EnumMember]
        Fomentodelestablecimientoporcuentapropiasecundaria = 44,
        [EnumMember]
        FormacionEmpleo = 45,
        [EnumMember]
        INMIGRANTE_CON_PROTECCION_INTERNACIONAL_O_ASILO = 46,
        [EnumMember]
        IngresosPenitenciarios = 47,
        [EnumMember]
        InmigranVictimaTrata = 48,
        [EnumMember]
        InmigranteVictimaTrata = 49,
        [EnumMember]
        Inmigrantes_5_ANOSHA = 50,
        [EnumMember]
        Internos_Centros_Penitenciarios = 51,
        [EnumMember]
        JovenMenorDe30Anhos = 52,
        [EnumMember]
        MenoresEmancipados = 53,
        [EnumMember]
        MujerDesempleadaInferior30Anhos = 54,
        [EnumMember]
        OtraAyudaDeGarantiaDeIngresos = 55,
        [EnumMember]
        Otrospagosparaintegrarsesocialmenteprincipal = 56,
        [EnumMember]
        Otrospagosparaintegrarsesocialmentesecundaria = 57,
        [EnumMember]
        PARADO_LARGA_DURACION_24_MESES = 58,
        [EnumMember]
        PerceptorRMI = 59,
        [EnumMember]
        PersonerefugiadoGestionrefugiados = 60,
        [EnumMember]
        ReVictimaPenitenciaria = 61,
        [EnumMember]
        ReclustosObtentorCertifExclusionSocial = 62,
        [EnumMember]
        SituacionAutorizacionGiroBonificacion = 63,
        [EnumMember]
        SituacionExclusionSocialAcreditada = 64,
        [EnumMember]
        StartReinser = 65,
        [EnumMember]
        TIPOD_24 = 66,
        [EnumMember]
        TarjetaDemandante = 67,
        [EnumMember]
        TrabajadorParoInformadoOficina = 68,
        [EnumMember]
        Varon_Victima_de_violencia_doméstica_y_Trata_con_fines_de_explotación_sexual = 69,
        [EnumMember]
        VictimaAtentadoTerrorista = 70,
        [EnumMember]
        VictimaSubsidiado = 71,
        [EnumMember]
        VictimaTerrorismoDelitosInfraInferiorJusticia = 72,
        [EnumMember]
        VictimaTerrorismoDelitosInfraInferiorJusticiaViolenciaGenero = 73,
        [EnumMember]
        VictimaTerrorismoViolenciaGenero = 74,
        [EnumMember]
        VictimaTerrorismoViolenciaGrupos = 75,
        [EnumMember]
        VictimaTerrorismoViolenciaMenores = 76,
        [EnumMember]
        VictimaTerrorismoViolenciasGenero = 77,
        [EnumMember]
        VictimaViolencia = 78,
        [EnumMember]
        VictimaViolenciadeGeneroSituacionindependiente16principal = 79,
        [EnumMember]
        VictimaViolenciadeGeneroSituacionindependiente16secundaria = 80,
        [EnumMember]
        VictimaViolenciadeGeneroSituacionindependiente7principal = 81,
        [EnumMember]
        VictimaViolenciadeGeneroSituacionindependiente7secundaria = 82,
        [EnumMember]
        VictimaViolenciadeGeneroSituacionindependiente7terciaria = 83,
        [EnumMember]
        VictimaViolenciadeGeneroSituacionindependiente8principal = 84,
        [EnumMember]
        VictimaViolenciadeGeneroSituacionindependiente8secundaria = 85,
        [EnumMember]
        VictimaViolenciadeGeneroSituacionindependiente8terciaria = 86,
        [EnumMember]
        VictimaViolenciadeGéneroPagodirectopordesempleo = 87,
        [EnumMember]
        Victima_de_violencia_doméstica_24_meses = 88,
        [EnumMember]
        Victima_del_terrorismo_24_meses = 89,
        [EnumMember]
        Violencia_de_genero_mas_24_meses = 90,
        [EnumMember]
        EnRiesgoExclusionSocial2018 = 91,
        [EnumMember]
        Familias_con_todos_sus_miembros_en_paro = 92,
        [EnumMember]
        OtraSituacioVictimaViFilomenaConvenio15 = 93,
        [EnumMember]
        OtraSituacioVictimaViFilomenaConvenio15Ales = 94,
        [EnumMember]
        OtraSituacioVictimaViFilomenaConvenio15Contec = 95,
        [EnumMember]
        OtrosColectivosVulnerables = 96,
        [EnumMember]
        PerceptorPrestacionComplementariaVivienda = 97,
        [EnumMember]
        PerceptorPrestacionIntegracionSocialCAPV = 98,
        [EnumMember]
        PersonaEnRiesgoExclusionSocialRERISS = 99,
        [EnumMember]
        PersonaPerceptoraRentaGarantiaCiudadaniaCAPV = 100,
        [EnumMember]
        PersonaProcedenteInstitucionesPenitenciarias = 101,
        [EnumMember]
        PersonasEnRiesgoDeExclusionSocial = 102,
        [EnumMember]
        Protección_internacional = 103,
        [EnumMember]
        Sin_hogar_o_en_riesgo_de_exclusión_judicial_por_vivienda = 104,
        [EnumMember]
        SituacioVictimaViFilomenaConvenio15 = 105,
        [EnumMember]
        SituacioVictimaViFilomenaConvenio15Ales = 106,
        [EnumMember]
        SituacioVictimaViFilomenaConvenio15Contec = 107,
        [EnumMember]
        Victimas_de_fenomenos_mundiales_asimilables = 110,
        [EnumMember]
        Víctimas_de_explotación_sexual = 115,
        EMPLEADOS_HOGAR = 116,
        EMPLEO_PROCESO_INSERCION = 117,
        IT_CONTINGECIAS_COMUNES = 118,
        IT_ACCIDENTE_LABORAL = 119,
        IT_ENFERMEDAD_PROFESIONAL = 120,
        SITUACIÓN_FIN_CONTRATO = 121,
        SITUACIÓN_FIN_CONTRATO_DURACIÓN_DETERMINADA = 122,
        DERECHO_SUBSIDIO_POR_INCAPACIDAD_PERMANENTE = 123,
        RECLUSIONES_PENITENCIARIAS = 124,
        MATERNIDAD_O_PATERNIDAD_CUIDADO_LACTANTE = 125,
        PENSION_JUBILACIÓN = 126,
        PENSION_INCAPACIDAD_PERMANENTE = 127,
        INCAPACIDAD_PERMANENTE_CAPACIDAD_GANANCIA_COMPLETA = 128,
        GRANDEZA_INVALIDEZ = 129,
        AUTONOMOS = 130,
        HOJAS_ASISTENCIA = 131,
        IT_ENFERMEDAD_COMUN = 132,
        IT_ACCIDENTE_NO_LABORAL = 133,
        SITUACIÓN_INVALIDEZ_PERMANENTE = 134,
        MATERNIDAD = 135,
        PENSION_INCAPACIDAD_TEMPORAL = 136,
        SITUACIÓN_INACTIVIDAD = 137,
        SITUACIÓN_JUBILACION = 138,
    }
}
