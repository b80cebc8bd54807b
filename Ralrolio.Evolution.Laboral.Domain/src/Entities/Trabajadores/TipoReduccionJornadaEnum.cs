/*
 * Lists the reasons a working day can be reduced. The first thirteen members take implicit values
 * 0 to 12. The first twelve also carry a string in ValueAttribute that differs from their integer:
 * Cuidadodemenor is 0 but carries "1", and ReduccionJornadaParcialDana is 10 but carries "93".
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    using System.Runtime.Serialization;
    using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

    /// <summary>
    /// Tipos de reducción de la jornada.
    /// </summary>
    [DataContractAttribute]
    public enum TipoReduccionJornadaEnum
    {
        [EnumMember]
        [ValueAttribute("1")]
        Cuidadodemenor,

        [EnumMember]
        [ValueAttribute("2")]
        Cuidadodediscapacitado,

        [EnumMember]
        [ValueAttribute("3")]
        Cuidadodefamiliar,

        [EnumMember]
        [ValueAttribute("4")]
        CorresponsabilidadLactante,

        [EnumMember]
        [ValueAttribute("5")]
        Violenciadegenero,

        [EnumMember]
        [ValueAttribute("6")]
        Nacimientohijoprematuro,

        [EnumMember]
        [ValueAttribute("7")]
        Cuidadodemenorporenfermedadgrave,

        [EnumMember]
        [ValueAttribute("8")]
        CuidadodemenorporenfermedadgraveOtrareduccion,

        [EnumMember]
        [ValueAttribute("9")]
        ReduccionJornadaParcialCovid19,

        [EnumMember]
        [ValueAttribute("10")]
        ReduccionJornadaTotalCovid19,

        [EnumMember]
        [ValueAttribute("93")]
        ReduccionJornadaParcialDana,

        [EnumMember]
        [ValueAttribute("94")]
        ReduccionJornadaTotalDana,
        /// <summary>
        /// Reduction on a progressive return after an IT leave; it has no filed code of its own.
        /// </summary>
        ConIntegracionOAplazamientoLaboralRP,
        /// <summary>
        /// These members and ConIntegracionOAplazamientoLaboralRP lack EnumMember, so they are
        /// outside the data contract that DataContractSerializer uses.
        /// ConIntegracionOAplazamientoLaboralRP gets 12 implicitly, so inserting a member above it
        /// would make it 13 and give it the same value as PorCuidadoDirecto.
        /// </summary>
        PorCuidadoDirecto = 13,
        Ordinario = 14,
        RD11_13 = 15,
        RD5_06_DiaDiario = 16,
        PorNacimientoDeHijo = 17,
        VentajasConciliacion = 18,
        RJEstatutaria8 = 19,
        FlexibilidadHoraria = 20,
        RJEstatutaria8PorCento = 21,
        RJEstatutariaExtraordianria = 22,
    }
}
