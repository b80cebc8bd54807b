using System.Runtime.Serialization;
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    /// <summary>
    /// A, M and S are for fixed-discontinuous work and only D is for part-time work, per the
    /// trailing notes.
    /// </summary>
    [DataContract]
    public enum TipoJornadaTiempoParcialEnum
    {
        [EnumMember]
        A = 1, //(jornada anual - fija discontinua)
        [EnumMember]
        D = 2, //(jornada diaria - tiempo parcial)            
        [EnumMember]
        M = 3, //(jornada mensual - fija discontinua)
        [EnumMember]
        S = 4, //(jornada semanal – fija discontinua)
        // Limits of the part-time working day the contract screen chooses from (ContratoTrabajoDto).
        [EnumMember]
        Jornada1826 = 5,
        [EnumMember]
        JornadaInferior50PorCiento = 6,
        [EnumMember]
        JornadaSuperior50PorCientoInferior75PorCiento = 7,
        [EnumMember]
        JornadaSuperior75PorCiento = 8,
        [EnumMember]
        Horas = 9,
        [EnumMember]
        Fijo_Discontinuo = 10,
    }
}
