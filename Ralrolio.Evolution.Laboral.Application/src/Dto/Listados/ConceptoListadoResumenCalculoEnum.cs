/*
 * Names the 66 figures a calculation summary listing can report: gross and net totals, social
 * security and income tax deductions, contribution bases, employer costs, day and hour counts, and
 * other payroll deductions.
 */
using Ralrolio.Core.Application.Dto;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// As a data contract enum it is written by member name, so renaming a member breaks exchanged
    /// data even though its integer stays the same.
    /// </summary>
    [DataContract]
    public enum ConceptoListadoResumenCalculoEnum
    {
        /// <summary>
        /// Integers are implicit, starting at 0 here and rising by one, so inserting a member
        /// shifts every later value.
        /// </summary>
        [EnumMember] TotalBruto,
        [EnumMember] DescSSNomina,
        [EnumMember] DescSSFiniquito,
        [EnumMember] DescSSAtrasos,
        [EnumMember] DescSSLiquidaciones,
        [EnumMember] TotalDescLiquidaciones,
        [EnumMember] TotalDescIRPF,
        [EnumMember] TotalOtrosDesc,
        [EnumMember] PagosDeleg,
        [EnumMember] TotalNeto,
        [EnumMember] BaseSSNorm,
        [EnumMember] BaseATNorm,
        [EnumMember] BaseSSNormVac,
        [EnumMember] BaseAtNormVac,
        [EnumMember] BaseHorasExtra,
        [EnumMember] BaseHorasExtraEstruc,
        [EnumMember] ProrrPagasExtra,
        [EnumMember] BaseIRPFNomina,
        /// <summary>
        /// A percentage sits among the amounts, so consumers cannot assume every concept is a
        /// currency value.
        /// </summary>
        [EnumMember] PorcentajeIRPF,
        [EnumMember] SSEmpresaNomina,
        [EnumMember] SSEmpresaVacaciones,
        [EnumMember] SSEmpresaAtrasos,
        [EnumMember] SSEmpresaLiquidaciones,
        [EnumMember] CosteFLCFPHIB,
        [EnumMember] TotalIdemnINSS,
        [EnumMember] TotalBonif,
        [EnumMember] TotalFormac,
        [EnumMember] CosteTC1,
        [EnumMember] Recargo,
        [EnumMember] TotalCosteEmpresa,
        [EnumMember] CosteDiario,
        [EnumMember] CosteHoraDeveng,
        [EnumMember] BaseSolidaridad,
        /// <summary>
        /// Day counts start here, at value 33.
        /// </summary>
        [EnumMember] DiasCotizados,
        [EnumMember] DiasDevengados,
        [EnumMember] DiasTrabajadorLV,
        [EnumMember] DiasTrabajadosLS,
        [EnumMember] DiasSancion,
        [EnumMember] DiasAbstencion,
        [EnumMember] DiasHuelgaParcial,
        [EnumMember] DiasHuelgaTotal,
        [EnumMember] DiasVacacionesDisfrPeriodo,
        [EnumMember] DiasVacacionesNoDisfr,
        [EnumMember] DiasAsuntosPropios,
        [EnumMember] DiasExpedienteRegulEmpleo,
        [EnumMember] DiasPermisoNoRetribu,
        [EnumMember] DiasJornadasReales,
        [EnumMember] DiasInactividad,
        /// <summary>
        /// Hour counts start here, at value 48.
        /// </summary>
        [EnumMember] HorasCotizadas,
        [EnumMember] HorasDevengadas,
        [EnumMember] HorasExtraNormTipo1,
        [EnumMember] HorasExtraNormTipo2,
        [EnumMember] HorasExtraEstrucTipo1,
        [EnumMember] HorasExtraEstrucTipo2,
        [EnumMember] HorasNocturnas,
        [EnumMember] HorasFestivas,
        [EnumMember] HorasFestivasNocturnas,
        [EnumMember] HorasFormacionPresencial,
        [EnumMember] HorasFormacionDistancia,
        [EnumMember] HorasComplementarias,
        [EnumMember] HorasTutoria,
        [EnumMember] NumeroSemanas,
        /// <summary>
        /// Deductions close the list; OtrosDescuentos is 65, the highest value.
        /// </summary>
        [EnumMember] EmbargoTGSS,
        [EnumMember] AnticiposNomina,
        [EnumMember] PrestamosNomina,
        /// <summary>
        /// C# allows the trailing comma, and it adds no member.
        /// </summary>
        [EnumMember] OtrosDescuentos,
    }
}
