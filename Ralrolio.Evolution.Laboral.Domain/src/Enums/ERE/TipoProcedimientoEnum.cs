/*
 * Procedure kinds numbered 0 to 6, each with a Description and a Value code of one to three
 * letters. The combined procedures are separate members rather than flags.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.ERE
{
    [DataContract]
    public enum TipoProcedimientoEnum
    {
        [Description("Extinción")]
        [Value("E")]
        [EnumMember]
        Extincion = 0,

        [Description("Suspensión")]
        [Value("S")]
        [EnumMember]
        Suspension = 1,

        [Description("Reducción")]
        [Value("R")]
        [EnumMember]
        Reduccion = 2,

        /// <summary>
        /// Values 3 to 6 are plain sequence numbers, not bit combinations. Extincion | Suspension
        /// gives 0 | 1 = 1, which is Suspension, so a combination must be chosen by its own member,
        /// whose code ("ES" here) joins the single letters.
        /// </summary>
        [Description("Extinción/Suspensión")]
        [Value("ES")]
        [EnumMember]
        Extincion_Suspension = 3,

        [Description("Extinción/Reducción")]
        [Value("ER")]
        [EnumMember]
        Extincion_Reduccion = 4,

        [Description("Suspensión/Reducción")]
        [Value("SR")]
        [EnumMember]
        Suspension_Reduccion = 5,

        [Description("Extinción/Suspensión/Reducción")]
        [Value("ESR")]
        [EnumMember]
        Extincion_Suspension_Reduccion = 6,
    }
}
