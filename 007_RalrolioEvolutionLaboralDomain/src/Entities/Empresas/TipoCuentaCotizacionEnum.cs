using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    /// <summary>
    /// Contribution account types from 0 to 4; 0, General, is the default.
    /// </summary>
    [DataContract]
    public enum TipoCuentaCotizacionEnum
    {
        [EnumMember]
        General = 0,
        [EnumMember]
        Directivos = 1,
        [EnumMember]
        Formacion = 2,
        [EnumMember]
        ColegiosConcertados = 3,
        [EnumMember]
        PracticasNoRemuneradas = 4
    }
}
