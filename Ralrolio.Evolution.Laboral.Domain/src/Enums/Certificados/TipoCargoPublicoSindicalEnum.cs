/*
 * Four categories numbered 0 to 3 and serialized by their full prefixed member names;
 * TipoCargoPublicoSindical_Ninguno, as 0, is what an unset field holds.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Certificados
{
    [DataContract]
    public enum TipoCargoPublicoSindicalEnum
    { 
        [EnumMember]
        TipoCargoPublicoSindical_Ninguno = 0,
        [EnumMember]
        TipoCargoPublicoSindical_AltoCargo = 1,
        [EnumMember]
        TipoCargoPublicoSindical_CargoRepresentante = 2,
        [EnumMember]
        TipoCargoPublicoSindical_MiembroDeCoorporacionLocal = 3,
    }
}
