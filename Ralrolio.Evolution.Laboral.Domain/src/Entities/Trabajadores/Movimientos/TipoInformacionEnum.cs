/*
 * Two data-contract kinds numbered explicitly from 1, so the default value 0 matches neither
 * member.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum TipoInformacionEnum
    {
        [EnumMember]
        DatosComunesALaAnualidad = 1,

        [EnumMember]
        PeriodosActividad = 2
    }
}
