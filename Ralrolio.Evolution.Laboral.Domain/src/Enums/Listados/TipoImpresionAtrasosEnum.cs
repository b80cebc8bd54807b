/*
 * Three arrears printing options numbered 1 to 3, so a default value of 0 names none of them.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
    [DataContract]
    public enum TipoImpresionAtrasosEnum
    {
        [EnumMember]
        NoIncluirAtrasos = 1,
        [EnumMember]
        IncluirEnReciboNomina = 2,
        [EnumMember]
        MostrarSumadoAlFinalSeparado = 3,
    }
}
