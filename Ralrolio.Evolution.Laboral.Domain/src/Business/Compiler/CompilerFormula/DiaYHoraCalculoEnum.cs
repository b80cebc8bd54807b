/*
 * Lists the day and hour quantities a payroll formula can ask for. The day members cover
 * contributed, accrued, weekday, holiday, leave and sick-leave days, and the theoretical days of
 * each extra pay. The hour members cover overtime, night, holiday, complementary and training
 * hours. No EnumMember sets a Value, so the data-contract serializer writes each member by its
 * name. The integer values are implicit and count up from zero in declaration order.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Compiler.CompilerFormula
{
    [DataContract]
    public enum DiaYHoraCalculoEnum
    {
        /// <summary>
        /// DiasCotizacionEnAlta has value 0, which is also default(DiaYHoraCalculoEnum), so an
        /// unassigned field of this type reads as this member.
        /// </summary>
        [EnumMember]
        DiasCotizacionEnAlta,
        [EnumMember]
        DiasCotizacionPorIT,
        [EnumMember]
        DiasDevengados,
        [EnumMember]
        DiasDeLunesAViernes,
        [EnumMember]
        DiasDeLunesASabado,
        [EnumMember]
        DiasDeVacaciones,
        [EnumMember]
        DiasDeFestivos,
        [EnumMember]
        Domingos,
        [EnumMember]
        DiasDeHuelga,
        [EnumMember]
        DiasDeSancion,
        [EnumMember]
        DiasDeAbsentismo,
        [EnumMember]
        DiasDeAsuntosPropios,
        [EnumMember]
        DiasPermisoNoRetribuido,
        [EnumMember]
        DiasPermisoRetribuido,
        [EnumMember]
        DiasDeERE,
        [EnumMember]
        DiasJornadasReales,
        [EnumMember]
        DiasPeriodoSegunTarifa,
        [EnumMember]
        DiasNaturalesDelPeriodo,
        [EnumMember]
        DiasDeEnfermedad,
        [EnumMember]
        DiasDeAccidente,
        [EnumMember]
        DiasDeMaternidad,
        [EnumMember]
        DiasDeRiesgoEmbarazo,
        [EnumMember]
        DiasTeoricosDePagaDeVerano,
        [EnumMember]
        DiasTeoricosDePagaDeNavidad,
        [EnumMember]
        DiasTeoricosPagaExtra1,
        [EnumMember]
        DiasTeoricosPagaExtra2,
        [EnumMember]
        DiasTeoricosPagaExtra3,
        [EnumMember]
        DiasTeoricosPagaExtra4,
        [EnumMember]
        DiasTeoricosPagaExtra5,
        [EnumMember]
        HorasComplementarias,
        [EnumMember]
        HorasDevengadas,
        [EnumMember]
        HorasExtrasNormalesTipo1,
        [EnumMember]
        HorasExtrasNormalesTipo2,
        [EnumMember]
        HorasExtrasEstructuralesTipo1,
        [EnumMember]
        HorasExtrasEstructuralesTipo2,
        [EnumMember]
        HorasFestivas,
        [EnumMember]
        HorasFestivasNocturnas,
        [EnumMember]
        HorasNocturnas,
        [EnumMember]
        NumeroDeSemanas,
        [EnumMember]
        HorasFormacionPresencial,
        [EnumMember]
        HorasFormacionDistancia,
        [EnumMember]
        HorasTutoria,
        [EnumMember]
        HorasComplementariasFestivas,
        [EnumMember]
        HorasComplementariasFestivasNocturnas,
        /// <summary>
        /// DiasAnualesSegunTarifa is the last of 45 members, with value 44. Adding new members
        /// after it leaves every existing value unchanged. Inserting one above, for example before
        /// NumeroDeSemanas (38), would raise that member and each one after it by one.
        /// </summary>
        [EnumMember]
        DiasAnualesSegunTarifa
    }
}
