using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    /// <summary>
    /// Enumerados con los tipos del Código de Bonificaciones y Reducciones en la Cotización por Programa Específico de Empleo
    /// </summary>
    [DataContract]
    public enum TipoCodigoProgramaEmpleoEnum
    {
        /// <summary>
        /// Interés social de la Universidad
        /// </summary>
        [EnumMember]
        TipoCodigoProgramaEmpleoEnum_InteresSocialUniversidad = 16,
        /// <summary>
        /// Fomento del Empleo Agrario
        /// </summary>
        [EnumMember]
        TipoCodigoProgramaEmpleoEnum_FomentoEmpleoAgrario = 1,
        /// <summary>
        /// Inserción Corporación Local
        /// </summary>
        [EnumMember]
        TipoCodigoProgramaEmpleoEnum_InsercionCorporacionLocal = 2,
        /// <summary>
        /// Inserción Estado
        /// </summary>
        [EnumMember]
        TipoCodigoProgramaEmpleoEnum_InsercionEstado = 3,
        /// <summary>
        /// Inserción Comunidad Autónoma
        /// </summary>
        [EnumMember]
        TipoCodigoProgramaEmpleoEnum_InsercionComunidadAutonoma = 4,
        /// <summary>
        /// Inserción Entidad sin Ánimo de Lucro
        /// </summary>
        [EnumMember]
        TipoCodigoProgramaEmpleoEnum_InsercionEntidadSinAnimoLucro = 5,
        /// <summary>
        /// Inserción Universidad
        /// </summary>
        [EnumMember]
        TipoCodigoProgramaEmpleoEnum_InsercionUniversidad = 6,
        /// <summary>
        /// Subsidio Agrario
        /// </summary>
        [EnumMember]
        TipoCodigoProgramaEmpleoEnum_SubsidioAgrario = 7,
        /// <summary>
        /// Agentes Empleo y Desarrollo Local
        /// </summary>
        [EnumMember]
        TipoCodigoProgramaEmpleoEnum_AgentesEmpleo = 8,
        /// <summary>
        /// Estudios y Campañas de Fomento de Empleo
        /// </summary>
        [EnumMember]
        TipoCodigoProgramaEmpleoEnum_EstudiosCampanias = 9,
        /// <summary>
        /// Programa de Empleo Público Local
        /// </summary>
        [EnumMember]
        TipoCodigoProgramaEmpleoEnum_ProgramaEmpleo = 10,
        /// <summary>
        /// Trabajadores Discapacitados Real Decreto 548/93
        /// </summary>
        [EnumMember]
        TipoCodigoProgramaEmpleoEnum_RealDecretoDiscapacitados = 11,
        /// <summary>
        /// Interés Social Corporación Local
        /// </summary>
        [EnumMember]
        TipoCodigoProgramaEmpleoEnum_InteresSocialCorporacionLocal = 12,
        /// <summary>
        /// Interés Social Estado
        /// </summary>
        [EnumMember]
        TipoCodigoProgramaEmpleoEnum_InteresSocialEstado = 13,
        /// <summary>
        /// Interés Social Comunidad Autónoma
        /// </summary>
        [EnumMember]
        TipoCodigoProgramaEmpleoEnum_InteresSocialComunidadAutonoma = 14,
        /// <summary>
        /// Interés Social Entidad sin Ánimo de Lucro
        /// </summary>
        [EnumMember]
        TipoCodigoProgramaEmpleoEnum_InteresSocialEntidadSinAnimoLucro = 15,
        /// <summary>
        /// Otros Programas de Fomento de Empleo (No incluidos los recogidos específicamente)
        /// </summary>
        [EnumMember]
        TipoCodigoProgramaEmpleoEnum_OtrosProgramasFomentoEmpleo = 17,
    }
}
