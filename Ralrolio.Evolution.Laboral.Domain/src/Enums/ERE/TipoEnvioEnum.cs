/*
 * Two submission kinds: Alta_Inicial (0, code "A") and Variacion_Datos (1, code "V"). An unset
 * value reads as Alta_Inicial.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.ERE
{
    [DataContract]
    public enum TipoEnvioEnum
    {
        [Description("Alta inicial")]
        [Value("A")]
        [EnumMember]
        Alta_Inicial = 0,

        [Description("Variación de datos")]
        [Value("V")]
        [EnumMember]
        Variacion_Datos = 1,
    }
}
