using System.Runtime.Serialization;
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    /// <summary>
    /// The single-letter names are the indicator codes themselves, so they are kept as they stand;
    /// the numeric values only order them from 1 to 5.
    /// </summary>
    [DataContract]
    public enum TipoIndicadorDiscapacidadEnum
    {
        [EnumMember]
        C = 1, //(sin discapacidad censada o con discapacidad censada sin niveles consolidados)
        [EnumMember]
        E = 2, //(por enfermedad)
        [EnumMember]
        F = 3, //(según rentas o ingresos de la unidad)
        [EnumMember]
        G = 4, //(por grado de discapacidad)
        [EnumMember]
        S = 5, //(porque algún miembro de la unidad sea beneficiario de prestación)
    }
}
