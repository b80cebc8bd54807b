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
        ModalidadContratoEnum_Practicas_InteresSocialFomentoEmpleoAgrario = 47 
    }
}
