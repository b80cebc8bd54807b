/*
 * Eight ways of computing certificate bases, numbered 0 to 7 without gaps and serialized by member
 * name; TipoDiasPeriodo_Dias is the default 0.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Certificados
{
    [DataContract]
    public enum TipoCalculoBasesCertificadoEmpresaEnum
    { 
        [EnumMember]
        TipoDiasPeriodo_Dias = 0,
        [EnumMember]
        TipoDiasPeriodo_Periodo = 1,
        [EnumMember]
        BasesMaximas = 2,
        /// <summary>
        /// Serialized as lowercase base6, exactly as named.
        /// </summary>
        [EnumMember]
        base6 = 3,
        [EnumMember]
        Ultimo6Meses = 4,
        [EnumMember]
        NominaMensual = 5,
        [EnumMember]
        CalculoAutomatico = 6,
        [EnumMember]
        UltimoAnoPercibidoAntesSuspension = 7,
    }
}
