/*
 * Maps T61 contract kinds to code strings. Ten members carry a Description and a Value from "951"
 * to "972" and take implicit integers 0 to 9; two plain members follow with explicit integers 10
 * and 11.
 */
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
    /// <summary>
    /// Enum de Tipos de Contrato de Trabajo T61
    /// </summary>
    [DataContract]
    public enum T61Enum
    {
        /// <summary>
        /// Codes 951 to 954 and 970 to 972 also appear as Values in T52Enum with other meanings, so
        /// a code does not identify a member unless the enum is known.
        /// </summary>
        [EnumMember]
        [Description("Consejero Administrador con contrato de trabajo")]
        [Value("951")]
        ConsejeroAdministradorContratoTrabajo,
        
        [EnumMember]
        [Description("Consejero Administrador con contrato mercantil")]
        [Value("952")]
        ConsejeroAdministradorContratoMercantil,
        
        [EnumMember]
        [Description("Socio Cooper. Dur. Det. Jornada Completa")]
        [Value("953")]
        SocioCooperDurDetJornadaCompleta,
        
        [EnumMember]
        [Description("Socio Cooper. Dur. Det. Jornada Parcial")]
        [Value("954")]
        SocioCooperDurDetJornadaParcial,
        
        /// <summary>
        /// Integer 4. Codes jump here from 954 to 967, so no fixed offset links integer and code.
        /// </summary>
        [EnumMember]
        [Description("CT circunstancias de la producción")]
        [Value("967")]
        CTCircunstanciasProduccion,
        
        [EnumMember]
        [Description("CT circunstancias de la producción previsibles")]
        [Value("968")]
        CTCircunstanciasProduccionPrevisibles,
        
        [EnumMember]
        [Description("CT Administraciones públicas/Entidades sin ánimo de lucro. Programas activación empleo")]
        [Value("969")]
        CTAdministracionesPublicasEntidadesSinAnimoLucro,
        
        [EnumMember]
        [Description("CT Administraciones Públicas Plan recuperación, transformación y resiliencia")]
        [Value("970")]
        CTAdministracionesPublicasPlanRecuperacionTransformacionResiliencia,
        
        [EnumMember]
        [Description("Contrato laboral artístico de duración determinada")]
        [Value("971")]
        ContratoLaboralArtisticoDuracionDeterminada,

        [EnumMember]
        [Description("Contrato laboral no artístico de duración determinada")]
        [Value("972")]
        ContratoLaboralNoArtisticoDuracionDeterminada,
        /// <summary>
        /// The explicit 10 follows directly on the implicit 9 of
        /// ContratoLaboralNoArtisticoDuracionDeterminada, so an implicit member inserted before
        /// this line would also take 10 and clash with it.
        /// </summary>
        [EnumMember]
        Fijo_discontinuo = 10,
        [EnumMember]
        Indefinido = 11,
    }
}
