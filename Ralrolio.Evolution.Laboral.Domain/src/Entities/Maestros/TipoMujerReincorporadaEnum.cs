/*
 * The first four members take implicit integers 0 to 3 plus a Value string; the rest are set
 * explicitly to 4 to 7.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado para el valor del "Motivo afectación a bonificación"
    /// </summary>
    [DataContract]
    public enum TipoMujerReincorporadaEnum
    {
        [EnumMember][Value("S")]
        MujerReincorporadaDespuesMaternidad,

        [EnumMember][Value("2")]
        SuperposicionPorSegundaReincorporacion,

        [EnumMember][Value("3")]
        CincoAnyosInactividad,

        /// <summary>
        /// The Value string differs from the integer: this member is 3 but carries "4".
        /// </summary>
        [EnumMember]
        [Value("4")]
        MujerReincorporadaDespuesExcedencia,
        ConEdadInferiorTreinta = 4,
        ConEdadIgualOSuperiorTreinta = 5,
        NoReincorporada = 6,
        Reincorporada = 7,
    }
}
