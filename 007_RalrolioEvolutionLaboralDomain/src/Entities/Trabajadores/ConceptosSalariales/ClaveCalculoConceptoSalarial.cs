namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Numeric values follow declaration order up to C, which is 24; X is forced to 28, so 25 to 27
    /// are unused and every member after X continues from 29.
    /// </summary>
    [DataContract]
    public enum ClaveCalculoConceptoSalarial
    {
        [EnumMember]
        F,

        [EnumMember]
        K,

        [EnumMember]
        W,

        [EnumMember]
        D,

        [EnumMember]
        T,

        [EnumMember]
        B,

        [EnumMember]
        V,

        [EnumMember]
        G,

        [EnumMember]
        M,

        [EnumMember]
        S,

        [EnumMember]
        E,

        [EnumMember]
        H,

        [EnumMember]
        N,

        [EnumMember]
        P,

        /// <summary>
        /// Inserting or reordering members before this one changes its numeric value and those of
        /// all later members.
        /// </summary>
        [EnumMember]
        PorcentajeSMI,

        [EnumMember]
        O,

        [EnumMember]
        U,

        [EnumMember]
        Z,

        [EnumMember]
        Q,

        [EnumMember]
        I,

        [EnumMember]
        R,

        [EnumMember]
        J,

        [EnumMember]
        L,

        [EnumMember]
        Y,

        [EnumMember]
        C,

        /// <summary>
        /// Changing or removing this explicit value renumbers Formula and every later member.
        /// </summary>
        [EnumMember]
        X = 28,

        [EnumMember]
        Formula,

        [EnumMember]
        LF,

        [EnumMember]
        LFN,

        [EnumMember]
        PG,

        [EnumMember]
        A,

        [EnumMember]
        HM,

        [EnumMember]
        EX,

        [EnumMember]
        QW
    }
}
