using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    /// <summary>
    /// Enumerados contratos
    /// </summary>
    [DataContract]
    public enum ModalidadContratoEnum
    {
        /// <summary>
        /// Indefinido - Indefinido ordinario
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Indefinido_IndefinidoOrdinario = 1 ,
        /// <summary>
        /// Indefinido - Personas con discapacidad
        /// </summary>
        [EnumMember] 
        ModalidadContratoEnum_Indefinido_PersonasDiscapacidad = 2 ,
        /// <summary>
        /// Indefinido - Personas con discapacidad en centros especiales de empleo
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Indefinido_PersonasDiscapacidadCentrosEspeciales = 3 ,
        /// <summary>
        /// Indefinido - Exclusión social/victimas de la violencia 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Indefinido_ExclusionSocialVictimasViolencia = 9 ,
        /// <summary>
        /// Indefinido - Excluidos en empresas de inserción 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Indefinido_ExcluidosEmpresasInsercion = 10 ,
        /// <summary>
        /// Indefinido - Formación y aprendizaje en ETT
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Indefinido_FormacionAprendizajeEtt = 13 ,
        /// <summary>
        /// Indefinido - Servicio del hogar familiar
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Indefinido_ServicioHogarFamiliar = 15 ,
        /// <summary>
        /// Indefinido - Otras situaciones
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Indefinido_OtrasSituaciones = 17 ,
        /// <summary>
        /// Indefinido - Conversión de un contrato temporal en indefinido
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Indefinido_ConversionTemporalEnIndefinido = 18 ,
        /// <summary>
        /// Contratos indefinidos bonificados (RD 1/2023) - Desempleados de larga duracion
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Indefinido_DesempleadosDeLargaDuracion = 48  ,
        /// <summary>
        /// Contratos indefinidos bonificados (RD 1/2023) - Capacidad intelectual límite
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Indefinido_CapacidadIntelectualLimite = 50 ,
        /// <summary>
        /// Indefinido - Personas readmitidas por incapacidad permanente total/absoluta
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Indefinido_PersonasReadmitidasIncapacidadPermanenteTotalAbsoluta = 56  ,
        /// <summary>
        /// Contratos indefinidos bonificados (RD 1/2023) - Exclusion social 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Indefinido_ExclusionSocial = 57   ,
        /// <summary>
        /// Contratos indefinidos bonificados (RD 1/2023) - Personas jovenes de baja cualificacion (SNGJ)
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Indefinido_PersonasJovenesBajaCaualificacionSNGJ = 58  ,
        /// <summary>
        /// Contratos indefinidos bonificados (RD 1/2023) - Personas en formación práctica
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Indefinido_PersonasFormacionPracticas = 59   ,
        /// <summary>
        /// Temporal - Obra o servicio
        /// </summary>
        [EnumMember]
        [System.Obsolete]
        ModalidadContratoEnum_Temporal_ObraServicio = 19 ,
        /// <summary>
        /// Temporal - Circunstancias de la producción
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Temporal_Circunstancias_Produccion = 20 ,
        /// <summary>
        /// Temporal - Sustitución de persona trabajadora por incapacidad temporal 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Temporal_SustitucionPersonaTrabajadora = 21 ,
        /// <summary>
        /// Temporal - Excluidos en empresas de inserción 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Temporal_ExcluidosEmpresasInsercion = 24 ,
        /// <summary>
        /// Temporal - Jubilación parcial 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Temporal_Jubilacionparcial = 26 ,
        /// <summary>
        /// Temporal - Relevo
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Temporal_Relevo = 27 ,
        /// <summary>
        /// Temporal - Servicio del hogar familiar 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Temporal_ServicioHogarFamiliar = 30 ,
        /// <summary>
        /// Temporal - Personas con discapacidad 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Temporal_PersonasDiscapacidad = 31 ,
        /// <summary>
        /// Temporal - Personas con discapacidad en centros especiales de empleo 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Temporal_PersonasDiscapacidadCentrosEspeciales = 32 ,
        /// <summary>
        /// Temporal - Investigadores 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Temporal_Investigadores = 33 ,
        /// <summary>
        /// Temporal - Trabajadores penados
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Temporal_TrabajadoresPenados = 34 ,
        /// <summary>
        /// Temporal - Menores/jovenes en centros menores 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Temporal_MenoresJovenesCentrosMenosres = 35 ,
        /// <summary>
        /// Temporal - Otras situaciones 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Temporal_OtrasSituaciones = 36 ,
        /// <summary>
        /// Temporal - Contratos vinculados a programas o politicas activas de empleo
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Temporal_VinculadosProgramasPoliticasActivasEmpleo = 51 ,
        /// <summary>
        /// Temporal - Proyectos y programas financiados con fondos europeos o de otras administraciones públicas
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Temporal_ProgramasFondosEuropeos = 52 ,
        /// <summary>
        /// Temporal - Contratos tareas con trabajadores artisticos
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Temporal_Artistas = 53 ,
        /// <summary>
        /// Temporal - Personal docente investigador en universidades
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Temporal_PersonalDocenteInvestigadoresUniversidades = 54 ,
        /// <summary>
        /// Temporal - Deportistas profesionales
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Temporal_DeportistasProfesionales = 55 ,
        /// <summary>
        /// Formación - Formación en alternancia - Ordinario 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Formacion_FormacionAlternanciaOrdinario = 37 ,
        /// <summary>
        /// Formación - Excluidos en empresas de inserción 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Formacion_ExcluidosEmpresasInsercion = 39 ,
        /// <summary>
        /// Formación - Personas con discapacidad en centros especiales de empleo 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Formacion_PersonasDiscapacidadCentrosEspeciales = 40 ,
        /// <summary>
        /// Formación - Interés social - Fomento del empleo agrario 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Formacion_InteresSocialFomentoEmpleoAgrario = 41 ,
        /// <summary>
        /// Prácticas - Ordinario 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Practicas_Ordinario = 42 ,
        /// <summary>
        /// Prácticas - Excluidos en empresas de inserción 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Practicas_ExcluidosEmpresasInsercion = 44 ,
        /// <summary>
        /// Prácticas - Personas con discapacidad en centros especiales de empleo 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Practicas_PersonasDiscapacidadCentrosEspeciales = 46 ,
        /// <summary>
        /// Prácticas - Interés social - Fomento del empleo agrario 
        /// </summary>
        [EnumMember]
        ModalidadContratoEnum_Practicas_InteresSocialFomentoEmpleoAgrario = 47,
        [EnumMember]
        Adolescente = 60,
        [EnumMember]
        AnualAgentesCategorizacion = 61,
        [EnumMember]
        Aprendizaje = 62,
        [EnumMember]
        AprendizajeFormacionAPartirSeptiembre2012 = 63,
        [EnumMember]
        AutonomoIndefinido = 64,
        [EnumMember]
        ContratoIndefinidoExtuteladosEnTransformacion = 65,
        [EnumMember]
        DiscapacitadoAdultoEmpleo = 66,
        [EnumMember]
        DiscapacitadoJovenEmpleo = 67,
        [EnumMember]
        DiscapacitadoOtros = 68,
        [EnumMember]
        EmpleoJovenes = 69,
        [EnumMember]
        Eventual = 70,
        [EnumMember]
        EventualCircunstanciasProduccionAPartirDe1281994 = 71,
        [EnumMember]
        FomentoContrata = 72,
        [EnumMember]
        FomentoEmpleoOtros = 73,
        [EnumMember]
        FomentoEmpleoPermanente = 74,
        [EnumMember]
        FomentoEmpleoPermanente45 = 75,
        [EnumMember]
        FomentoEmpleoTemporal = 76,
        [EnumMember]
        FomentoEmpleoTemporal6Meses = 77,
        [EnumMember]
        FomentoIndefinido = 78,
        [EnumMember]
        FomentoObraLaboral = 79,
        [EnumMember]
        FomentoTemporal = 80,
        [EnumMember]
        Formacion = 81,
        [EnumMember]
        FormacionAPartirDe1411997 = 82,
        [EnumMember]
        FormacionCapacitacion = 83,
        [EnumMember]
        FormacionDual = 84,
        [EnumMember]
        FormacionPreprofesional = 85,
        [EnumMember]
        FormacionProfesional = 86,
        [EnumMember]
        ITEduardoTorroja = 87,
        [EnumMember]
        ITOtros = 88,
        [EnumMember]
        ITPostdoctoral = 89,
        [EnumMember]
        ITPredoctoral = 90,
        [EnumMember]
        ITSaludMental = 91,
        [EnumMember]
        IndefinidoAPartirDe0905200310301910 = 92,
        [EnumMember]
        IndefinidoAPartirDe1411997 = 93,
        [EnumMember]
        IndefinidoAPartirDe1411997_Discapacitados = 94,
        [EnumMember]
        IndefinidoOtros = 95,
        [EnumMember]
        IndefinidoPorTransformacionDeUnContratoTemporalEnUnContratoFijoDiscontinuo = 96,
        [EnumMember]
        IndefinidoPorTransformacionDeUnContratoTemporalEnUnContratoFijoDiscontinuoObra = 97,
        [EnumMember]
        IndefinidoPorTransformacionUnEntidadesFijoDiscontinuo = 98,
        [EnumMember]
        IndefinidoPorTransformacionUnLlamadoFijoDiscontinuo = 99,
        [EnumMember]
        IndefinidoPorTransformacionUnObraFijoDiscontinuo = 100,
        [EnumMember]
        IndefinidoSinEquivalente = 101,
        [EnumMember]
        InterinidadNormativaMartxoa12 = 102,
        [EnumMember]
        InternosProduccion = 103,
        [EnumMember]
        JubilacionParcialVigenteRdley2008 = 104,
        [EnumMember]
        LeyAmbre = 105,
        [EnumMember]
        LeyAmbreIndefinido = 106,
        [EnumMember]
        Obra = 107,
        [EnumMember]
        ObraIndefinitos = 108,
        [EnumMember]
        ObraLaboralOtros = 109,
        [EnumMember]
        ObraMinisterioComunidades = 110,
        [EnumMember]
        ObraObraIniciadaConCarenciaEmpleo = 111,
        [EnumMember]
        OrdinarioEventual = 112,
        [EnumMember]
        OrdinarioTemporal = 113,
        [EnumMember]
        Pasantia = 114,
        [EnumMember]
        PracticaDeculiares = 115,
        [EnumMember]
        ProgramaFomento = 116,
        [EnumMember]
        ProyectoComunidadAutonomaLocalidadUnidadObra = 117,
        [EnumMember]
        ProyectosMinisteriosUnidadObra = 118,
        [EnumMember]
        RealizacionObraDeterminadaDemasEntidades = 119,
        [EnumMember]
        RealizacionObraIndefinidoContratistaComunidadesAutonomas = 120,
        [EnumMember]
        RealizacionObraPersonaFisicaDiscapacitadaMenos10Trabajadores = 121,
        [EnumMember]
        RelevoJubilacion = 122,
        [EnumMember]
        RelevoJubilacionParcial = 123,
        [EnumMember]
        SustitucionTrabajadoresEdad = 124,
        [EnumMember]
        Tecnico = 125,
        [EnumMember]
        TemporadaPeriodica = 126,
        [EnumMember]
        Temporal = 127,
        [EnumMember]
        TemporalOtros = 128,
        [EnumMember]
        TemporalSinEquivalente = 129,
        [EnumMember]
        TeporadaObraLaboral = 130,
        [EnumMember]
        TeporadaObraLaboralCapital = 131,
        [EnumMember]
        TiempoParcial = 132,
        [EnumMember]
        Tirocinantes = 133,
        [EnumMember]
        TrabajadorDiscapacitadoEntidadesPublicasBonificacionIgualCeroLey30_2015 = 134,
        [EnumMember]
        TrabajadorDiscapacitadoEntidadesPublicasMenosDe250AntesLey30_2015 = 135,
        [EnumMember]
        TrabajadorDiscapacitadoObraServicio = 136,
        [EnumMember]
        TrabajadoresDiscapacitados = 137,
        [EnumMember]
        VictimaViolenciaGenero = 138,
        [EnumMember]
        Contratos_formacion_en_alternancia = 139,
        [EnumMember]
        Contratos_de_formacion_profesional = 140,
        [EnumMember]
        Contrato_exclusion_social = 141,
        [EnumMember]
        Contrato_de_prácticas_profesionales_no_laborales = 142,
        [EnumMember]
        Contrato_mayores_52_anos = 143,
        [EnumMember]
        Contrato_formacion_primer_empleo_jovenes_desempleados = 144,
        [EnumMember]
        Contrato_para_la_formación_y_el_aprendizaje = 145,
        [EnumMember]
        Contrato_programa_activacion_empleo = 146,
        [EnumMember]
        Contratos_de_formacion_en_alternancia = 147,
        [EnumMember]
        Contrato_de_sustitución_por_anticipación_de_la_edad_de_jubilación = 148,
        [EnumMember]
        Practicas_profesionales_no_laborales = 149,
        [EnumMember]
        Contrato_en_grupo_de_trabajadores_reducción_Seg_Social = 150,
        [EnumMember]
        Contrato_en_grupo_de_trabajadores_reducción_igual_Seg_Social = 151,
        [EnumMember]
        Contrato_en_grupo_de_trabajadores_sin_reducción = 152,
        [EnumMember]
        Formativo = 153,
        [EnumMember]
        SimultaneoFormacion = 154,
        [EnumMember]
        PracticasFormativo = 155,
        [EnumMember]
        ContratoProgramasActivacionEmpleo = 156,
        [EnumMember]
        ContratoVictimasViolencia = 157,
        [EnumMember]
        ContratoVictimasTerrorismo = 158,
        [EnumMember]
        ContratoAgrarioProgramasFomentodeEmpleoAgrario = 159,
        [EnumMember]
        ContratoMinisterioJusticiaReconectados = 160,
        [EnumMember]
        MinisteriodeJusticiapersonascondependencia = 161,
        [EnumMember]
        Desempleados = 162,
        [EnumMember]
        DisminuciónjornadagenteClero = 163,
        [EnumMember]
        Especial = 164,
        [EnumMember]
        IPTA = 165,
        [EnumMember]
        InteresSocial = 166,
        [EnumMember]
        Minusvalidos = 167,
        [EnumMember]
        ObraConstruccion = 168,
        [EnumMember]
        Porobra = 169,
        [EnumMember]
        PracticasoRelevoCEEJM = 170,
        [EnumMember]
        Prueba = 171,
        [EnumMember]
        PuestaaDisposicion = 172,
        [EnumMember]
        RelacionLaboralEspecialMenoresImpartirEnsenanzaPrivados = 173,
        [EnumMember]
        ServicioPublicoEmpleo = 174,
        [EnumMember]
        TrabajadoresdefijosdiscontinuousTrabajadorspermanentesdenoeducacion = 175, 
    }
}
