/*
 * Notification-date choices that start at 0, so a default-initialised value is
 * QuinceDiasAntesDelVencimiento.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    [DataContract]
    public enum TipoFechaNotificacionEnum
    {
        [EnumMember]
        TipoFechaNotificacionEnum_QuinceDiasAntesDelVencimiento = 0,
        /// <summary>
        /// This member implicitly gets 1, and the next two get 2 and 3. Inserting a member above
        /// ElDia would shift them, pushing SinFechaDeVencimiento onto ElDia's explicit 4.
        /// </summary>
        [EnumMember]
        TipoFechaNotificacionEnum_UnDiaAntesDelVencimiento,
        [EnumMember]
        TipoFechaNotificacionEnum_MismoDiaDelVencimiento,
        [EnumMember]
        TipoFechaNotificacionEnum_SinFechaDeVencimiento,
        [EnumMember]
        ElDia = 4,
        [EnumMember]
        FechaFin = 5,
        [EnumMember]
        FechaInicio = 6,
        [EnumMember]
        IdealCT = 7,
        [EnumMember]
        IntervaloFechas = 8,
        [EnumMember]
        UltimoProcesado = 9,
    }
}
