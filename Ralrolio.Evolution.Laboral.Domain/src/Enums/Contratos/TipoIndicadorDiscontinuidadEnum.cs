using System.Runtime.Serialization;
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    [DataContract]
    public enum TipoIndicadorDiscontinuidadEnum
    {
        [EnumMember]
        I = 0, //(Trabajos de carácter intermitente o cíclico)
        [EnumMember]
        P = 1, //(Trabajos de temporada)
    }
}
