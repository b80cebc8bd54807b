using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado para el valor del tipo de contrato
    /// </summary>
    [DataContract]
    public enum TipoContratoEnum
    {
        /// <summary>
        /// Indefinido
        /// </summary>
        [EnumMember]
        Indefinido=0,

        /// <summary>
        /// Zero is Indefinido, so an unset field reads as a permanent contract.
        /// </summary>
        [EnumMember]
        DuracionDeterminada=1,

        /// <summary>
        /// Distinct from DuracionDeterminada and carries its own number.
        /// </summary>
        [EnumMember]
        Temporal=2,
        [EnumMember]
        Formacion = 3,
        EnPracticas = 4,
        Meritos = 5,
        Obsoletos = 6,
        SinTipo = 7,
    }
}
