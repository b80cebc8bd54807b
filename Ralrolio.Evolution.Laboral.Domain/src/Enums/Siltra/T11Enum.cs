using System.ComponentModel;
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
    /// <summary>
    /// Codificación de los posibles de documento identificativo dentro de la RED SILTRA.
    /// Referencia a la tabla TC021
    /// </summary>
    [DataContract]
    public enum T11Enum
    {
        /// <summary>
        /// Codes are single characters mixing digits and letters, so they are kept as strings; the
        /// numeric codes skip values between 2 and 6.
        /// </summary>
        [EnumMember, Description("D.N.I. (N.I.F.)"), Value("1")]
        DNINIF,

        [EnumMember, Description("Pasaporte"), Value("2")]
        Pasaporte,

        /// <summary>
        /// The member name contains accented and Ñ letters, so serializers or tools that only
        /// expect ASCII identifiers may need care.
        /// </summary>
        [EnumMember, Description("Número de Identificación de Extranjero"), Value("6")]
        NumeroIdentificaciónExtranjero,

        [EnumMember, Description("Españoles sin DNI no residentes en España"), Value("L")]
        EspañolesSinDNINoResidentesEspaña,

        [EnumMember, Description("Extranjeros sin NIE en España"), Value("M")]
        ExtranjerosSinNIEEspaña
    }
}
