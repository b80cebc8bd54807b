/*
 * Seven identification document types, each with a description and a one-character code in its
 * Value attribute; the integer values 0–6 follow declaration order only.
 */
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
    [DataContract]
    public enum T3Enum
    {
        [EnumMember]
        [Description("D.N.I., N.I.F."), Value("1")]
        DNINIF = 0,

        [EnumMember]
        [Description("Número de Identificación de Extranjero"), Value("6")]
        NumeroIdentificacionExtranjero = 1,

        [EnumMember]
        [Description("Código de Identificación Fiscal"), Value("9")]
        CodigoIdentificacionFiscal = 2,

        /// <summary>
        /// This code is a single space, not an empty string, so trimming it or checking it for
        /// blanks would make it look missing.
        /// </summary>
        [EnumMember]
        [Description("Documento identificativo de un país comunitario"), Value(" ")]
        DocumentoIdentificativoPaisComunitario = 3,

        [EnumMember]
        [Description("Españoles sin DNI<14 años"), Value("K")]
        EspañolesSinDNIMenor14Años = 4,

        [EnumMember]
        [Description("Españoles sin DNI"), Value("L")]
        EspañolesSinDNI = 5,

        [EnumMember]
        [Description("Extranjeros sin NIF"), Value("M")]
        ExtranjerosSinNIF = 6
    }
}
