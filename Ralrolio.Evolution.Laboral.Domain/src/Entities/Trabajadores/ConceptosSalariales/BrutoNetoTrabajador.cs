/*
 * Ten data-contract options with implicit values 0 to 9 in declaration order.
 * DataContractSerializer writes a member by its name, so renaming a member changes what is
 * serialized.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum BrutoNetoTrabajador
    {
        [EnumMember]
        BM,

        [EnumMember]
        NM,

        [EnumMember]
        BD,

        [EnumMember]
        ND,

        [EnumMember]
        BH,

        [EnumMember]
        NH,

        /// <summary>
        /// No member sets an explicit value, so Importe is 6.
        /// </summary>
        [EnumMember]
        Importe,

        [EnumMember]
        ImporteCotizacion,

        [EnumMember]
        Porcentaje,

        [EnumMember]
        PorcentajeCotizacion,
    }
}
