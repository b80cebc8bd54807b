/*
 * Builds, merges and rounds Tramo objects. The CrearTramo overloads fill a new Tramo from explicit
 * values, rounding bases with Redondear and hours with RedondearCeiling. UnificarTramo and
 * RefundirTramo each sum two tramos into a new one. They take start dates, types and Sueldo from
 * the first and the end date from the second. RefundirTramos groups a list by worker, sorts it by
 * start date and merges adjacent compatible pairs, re-running itself on the result after each
 * merge. RedondearBases rounds the five base fields of an existing list in place, since the merge
 * methods never round them.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Tramos
{
    /// <summary>
    /// Holds only static methods and keeps no state, so calls can be made in any order.
    /// </summary>
    public class TramosFactory
    {
        // Crear tramo.
        public static Tramo CrearTramoDeAlta(Centro centro, DateTime fechaInicio, DateTime fechafin, decimal dias, decimal diasCotizados,
            decimal bcc, decimal bcp, decimal? baseDesempleoPluriempleo, decimal? baseFogasaPluriempleo, decimal? baseFormacionProfesionalPluriempleo, DateTime fechaInicioPeriodoDevengo, DateTime fechaFinPeriodoDevengo,
            decimal baseHorasExtras, decimal baseHorasExtraEstructurales, decimal baseHorasComplementarias, decimal horasComplementarias, bool redondear = true)
        {
            // Fixes the liquidation type to L00 and the tramo type to Alta, and passes 0 for horas
            // and porcentajeTrabajadoTotal. Because 0 has a value, the created tramo gets Horas =
            // 0 after ceiling rounding, never null. TipoTramoParcial and the three solidarity
            // contributions keep their defaults of null and 0.
            var tramoAlta = CrearTramo(centro, fechaInicio, fechafin, dias, diasCotizados, bcc, bcp, baseDesempleoPluriempleo, baseFogasaPluriempleo, baseFormacionProfesionalPluriempleo,
                TipoLiquidacionEnum.L00, TipoTramoEnum.Alta, fechaInicioPeriodoDevengo, fechaFinPeriodoDevengo, 0, 0, baseHorasExtras, baseHorasExtraEstructurales, baseHorasComplementarias, horasComplementarias, redondear);
            return tramoAlta;
        }

        /// <summary>
        /// Takes horas as an optional non-nullable value placed after the dates and moves it behind
        /// diasCotizados for the overload below. Tramos built through this path therefore never
        /// have a null Horas.
        /// </summary>
        public static Tramo CrearTramo(Centro centro, DateTime fechaInicio, DateTime fechafin, decimal? dias, decimal? diasCotizados,
            decimal? bcc, decimal? bcp, decimal? baseDesempleoPluriempleo, decimal? baseFogasaPluriempleo, decimal? baseFormacionProfesionalPluriempleo,
            TipoLiquidacionEnum tipoLiquidacion, TipoTramoEnum tipo, DateTime fechaInicioPeriodoDevengo, DateTime fechaFinPeriodoDevengo, decimal horas = 0, decimal porcentajeTrabajadoTotal = 0,
            decimal baseHorasExtras = 0, decimal baseHorasExtraEstructurales = 0, decimal baseHorasComplementarias = 0, decimal horasComplementarias = 0, bool redondear = true, TipoTramoEnum? tipoTramoParcial = null,
            decimal cotAdicSolTramo1 = 0, decimal cotAdicSolTramo2 = 0, decimal cotAdicSolTramo3 = 0)
        {
            return CrearTramo(centro, fechaInicio, fechafin, dias, diasCotizados, horas, bcc, bcp, baseDesempleoPluriempleo, baseFogasaPluriempleo, baseFormacionProfesionalPluriempleo,
                tipoLiquidacion, tipo, fechaInicioPeriodoDevengo, fechaFinPeriodoDevengo, porcentajeTrabajadoTotal, baseHorasExtras, baseHorasExtraEstructurales, baseHorasComplementarias, horasComplementarias, redondear, tipoTramoParcial,
                cotAdicSolTramo1, cotAdicSolTramo2, cotAdicSolTramo3);
        }

        public static Tramo CrearTramo(Centro centro, DateTime fechaInicio, DateTime fechafin, decimal? dias, decimal? diasCotizados, decimal? horas,
            decimal? bcc, decimal? bcp, decimal? baseDesempleoPluriempleo, decimal? baseFogasaPluriempleo, decimal? baseFormacionProfesionalPluriempleo,
            TipoLiquidacionEnum tipoLiquidacion, TipoTramoEnum tipo, DateTime fechaInicioPeriodoDevengo, DateTime fechaFinPeriodoDevengo,
            decimal porcentajeTrabajadoTotal = 0, decimal baseHorasExtras = 0, decimal baseHorasExtraEstructurales = 0, decimal baseHorasComplementarias = 0, decimal horasComplementarias = 0,
            bool redondear = true, TipoTramoEnum? tipoTramoParcial = null, decimal cotAdicSolTramo1 = 0, decimal cotAdicSolTramo2 = 0, decimal cotAdicSolTramo3 = 0)
        {
            // The tramo always starts in state Pendiente, whatever type or liquidation is passed.
            var tramo = new Tramo();

            tramo.InicioPeriodoDevengo = fechaInicioPeriodoDevengo;
            tramo.FinPeriodoDevengo = fechaFinPeriodoDevengo;
            tramo.FechaInicio = fechaInicio;
            tramo.FechaFin = fechafin;
            // The redondear flag only affects BCC and BCP. The three pluriempleo bases below are
            // always rounded. A null base stays null instead of becoming 0.
            tramo.BCC = bcc.HasValue ? (redondear ? bcc.Value.Redondear() : bcc.Value) : bcc;
            tramo.BCP = bcp.HasValue ? (redondear ? bcp.Value.Redondear() : bcp.Value) : bcp;
            tramo.BaseDesempleoPluriempleo = baseDesempleoPluriempleo.HasValue ? baseDesempleoPluriempleo.Value.Redondear() : baseDesempleoPluriempleo;
            tramo.BaseFOGASAPluriempleo = baseFogasaPluriempleo.HasValue ? baseFogasaPluriempleo.Value.Redondear() : baseFogasaPluriempleo;
            tramo.BaseFormacionProfesionalPluriempleo = baseFormacionProfesionalPluriempleo.HasValue ? baseFormacionProfesionalPluriempleo.Value.Redondear() : baseFormacionProfesionalPluriempleo;
            tramo.TipoLiquidacion = tipoLiquidacion;
            tramo.Estado = EstadoTramo.Pendiente;
            tramo.TipoTramo = tipo;
            // Day counts are stored exactly as given, with no rounding.
            tramo.Dias = dias;
            tramo.DiasCotizados = diasCotizados;
            // Hours are rounded with RedondearCeiling, while bases use Redondear. A null horas
            // stays null.
            tramo.Horas = horas.HasValue ? horas.Value.RedondearCeiling() : horas;
            tramo.PorcentajeTrabajado = porcentajeTrabajadoTotal;

            // The overtime and complementary-hour bases are stored unrounded, unlike BCC and BCP.
            tramo.BaseHorasExtra = baseHorasExtras;
            tramo.BaseHorasExtraEstructurales = baseHorasExtraEstructurales;
            tramo.BaseHorasComplementarias = baseHorasComplementarias;
            // HorasComplementarias is non-nullable here, so it is always ceiling-rounded,
            // including the default 0.
            tramo.HorasComplementarias = horasComplementarias.RedondearCeiling();
            tramo.TipoTramoParcial = tipoTramoParcial;

            tramo.CotizacionAdicionalSolidaridadTramo1 = cotAdicSolTramo1;
            tramo.CotizacionAdicionalSolidaridadTramo2 = cotAdicSolTramo2;
            tramo.CotizacionAdicionalSolidaridadTramo3 = cotAdicSolTramo3;

            return tramo;
        }


        /// <summary>
        /// Returns a Tramo with only its own default values. No state, type or dates are set here.
        /// </summary>
        public static Tramo CrearTramo()
        {
            return new Tramo();
        }

        // Unificar tramos.
        internal static Tramo UnificarTramo(Tramo tramo1, Tramo tramo2)
        {
            // Neither tramo is modified. The result is a new object, and nothing checks that the
            // two tramos are consecutive, of the same type or of the same worker.
            var tramo = new Tramo();

            // Both accrual dates and the start date come from tramo1 and only the end date from
            // tramo2, so callers pass the earlier tramo first.
            tramo.InicioPeriodoDevengo = tramo1.InicioPeriodoDevengo;
            tramo.FinPeriodoDevengo = tramo1.FinPeriodoDevengo;
            tramo.FechaInicio = tramo1.FechaInicio;
            tramo.FechaFin = tramo2.FechaFin;

            // BASES
            tramo.BCC = tramo1.BCC == null ? tramo2.BCC : (tramo1.BCC.Value + (tramo2.BCC == null ? 0 : tramo2.BCC.Value));
            // Each base follows one rule: if tramo1's value is null, tramo2's value is taken as is
            // (possibly null); otherwise tramo2's null counts as 0. For example, 100 + null gives
            // 100, null + 50 gives 50, and null + null stays null. The sums are not rounded here.
            tramo.BCP = tramo1.BCP == null ? tramo2.BCP : (tramo1.BCP.Value + (tramo2.BCP == null ? 0 : tramo2.BCP.Value));
            tramo.BaseDesempleoPluriempleo = tramo1.BaseDesempleoPluriempleo == null ? tramo2.BaseDesempleoPluriempleo : (tramo1.BaseDesempleoPluriempleo.Value + (tramo2.BaseDesempleoPluriempleo == null ? 0 : tramo2.BaseDesempleoPluriempleo.Value));
            tramo.BaseFOGASAPluriempleo = tramo1.BaseFOGASAPluriempleo == null ? tramo2.BaseFOGASAPluriempleo : (tramo1.BaseFOGASAPluriempleo.Value + (tramo2.BaseFOGASAPluriempleo == null ? 0 : tramo2.BaseFOGASAPluriempleo.Value));
            tramo.BaseFormacionProfesionalPluriempleo = tramo1.BaseFormacionProfesionalPluriempleo == null ? tramo2.BaseFormacionProfesionalPluriempleo : (tramo1.BaseFormacionProfesionalPluriempleo.Value + (tramo2.BaseFormacionProfesionalPluriempleo == null ? 0 : tramo2.BaseFormacionProfesionalPluriempleo.Value));
            
            tramo.TipoLiquidacion = tramo1.TipoLiquidacion;
            tramo.Estado = EstadoTramo.Pendiente;
            tramo.TipoTramo = tramo1.TipoTramo;

            //Dias, Horas y Tiempo Trabajando
            tramo.Dias = tramo1.Dias + tramo2.Dias;
            // Days use plain nullable addition, so if either side's Dias or DiasCotizados is null,
            // the result is null. RefundirTramo goes through Safe() instead.
            tramo.DiasCotizados = tramo1.DiasCotizados + tramo2.DiasCotizados;
            // Each side is ceiling-rounded before adding, so the result is the sum of two rounded
            // values rather than the rounding of a sum.
            tramo.Horas = tramo1.Horas.Safe().RedondearCeiling() + tramo2.Horas.Safe().RedondearCeiling();
            // Percentages are added, so two halves of 40 and 60 give 100.
            tramo.PorcentajeTrabajado = tramo1.PorcentajeTrabajado + tramo2.PorcentajeTrabajado;

            //Horas Extras
            tramo.BaseHorasExtra = tramo1.BaseHorasExtra + tramo2.BaseHorasExtra;
            tramo.BaseHorasExtraEstructurales = tramo1.BaseHorasExtraEstructurales + tramo2.BaseHorasExtraEstructurales;
            tramo.BaseHorasComplementarias = tramo1.BaseHorasComplementarias + tramo2.BaseHorasComplementarias;
            tramo.HorasComplementarias = tramo1.HorasComplementarias.Safe().RedondearCeiling() + tramo2.HorasComplementarias.Safe().RedondearCeiling();

            // HorasTiempoParcial is summed here even though CrearTramo never sets it.
            tramo.HorasTiempoParcial = tramo1.HorasTiempoParcial.Safe().RedondearCeiling() + tramo2.HorasTiempoParcial.Safe().RedondearCeiling();

            //Días INSS
            tramo.PrestacionINSSAccidente = tramo1.PrestacionINSSAccidente.Safe() + tramo2.PrestacionINSSAccidente.Safe();
            tramo.PrestacionINSSEnfermedad = tramo1.PrestacionINSSEnfermedad.Safe() + tramo2.PrestacionINSSEnfermedad.Safe();

            // Cotizaciones adicionales
            tramo.CotizacionAdicionalSolidaridadTramo1 = tramo1.CotizacionAdicionalSolidaridadTramo1 + tramo2.CotizacionAdicionalSolidaridadTramo1;
            tramo.CotizacionAdicionalSolidaridadTramo2 = tramo1.CotizacionAdicionalSolidaridadTramo2 + tramo2.CotizacionAdicionalSolidaridadTramo2;
            tramo.CotizacionAdicionalSolidaridadTramo3 = tramo1.CotizacionAdicionalSolidaridadTramo3 + tramo2.CotizacionAdicionalSolidaridadTramo3;

            // The merged tramo takes tramo1's Sueldo. Anything that later groups by
            // Sueldo.Trabajador, such as RefundirTramos, treats it as tramo1's worker.
            tramo.WithSueldo(tramo1.Sueldo);

            return tramo;
        }

        /// <summary>
        /// A null list yields an empty list. Every Tramo must have a Sueldo with a Trabajador,
        /// which is read for grouping. The flags travel unchanged into every recursive pass.
        /// </summary>
        internal static List<Tramo> RefundirTramos(IList<Tramo> tramos, bool refundidoForzado = false, bool unificar = false, bool esL03 = false, bool esFicheroBases = false)
        {
            // One list is shared by all worker groups. Tramos of workers already processed stay in
            // it and are regrouped by any recursive pass.
            var result = new List<Tramo>();
            // Agrupamos los tramos por trabajador.
            if (tramos != null)
            {
                // Grouping uses the Trabajador object's equality, so tramos only merge with tramos
                // of the same worker.
                var tramosPorTrabajador = tramos.GroupBy(x => x.Sueldo.Trabajador).ToList();
                foreach (var grupoTramosTammpo in tramosPorTrabajador)
                {
                    // Sorting by start date makes index i and i + 1 neighbours in time, which the
                    // consecutive check relies on.
                    var tramosPeriodo = grupoTramosTammpo.ToList().OrderBy(x => x.FechaInicio).ToList();

                    for (var i = 0; i < tramosPeriodo.Count; i++)
                    {
                        // A pair is only considered when liquidation type, tramo type and partial
                        // type all match. The next check compares only the Month property of the
                        // two start dates.
                        if (i + 1 < tramosPeriodo.Count && tramosPeriodo[i].TipoLiquidacion == tramosPeriodo[i + 1].TipoLiquidacion && tramosPeriodo[i].TipoTramo == tramosPeriodo[i + 1].TipoTramo && tramosPeriodo[i].TipoTramoParcial == tramosPeriodo[i + 1].TipoTramoParcial)
                        {
                            //Mismo mes natural.
                            if (tramosPeriodo[i].FechaInicio.Month == tramosPeriodo[i + 1].FechaInicio.Month)
                            {
                                //Consecutivos.
                                if ((tramosPeriodo[i].FechaFin.AddDays(1).StartOfDay() == tramosPeriodo[i + 1].FechaInicio.StartOfDay()) &&
                                    (refundidoForzado || (EsFactibleUnificarFicheroBases(esFicheroBases, tramosPeriodo[i], tramosPeriodo[i + 1]) && tramosPeriodo[i].TipoTramo == tramosPeriodo[i + 1].TipoTramo && tramosPeriodo[i].TipoTramo == TipoTramoEnum.EnfermedadEmpresa ||
                                                        (tramosPeriodo[i].Sueldo.Ficha.Id != tramosPeriodo[i + 1].Sueldo.Ficha.Id && tramosPeriodo[i].Sueldo.Ficha.DatosContrato.RefundirTramoCreta && tramosPeriodo[i + 1].Sueldo.Ficha.DatosContrato.RefundirTramoCreta)))
                                    || (unificar && tramosPeriodo[i].FechaInicio == tramosPeriodo[i + 1].FechaInicio && tramosPeriodo[i].FechaFin == tramosPeriodo[i + 1].FechaFin))
                                {
                                    // After a merge, the merged tramo and all remaining tramos of
                                    // the worker go into result, i skips past them, and the whole
                                    // result is passed through RefundirTramos again. This lets a
                                    // chain of three or more consecutive tramos collapse one pair
                                    // per pass. The recursive call keeps the same esFicheroBases
                                    // value.
                                    var refundido = RefundirTramo(tramosPeriodo[i], tramosPeriodo[i + 1], esL03);
                                    // The pair reaches this line in two cases. The first is when
                                    // it is consecutive (end + 1 day equals the next start,
                                    // compared by StartOfDay) and one of three conditions holds:
                                    // refundidoForzado, both EnfermedadEmpresa with
                                    // EsFactibleUnificarFicheroBases true, or different Ficha ids
                                    // with RefundirTramoCreta on both. The second is when unificar
                                    // is set and start and end dates are identical. For example,
                                    // EnfermedadEmpresa tramos from 1 to 15 and 16 to 31 are
                                    // consecutive, since 15 + 1 = 16.
                                    result.Add(refundido);
                                    // Remaining tramos after the merged pair are copied unchanged.
                                    // Tramos before i were already added by earlier iterations.
                                    if (i + 2 < tramosPeriodo.Count)
                                    {
                                        for (var j = i + 2; j < tramosPeriodo.Count; j++)
                                        {
                                            result.Add(tramosPeriodo[j]);
                                            // Leaves i on the last index, so the increment below
                                            // plus the loop's own increment push it past Count and
                                            // the loop ends. For example, with four tramos merged
                                            // at i = 0, i becomes 3, then 4, then 5.
                                            i = j;
                                        }
                                    }
                                    // With no tramos after the pair, this increment plus the
                                    // loop's increment step over i + 1, which is already inside
                                    // the merged tramo.
                                    i++;

                                    // Each merge shrinks the list by one. Recursion stops once a
                                    // pass finds no pair to merge, so n tramos need at most n - 1
                                    // nested calls.
                                    result = RefundirTramos(result, refundidoForzado, unificar, esL03, esFicheroBases);

                                    continue;
                                }
                            }
                        }

                        // Contains uses Tramo's equality and stops a tramo already present in
                        // result from being added a second time.
                        if (!result.Contains(tramosPeriodo[i]))
                        {
                            result.Add(tramosPeriodo[i]);
                        }
                    }
                } // Ordenamos los tramos por fecha de inicio.
                // Orders only by month number. LINQ's OrderBy is stable, so tramos in the same
                // month keep their order in result, and different workers' tramos interleave.
                return result.OrderBy(x => x.FechaInicio.Month).ToList();
            }

            return result;
        }

        /// <summary>
        /// Restricts only the EnfermedadEmpresa merge case in RefundirTramos, not the forced or
        /// RefundirTramoCreta cases.
        /// </summary>
        private static bool EsFactibleUnificarFicheroBases(bool esFicheroBases, Tramo tramo1, Tramo tramo2)
        {
            // Outside a bases file this always returns true. Otherwise both tramos need the same
            // contract Codigo and the same CoeficienteTiempoParcial. Two fichas without a contract
            // compare null with null and count as equal.
            return esFicheroBases ? tramo1.Sueldo.Ficha.DatosContrato.Contrato?.Codigo == tramo2.Sueldo.Ficha.DatosContrato.Contrato?.Codigo
            && tramo1.Sueldo.Ficha.DatosContrato.CoeficienteTiempoParcial == tramo2.Sueldo.Ficha.DatosContrato.CoeficienteTiempoParcial : true;
        }

        /// <summary>
        /// Unlike UnificarTramo, this also copies FechaControl and Motivo and sums the partial-time
        /// fields and Bonificacion. Every sum goes through Safe(), and nothing is rounded here, not
        /// even hours.
        /// </summary>
        private static Tramo RefundirTramo(Tramo t1, Tramo t2, bool esL03 = false)
        {
            var refundido = new Tramo();
            refundido.InicioPeriodoDevengo = t1.InicioPeriodoDevengo;
            refundido.FinPeriodoDevengo = t1.FinPeriodoDevengo;
            refundido.FechaInicio = t1.FechaInicio;
            refundido.FechaFin = t2.FechaFin;
            refundido.FechaControl = t1.FechaControl;
            refundido.Motivo = t1.Motivo;
            //Dias, Horas y Tiempo Trabajando
            refundido.Dias = t1.Dias.Safe() + t2.Dias.Safe();
            refundido.DiasCotizados = t1.DiasCotizados.Safe() + t2.DiasCotizados.Safe();
            // In L03 mode each hour field keeps only t1's value instead of the sum. Horas and
            // HorasTutoria pass through Safe(), while HorasTiempoParcial, HorasFormacion and
            // HorasFormacionDistancia are copied as they are.
            refundido.Horas = esL03 ? t1.Horas.Safe() : t1.Horas.Safe() + t2.Horas.Safe();
            refundido.HorasTiempoParcial = esL03 ? t1.HorasTiempoParcial : t1.HorasTiempoParcial.Safe() + t2.HorasTiempoParcial.Safe();
            refundido.HorasTutoria = esL03 ? t1.HorasTutoria.Safe() : t1.HorasTutoria.Safe() + t2.HorasTutoria.Safe();
            refundido.HorasFormacion = esL03 ? t1.HorasFormacion : t1.HorasFormacion.Safe() + t2.HorasFormacion.Safe();
            refundido.HorasFormacionDistancia = esL03 ? t1.HorasFormacionDistancia : t1.HorasFormacionDistancia.Safe() + t2.HorasFormacionDistancia.Safe();

            refundido.BaseDesempleoPluriempleo = t1.BaseDesempleoPluriempleo.Safe() + t2.BaseDesempleoPluriempleo.Safe();
            refundido.BaseFOGASAPluriempleo = t1.BaseFOGASAPluriempleo.Safe() + t2.BaseFOGASAPluriempleo.Safe();
            refundido.BaseFormacionProfesionalPluriempleo = t1.BaseFormacionProfesionalPluriempleo.Safe() + t2.BaseFormacionProfesionalPluriempleo.Safe();

            refundido.BaseDesempleoPluriempleoParcial = t1.BaseDesempleoPluriempleoParcial.Safe() + t2.BaseDesempleoPluriempleoParcial.Safe();
            refundido.BaseFOGASAPluriempleoParcial = t1.BaseFOGASAPluriempleoParcial.Safe() + t2.BaseFOGASAPluriempleoParcial.Safe();
            refundido.BaseFormacionProfesionalPluriempleoParcial = t1.BaseFormacionProfesionalPluriempleoParcial.Safe() + t2.BaseFormacionProfesionalPluriempleoParcial.Safe();

            refundido.Bonificacion = t1.Bonificacion.Safe() + t2.Bonificacion.Safe();

            refundido.TipoTramo = t1.TipoTramo;
            refundido.TipoTramoParcial = t1.TipoTramoParcial;
            refundido.TipoLiquidacion = t1.TipoLiquidacion;
            refundido.Estado = EstadoTramo.Pendiente;

            refundido.BCC = t1.BCC.Safe() + t2.BCC.Safe();
            refundido.BCP = t1.BCP.Safe() + t2.BCP.Safe();

            refundido.DiasCotizadosParcialTrabajado = t1.DiasCotizadosParcialTrabajado.Safe() + t2.DiasCotizadosParcialTrabajado.Safe();
            refundido.DiasCotizadosParcial = t1.DiasCotizadosParcial.Safe() + t2.DiasCotizadosParcial.Safe();
            refundido.BCCParcial = t1.BCCParcial.Safe() + t2.BCCParcial.Safe();
            refundido.BCPParcial = t1.BCPParcial.Safe() + t2.BCPParcial.Safe();
            // The ERE coefficient is not additive, so t1's value is kept.
            refundido.CoeficienteEREParcial = t1.CoeficienteEREParcial;

            refundido.BaseHorasExtra = t1.BaseHorasExtra.Safe() + t2.BaseHorasExtra.Safe();
            refundido.BaseHorasExtraEstructurales = t1.BaseHorasExtraEstructurales.Safe() + t2.BaseHorasExtraEstructurales.Safe();

            //Días INSS
            refundido.PrestacionINSSEnfermedad = t1.PrestacionINSSEnfermedad.Safe() + t2.PrestacionINSSEnfermedad.Safe();
            refundido.PrestacionINSSAccidente = t1.PrestacionINSSAccidente.Safe() + t2.PrestacionINSSAccidente.Safe();

            refundido.HorasComplementarias = t1.HorasComplementarias.Safe() + t2.HorasComplementarias.Safe();
            refundido.BaseHorasComplementarias = t1.BaseHorasComplementarias.Safe() + t2.BaseHorasComplementarias.Safe();

            // Percentages add up, as in UnificarTramo, so 30 + 70 gives 100.
            refundido.PorcentajeTrabajado = t1.PorcentajeTrabajado + t2.PorcentajeTrabajado;

            refundido.CotizacionAdicionalSolidaridadTramo1 = t1.CotizacionAdicionalSolidaridadTramo1 + t2.CotizacionAdicionalSolidaridadTramo1;
            refundido.CotizacionAdicionalSolidaridadTramo2 = t1.CotizacionAdicionalSolidaridadTramo2 + t2.CotizacionAdicionalSolidaridadTramo2;
            refundido.CotizacionAdicionalSolidaridadTramo3 = t1.CotizacionAdicionalSolidaridadTramo3 + t2.CotizacionAdicionalSolidaridadTramo3;

            // The result belongs to t1's Sueldo and Ficha, even when RefundirTramos merged tramos
            // from two different fichas.
            refundido.WithSueldo(t1.Sueldo);

            return refundido;
        }
		/// <summary>
		/// Changes the given tramos in place and returns nothing. The five bases summed unrounded
		/// by the merge methods are rounded with Redondear. Nulls stay null, and BCC and BCP are
		/// rounded here regardless of any redondear flag used at creation.
		/// </summary>
		internal static void RedondearBases(List<Tramo> result)
		{
			foreach (var tramo in result)
			{
                // An empty list leaves the loop without changes. Other fields, such as the hour
                // bases, are not touched.
                tramo.BCC = tramo.BCC.HasValue ? tramo.BCC.Value.Redondear() : tramo.BCC;
                tramo.BCP = tramo.BCP.HasValue ? tramo.BCP.Value.Redondear() : tramo.BCP;
                tramo.BaseDesempleoPluriempleo = tramo.BaseDesempleoPluriempleo.HasValue ? tramo.BaseDesempleoPluriempleo.Value.Redondear() : tramo.BaseDesempleoPluriempleo;
				tramo.BaseFOGASAPluriempleo = tramo.BaseFOGASAPluriempleo.HasValue ? tramo.BaseFOGASAPluriempleo.Value.Redondear() : tramo.BaseFOGASAPluriempleo;
				tramo.BaseFormacionProfesionalPluriempleo = tramo.BaseFormacionProfesionalPluriempleo.HasValue ? tramo.BaseFormacionProfesionalPluriempleo.Value.Redondear() : tramo.BaseFormacionProfesionalPluriempleo;
			}
		}
	}
}
