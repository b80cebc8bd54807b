/*
 * Two assistance kinds whose Value strings are letters, not their numbers, with EnumMember so
 * DataContract serialization writes them by name.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    [DataContract]
    public enum TipoAsistenciaEnum
    {
        /// <summary>
        /// As 0, this is what an unset field holds.
        /// </summary>
        [Description("Ambulatoria")]
        [Value("A")]
        [EnumMember]
        Ambulatoria = 0,
        [Description("Hospitalaria")]
        [Value("H")]
        [EnumMember]
        Hospitalaria = 1
    }
}
