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
        EMPLEADOS_HOGAR = 24,
        EMPLEO_PROCESO_INSERCION = 25,
        IT_CONTINGECIAS_COMUNES = 26,
        IT_ACCIDENTE_LABORAL = 27,
        IT_ENFERMEDAD_PROFESIONAL = 28,
        SITUACIÓN_FIN_CONTRATO = 29,
        SITUACIÓN_FIN_CONTRATO_DURACIÓN_DETERMINADA = 30,
        DERECHO_SUBSIDIO_POR_INCAPACIDAD_PERMANENTE = 31,
        RECLUSIONES_PENITENCIARIAS = 32,
        MATERNIDAD_O_PATERNIDAD_CUIDADO_LACTANTE = 33,
        PENSION_JUBILACIÓN = 34,
        PENSION_INCAPACIDAD_PERMANENTE = 35,
        INCAPACIDAD_PERMANENTE_CAPACIDAD_GANANCIA_COMPLETA = 36,
        GRANDEZA_INVALIDEZ = 37,
        AUTONOMOS = 38,
        HOJAS_ASISTENCIA = 39,
        IT_ENFERMEDAD_COMUN = 40,
        IT_ACCIDENTE_NO_LABORAL = 41,
        SITUACIÓN_INVALIDEZ_PERMANENTE = 42,
        MATERNIDAD = 43,
        PENSION_INCAPACIDAD_TEMPORAL = 44,
        SITUACIÓN_INACTIVIDAD = 45,
        SITUACIÓN_JUBILACION = 46,
    }
}
