/*
 * Six activity kinds numbered 0 to 5, with FijosDiscontinuos as the default.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Certificados
{
    [DataContract]
    public enum TipoActividadEnum
    { 
        [EnumMember]
        FijosDiscontinuos = 0,
        [EnumMember]
        ERE = 1,
        [EnumMember]
        EREMecanismoRED = 2,
        /// <summary>
        /// Serialized by name with its underscores, exactly as written.
        /// </summary>
        [EnumMember]
        Frutas_hortalizas_transformadas = 3,
        [EnumMember]
        CincoCuadrantePoliza = 4,
        [EnumMember]
        FrutasHortalizasAVinagres = 5,

    }
}
