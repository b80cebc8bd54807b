using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado para el valor del caracter del contrato
    /// </summary>
    [DataContract]
    public enum CaracterContratoEnum
    {
        /// <summary>
        /// 0. TRANSFORMACIÓN DE CONTRATO TEMPORAL EN INDEFINIDO (REAL DECRETO 5/2006,DE 9 DE JUNIO)
        /// </summary>
        [EnumMember]
        TranformacionContratoTemporal =0,

        /// <summary>
        /// 1. INICIAL
        /// </summary>
        [EnumMember]
        Inicial =1,

        /// <summary>
        /// A. ADMINISTRATIVO
        /// </summary>
        [EnumMember]
        Administrativo =2,

        /// <summary>
        /// T. INVESTIGACIÓN
        /// </summary>
        [EnumMember]
        Investigacion =3,
        Prorroga = 4,
        Codificadas = 5,
        Interinidad = 6,
    }
}
