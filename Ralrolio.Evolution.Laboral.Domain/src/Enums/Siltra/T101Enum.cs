using System.ComponentModel;
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
    /// <summary>
    /// Codificación de los posibles motivos de cierre de la incapacidad temporal dentro RED SILTRA
    /// TC020 Motivos de cierre del proceso de IT
    /// </summary>
    [DataContract]
    public enum T101Enum
    {
        /// <summary>
        /// The wire code comes from Value, not from the member's position, so reordering members
        /// changes their integer values but not the code sent; existing codes here are a mix of a
        /// letter and digits.
        /// </summary>
        [EnumMember, Description("Readmitido"), Value("S")]
        Readmitido,
        /// <summary>
        /// Codes are single characters; the label abbreviates the official wording and is only for
        /// display.
        /// </summary>
        [EnumMember, Description("Readmitido recuperación capacidad laboral"), Value("1")]
        ReadmitidoRecuperacionCapacidadLaboral,
        [EnumMember, Description("Readmitido incapacidad permanente parcial"), Value("2")]
        ReadmitidoIncapacidadPermanenteParcial,
        [EnumMember, Description("Readmitido >55 años incapacidad permanente otra categoría"), Value("3")]
        ReadmitidoMayor55AnyosIncapacidadPermanenteOtraCategoria,
        [EnumMember, Description("Recuperación de la capacidad >55 años otra emp."), Value("4")]
        RecuperacionCapacidadMayor55AnyosOraEmpresa,
        [EnumMember, Description("Incapacitado readmitido/Capacidad intelectual límite"), Value("5")]
        IncapacitadoReadmitidoCapacidadIntelectualLimite
    }
}
