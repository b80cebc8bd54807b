/*
 * Three company natures whose integers run 0 to 2 while their Value codes run "1" to "3". For
 * example, Privada is 0 as an integer but "1" as a code.
 */
using System.ComponentModel;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.ERE
{
    [DataContract]
    public enum NaturalezaEmpresaEnum
    {
        [Description("Privada")]
        [Value("1")]
        [EnumMember]
        Privada = 0,

        [Description("Administración pública")]
        [Value("2")]
        [EnumMember]
        Administracion_Publica = 1,

        [Description("Otras entidades del sector público")]
        [Value("3")]
        [EnumMember]
        OtrasEntidadesSectorPublico = 2,
    }
}
