/*
 * Data-contract keys: ten single-letter members take implicit values 0 to 9, and the named members
 * that follow continue explicitly from 10 to 13.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum ClaveCalculo
    {
        [EnumMember]
        F,

        [EnumMember]
        K,

        [EnumMember]
        D,

        [EnumMember]
        P,

        [EnumMember]
        L,

        [EnumMember]
        V,

        [EnumMember]
        H,

        [EnumMember]
        O,

        [EnumMember]
        N,

        [EnumMember]
        A,
        /// <summary>
        /// The explicit 10 follows the implicit 9 of A, so no two members share a value.
        /// </summary>
        [EnumMember] SumaMensualProrrata = 10,
        [EnumMember] ImporteFijo = 11,
        [EnumMember]
        Ninguno = 12,
        [EnumMember] Proporcion = 13,
    }
}
