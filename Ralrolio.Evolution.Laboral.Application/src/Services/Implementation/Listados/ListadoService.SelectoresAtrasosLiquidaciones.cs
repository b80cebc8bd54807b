/*
 * Holds static one-argument selectors and predicates for the delay (Atraso) and settlement
 * (Liquidacion) listings, each shaped to serve as a LINQ key, projection or filter. The group
 * helpers split an IGrouping into its key and a list of its elements. The department helpers walk
 * from an item's record down to its work centre and collect department ids, and the worker and
 * centre helpers read ids off listing DTOs. The remaining predicates pick a payroll concept line
 * by an exact match on NombreCS, or a company contribution by its Codigo, and a few projections
 * then read the amount. None of them holds state, so their results depend only on the argument.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Copies the group's elements into a new list in the order the grouping yields them and
        /// drops the key. ClaveGrupoLiquidacion-style helpers read the key separately when a query
        /// needs both.
        /// </summary>
        private static List<Atraso> AtrasosDeGrupo(IGrouping<int, Atraso> x)
        {
            return x.ToList();
        }

        /// <summary>
        /// Walks Ficha, DatosIdentificacion and CentroTrabajo to the centre's departments and
        /// returns their ids. For example, a centre with departments 3 and 7 gives [3, 7], and a
        /// centre with no departments gives an empty list. ToList materialises the ids at call
        /// time. A null anywhere in the chain throws NullReferenceException.
        /// </summary>
        private static IEnumerable<int> DepartamentosDeAtraso(Atraso x)
        {
            return x.Ficha.DatosIdentificacion.CentroTrabajo.Departamentos.Select(y => y.Id).ToList();
        }

        /// <summary>
        /// Same body as the other IdTrabajador helpers in this file, so changing the worker key
        /// means changing each helper a query uses.
        /// </summary>
        private static int IdTrabajadorAtraso(TrabajadorListadoDto x)
        {
            return x.Id;
        }

        /// <summary>
        /// Returns the company's Centros as they are, with no copy and no null handling. Flattened
        /// over companies whose centres are [1, 2] and [5], it gives centres 1, 2 and 5.
        /// </summary>
        private static IEnumerable<CentroListadoDto> CentrosDeEmpresaAtraso(EmpresaLaboralListadoDto x)
        {
            return x.Centros;
        }

        private static int IdCentroAtraso(CentroListadoDto y)
        {
            return y.Id;
        }

        /// <summary>
        /// What the key stands for is fixed by the GroupBy that built the group, not here.
        /// </summary>
        private static int ClaveGrupoLiquidacion(IGrouping<int, Liquidacion> x)
        {
            return x.Key;
        }

        /// <summary>
        /// Like AtrasosDeGrupo: the elements go into a new list and the key is dropped.
        /// </summary>
        private static List<Liquidacion> LiquidacionesDeGrupo(IGrouping<int, Liquidacion> x)
        {
            return x.ToList();
        }

        /// <summary>
        /// Same walk from Ficha to the centre's department ids as DepartamentosDeAtraso, starting
        /// from a settlement instead.
        /// </summary>
        private static IEnumerable<int> DepartamentosDeLiquidacion(Liquidacion x)
        {
            return x.Ficha.DatosIdentificacion.CentroTrabajo.Departamentos.Select(y => y.Id).ToList();
        }

        private static int IdTrabajadorLiquidacion(TrabajadorListadoDto x)
        {
            return x.Id;
        }

        private static IEnumerable<CentroListadoDto> CentrosDeEmpresaLiquidacion(EmpresaLaboralListadoDto x)
        {
            return x.Centros;
        }

        private static int IdCentroLiquidacion(CentroListadoDto y)
        {
            return y.Id;
        }

        /// <summary>
        /// Identical to ClaveGrupoLiquidacion; both return the grouping key unchanged.
        /// </summary>
        private static int ClaveGrupoLiquidacionAcumulada(IGrouping<int, Liquidacion> x)
        {
            return x.Key;
        }

        private static List<Liquidacion> LiquidacionesDeGrupoAcumulada(IGrouping<int, Liquidacion> x)
        {
            return x.ToList();
        }

        /// <summary>
        /// Same department walk as DepartamentosDeLiquidacion, with the same null behaviour.
        /// </summary>
        private static IEnumerable<int> DepartamentosDeLiquidacionAcumulada(Liquidacion x)
        {
            return x.Ficha.DatosIdentificacion.CentroTrabajo.Departamentos.Select(y => y.Id).ToList();
        }

        private static int IdTrabajadorAtrasoDetalle(TrabajadorListadoDto x)
        {
            return x.Id;
        }

        private static int IdTrabajadorAtrasoResumen(TrabajadorListadoDto x)
        {
            return x.Id;
        }

        /// <summary>
        /// Hands back the Atrasos collection itself, so a caller sees later changes to it.
        /// </summary>
        private static IEnumerable<Atraso> AtrasosDeDatos(DatosAtraso x)
        {
            return x.Atrasos;
        }

        /// <summary>
        /// The start date serves as a key; comparing DateTime values orders the delays
        /// chronologically.
        /// </summary>
        private static DateTime FechaInicioAtraso(Atraso x)
        {
            return x.FechaInicio;
        }

        /// <summary>
        /// Same body as AtrasosDeDatos.
        /// </summary>
        private static IEnumerable<Atraso> AtrasosDeDatosOrden(DatosAtraso x)
        {
            return x.Atrasos;
        }

        private static DateTime FechaInicioAtrasoOrden(Atraso x)
        {
            return x.FechaInicio;
        }

        private static int IdTrabajadorLiquidacionDetalle(TrabajadorListadoDto x)
        {
            return x.Id;
        }

        /// <summary>
        /// Hands back the Liquidaciones collection itself rather than a copy.
        /// </summary>
        private static IEnumerable<Liquidacion> LiquidacionesDeDatos(DatosLiquidacion d)
        {
            return d.Liquidaciones;
        }

        /// <summary>
        /// Start date of a settlement, used as a DateTime key in the same way as FechaInicioAtraso.
        /// </summary>
        private static DateTime FechaInicioLiquidacion(Liquidacion x)
        {
            return x.FechaInicio;
        }

        private static IEnumerable<Liquidacion> LiquidacionesDeDatosOrden(DatosLiquidacion x)
        {
            return x.Liquidaciones;
        }

        private static DateTime FechaInicioLiquidacionOrden(Liquidacion x)
        {
            return x.FechaInicio;
        }

        private static int IdTrabajadorLiquidacionResumen(TrabajadorListadoDto x)
        {
            return x.Id;
        }

        private static int IdTrabajadorCoste(TrabajadorListadoDto x)
        {
            return x.Id;
        }

        private static int IdTrabajadorCosteVacaciones(TrabajadorListadoDto x)
        {
            return x.Id;
        }

        /// <summary>
        /// Matches concept lines by NombreCS using C# string ==, which is ordinal and
        /// case-sensitive. "Base Horas Extra" does not match, a null NombreCS gives false instead
        /// of throwing, and a null x throws. Every Es predicate below that tests NombreCS follows
        /// this rule.
        /// </summary>
        private static bool EsBaseHorasExtra<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "BASE HORAS EXTRA";
        }

        /// <summary>
        /// The full text "BASE HORAS EXTRA EXTR" is compared, so this predicate and
        /// EsBaseHorasExtra never accept the same line.
        /// </summary>
        private static bool EsBaseHorasExtraExtr<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "BASE HORAS EXTRA EXTR";
        }

        private static bool EsBaseSSNormalizada<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "BASE S.S. NORMALIZADA";
        }

        private static bool EsBaseATNormalizada<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "BASE A.T. NORMALIZADA";
        }

        /// <summary>
        /// The three trailing spaces are part of the compared text. A NombreCS trimmed to "PRORRATA
        /// PAGAS EXTRAS" is therefore not accepted.
        /// </summary>
        private static bool EsProrrataPagasExtras<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "PRORRATA PAGAS EXTRAS   ";
        }

        private static bool EsBaseIrpfNomina<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "BASE I.R.P.F. NOMINA";
        }

        /// <summary>
        /// Accented letters take part in the comparison, so "Seg. Social Empresa Nomina" written
        /// without the accent does not match. The same holds for the accented names below, while
        /// "Reduccion SEA" is matched without an accent.
        /// </summary>
        private static bool EsSegSocialEmpresaNomina<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Seg. Social Empresa Nómina";
        }

        private static bool EsCosteFlcConstruccion<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste FLC Construcción";
        }

        private static bool EsBonifReduccSegSocial<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Bonif. y Reducc. de la Seg. Social";
        }

        private static bool EsBonifGarantiaJuvenil<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Bonif. Garantía Juvenil";
        }

        private static bool EsReduccionSea<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Reduccion SEA";
        }

        /// <summary>
        /// EsBaseEre and EsBaseEreImporte test the same text, so any line one accepts the other
        /// accepts too.
        /// </summary>
        private static bool EsBaseEre<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Base ERE";
        }

        private static bool EsBaseEreImporte<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Base ERE";
        }

        /// <summary>
        /// Reads the ERE base from the payroll's BCCERE field rather than from a concept line,
        /// passing it through the Safe() extension to get a decimal.
        /// </summary>
        private static decimal BaseEreDeNomina<TMyDto>(Nomina x) where TMyDto : Sueldo
        {
            return x.BCCERE.Safe();
        }

        /// <summary>
        /// Same test as EsExoneracionEreImporte below; both accept exactly the lines named
        /// "Exoneración ERE".
        /// </summary>
        private static bool EsExoneracionEre<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Exoneración ERE";
        }
        private static bool EsExoneracionEreImporte<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Exoneración ERE";
        }

        /// <summary>
        /// The four Formación predicates each match a distinct name, so a line is accepted by at
        /// most one of them.
        /// </summary>
        private static bool EsFormacionPresencial<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Formación Presencial";
        }

        private static bool EsFormacionDistancia<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Formación a Distancia";
        }

        private static bool EsFormacionTutoria<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Formación Tutoría";
        }

        private static bool EsFormacionContinua<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Formación Continua";
        }

        /// <summary>
        /// Exact match on the upper-case "TOTAL COSTE EMPRESA"; a mixed-case name does not match.
        /// </summary>
        private static bool EsTotalCosteEmpresa<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "TOTAL COSTE EMPRESA";
        }

        private static bool EsCosteTc1<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste TC1";
        }

        /// <summary>
        /// The six EsCosteDiario predicates share the same test, so each selects the same lines.
        /// Changing the text in one leaves the other five unchanged.
        /// </summary>
        private static bool EsCosteDiario1<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiario2<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiario3<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiario4<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiario5<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiario6<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteHoraDevengada<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Hora Devengada";
        }

        /// <summary>
        /// The Resumen predicates test the same names as their detail counterparts above, so the
        /// summary and detail listings select the same concept lines.
        /// </summary>
        private static bool EsBaseHorasExtraResumen<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "BASE HORAS EXTRA";
        }

        private static bool EsBaseHorasExtraExtrResumen<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "BASE HORAS EXTRA EXTR";
        }

        private static bool EsBaseIrpfNominaResumen<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "BASE I.R.P.F. NOMINA";
        }

        private static bool EsSegSocialEmpresaNominaResumen<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Seg. Social Empresa Nómina";
        }

        private static bool EsTotalCosteEmpresaResumen<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "TOTAL COSTE EMPRESA";
        }

        /// <summary>
        /// Like EsCosteDiario1 to EsCosteDiario6, these six Resumen variants all accept the same
        /// "Coste Diario" lines.
        /// </summary>
        private static bool EsCosteDiarioResumen1<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiarioResumen2<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiarioResumen3<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiarioResumen4<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiarioResumen5<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiarioResumen6<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteHoraDevengadaResumen<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Hora Devengada";
        }

        /// <summary>
        /// This and the next holiday predicate reuse the plain overtime names with no holiday
        /// suffix.
        /// </summary>
        private static bool EsBaseHorasExtraVacaciones<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "BASE HORAS EXTRA";
        }

        private static bool EsBaseHorasExtraExtrVacaciones<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "BASE HORAS EXTRA EXTR";
        }

        /// <summary>
        /// Unlike EsBaseSSNormalizada, this predicate needs the " VAC." suffix, so each of the two
        /// accepts only its own lines.
        /// </summary>
        private static bool EsBaseSSNormalizadaVacaciones<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "BASE S.S. NORMALIZADA VAC.";
        }

        /// <summary>
        /// Codigo is compared with the text that 609.ToString() produces. A code stored as "0609"
        /// or with surrounding spaces is not matched.
        /// </summary>
        private static bool EsAportacionCodigo609<TMyDto>(ConceptoAportacionEmpresa y) where TMyDto : Sueldo
        {
            return y.Codigo == 609.ToString();
        }

        /// <summary>
        /// Returns Base without checking the code, so it yields the 609 base only after
        /// EsAportacionCodigo609 has filtered the contributions. Summed over 609 lines with bases
        /// 100 and 50, for example, it gives 150.
        /// </summary>
        private static decimal BaseAportacionCodigo609<TMyDto>(ConceptoAportacionEmpresa x) where TMyDto : Sueldo
        {
            return x.Base;
        }

        /// <summary>
        /// Needs the " VAC." suffix, unlike EsBaseATNormalizada, which matches the name without it.
        /// </summary>
        private static bool EsBaseATNormalizadaVacaciones<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "BASE A.T. NORMALIZADA VAC.";
        }

        /// <summary>
        /// Same text-form comparison as EsAportacionCodigo609, here against "610".
        /// </summary>
        private static bool EsAportacionCodigo610<TMyDto>(ConceptoAportacionEmpresa y) where TMyDto : Sueldo
        {
            return y.Codigo == 610.ToString();
        }

        /// <summary>
        /// Like BaseAportacionCodigo609, it reads Base with no code check, so it relies on
        /// EsAportacionCodigo610 filtering first.
        /// </summary>
        private static decimal BaseAportacionCodigo610<TMyDto>(ConceptoAportacionEmpresa x) where TMyDto : Sueldo
        {
            return x.Base;
        }

        private static bool EsBaseIrpfNominaVacaciones<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "BASE I.R.P.F. NOMINA";
        }

        /// <summary>
        /// Matches "Seg. Social Empresa Vacaciones", a different name from the "Seg. Social Empresa
        /// Nómina" that EsSegSocialEmpresaNomina accepts.
        /// </summary>
        private static bool EsSegSocialEmpresaVacaciones<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Seg. Social Empresa Vacaciones";
        }

        /// <summary>
        /// Uses the same name as EsBonifReduccSegSocial, so the holiday and payroll selections pick
        /// the same bonus lines.
        /// </summary>
        private static bool EsBonifReduccSegSocialVacaciones<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Bonif. y Reducc. de la Seg. Social";
        }

        private static bool EsBonifGarantiaJuvenilVacaciones<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Bonif. Garantía Juvenil";
        }

        private static bool EsReduccionSeaVacaciones<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Reduccion SEA";
        }

        /// <summary>
        /// Same exact text as EsTotalCosteEmpresa and EsTotalCosteEmpresaResumen.
        /// </summary>
        private static bool EsTotalCosteEmpresaVacaciones<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "TOTAL COSTE EMPRESA";
        }

        private static bool EsCosteTc1Vacaciones<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste TC1";
        }

        /// <summary>
        /// The five holiday Coste Diario predicates share one test and select the same lines as the
        /// detail and Resumen variants.
        /// </summary>
        private static bool EsCosteDiarioVacaciones1<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiarioVacaciones2<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiarioVacaciones3<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiarioVacaciones4<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Diario";
        }

        private static bool EsCosteDiarioVacaciones5<TMyDto>(ConceptoDetalleNomina x) where TMyDto : Sueldo
        {
            return x.NombreCS == "Coste Diario";
        }
    }
}
