/*
 * Computes the daily regulatory bases for an incapacity leave, for both professional and common
 * contingencies, from the payslips that precede the start of the leave. Each calculation first
 * checks the worker's record from before any hours reduction. Full-time and agrarian cases divide
 * summed bases by contributed days, optionally scaled by a part-time coefficient, while other
 * part-time cases divide by natural days of the computed months. Fixed values carried on the
 * period variation take precedence over computed ones, and professional bases get a per-day
 * overtime average added on top. CalcularMediaBDG chains these steps as successive fallbacks,
 * ending in a simulated payslip whose per-day bases are cached on the instance.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        /// <summary>
        /// Professional-contingency daily base for a leave, using the month count from
        /// GetNumMesesNominasAnterioresAlInicioDeLaBaja. Overtime is taken out of the summed base
        /// and added back as a per-day average over a separate 12-month window, so the main average
        /// and the overtime average cover different periods. Returns 0 when there are no prior
        /// payslips or when every contributed day was already an incapacity day.
        /// </summary>
        private decimal GetBRDCP(VariacionPeriodoIT variacion)
        {
            // This record, not the current Ficha, picks the branch and the month count. The
            // clamping checks further down read the current Ficha instead.
            var ficha = GetFichaAntesReduccionJornada();

            var nominasMeses = GetNumMesesNominasAnterioresAlInicioDeLaBaja(ficha);

            decimal resultado = 0;

            // Full-time or agrarian branch, which divides by contributed days. Every other case
            // falls through to the part-time branch after this block, which divides by natural
            // days.
            if (!ficha.EsCalculoTiempoParcial || EsCalculoNominaRegimenAgrario)
            {
                var nominas = ObtenerNominasAnterioresAlInicioDeLaBaja(variacion, nominasMeses);

                if (!nominas.Any())
                {
                    return 0;
                }

                decimal baseCotizacionContingenciasProfesionales = 0;
                decimal diasCotizados = 0;
                var baseHorasExtra = nominas.Sum(x => x.DatosCalculoNomina.BaseHorasExtra);
                var coeficienteTiempoParcial = 1M;

                if (AplicaReduccionJornadaConCoeficiente())
                {
                    // Scales bases earned under a reduced schedule back to the initial schedule,
                    // and a missing value on either side counts as 1000. Example: an initial value
                    // of 1000 and a current value of 500 give a factor of 2.
                    coeficienteTiempoParcial = (Ficha.DatosContrato.DatosContratoAfiliacion.CoeficienteTiempoParcialInicial ?? 1000) / (Ficha.DatosContrato.CoeficienteTiempoParcial ?? 1000);
                }

                // Overtime is subtracted after scaling, so the coefficient never multiplies it. It
                // comes back later through PromedioBasesHorasExtra.
                baseCotizacionContingenciasProfesionales = nominas.Sum(x => x.BCP) * coeficienteTiempoParcial - baseHorasExtra;

                diasCotizados = nominas.Sum(x => x.DiasCotizados);

                // When all contributed days fall inside incapacity, which includes both sums being
                // zero, there is no ordinary base to average. The method returns 0 without adding
                // overtime.
                if (diasCotizados == nominas.Sum(x => x.DiasCotizadosIT))
                {
                    return 0M;
                }

                // Days are weighted by CoeficienteDiasCotizacion for the special fruit, vegetable
                // and canning system. Every day-based division in this file does the same, except
                // PromedioBasesHorasExtra.
                if (EsCalculoNominaSistemaEspecialFrutasHortalizasConservasVegetales)
                {
                    diasCotizados *= CoeficienteDiasCotizacion;
                }

                // With zero or negative days the average stays 0, but the overtime average is
                // still added and clamped below.
                if (diasCotizados > 0)
                {
                    decimal bcpAtraso = 0;
                    decimal bcpBonus = 0;
                    decimal bcpComplementaria = 0;

                    // Arrears, bonus and complementary amounts join the numerator only when no
                    // arrears criterion is set.
                    if (CriterioCalculoAtraso == null)
                    {
                        var atrasos = ObtenerAtrasosAnterioresAlInicioDeLaBaja(variacion, nominasMeses);

                        if (atrasos.Any())
                        {
                            // Each arrears item contributes both its active-period base and its
                            // incapacity-period base. Safe is applied to each field before they
                            // are added.
                            bcpAtraso =
                                atrasos.ToList()
                                       .Sum(
                                           x =>
                                           x.BCPEnAlta.Safe() +
                                           x.BCPIncapacidadTemporal.Safe());

                        }

                        var bonus = ObtenerBonusAnterioresAlInicioDeLaBaja(variacion, nominasMeses).OrderBy(x => x.FechaInicio);

                        if (bonus.Any())
                        {
                            bcpBonus =
                                bonus.ToList()
                                     .Sum(
                                         x =>
                                         x.BCPEnAlta.Safe() +
                                         x.BCPIncapacidadTemporal.Safe());
                        }

                        var tramoComplementarias = ObtenerComplementariasAnterioresAlInicioDeLaBaja(variacion, nominasMeses);

                        if (tramoComplementarias.Any())
                        {
                            // Complementary sections count only if at least one is of type Alta.
                            // When one is, the BCP of every returned section is summed, not just
                            // the Alta ones.
                            if (tramoComplementarias.Any(x => x.TipoTramo == TipoTramoEnum.Alta))
                            {
                                bcpComplementaria =
                                    tramoComplementarias.Sum(
                                        x => x.BCP).Safe();
                            }
                        }
                    }

                    // Example: bases of 4,500 plus arrears of 300 over 90 days give 4,800 / 90 =
                    // 53.33 per day before clamping.
                    resultado = ((baseCotizacionContingenciasProfesionales + bcpAtraso + bcpBonus + bcpComplementaria) / diasCotizados);

                    // Clamping applies to records that are neither part-time nor training, or to
                    // real-day contribution calculations. Anything else keeps the raw average.
                    if ((!Ficha.EsCalculoTiempoParcial && !Trabajador.EsFormacion(Ficha)) || (EsCalculoCotizacionJornadasReales))
                    {
                        resultado = NormalizarBRDCP(resultado);
                    }
                }

                // The overtime average always uses the 12 months before the leave, whatever
                // nominasMeses was.
                var nominasUltimoAntesDeBaja =
                    ObtenerNominasAnterioresAlInicioDeLaBaja(variacion, 12);

                var promedioHorasExtra =
                    PromedioBasesHorasExtra(nominasUltimoAntesDeBaja, variacion).Redondear();

                // The overtime average is rounded before it is added. The total is then clamped
                // again, so the minimum and maximum also bound the overtime part.
                resultado += promedioHorasExtra;

                // Al final, aplicamos también la corrección de las BASES MAXIMAS / MINIMAS al importe calculado

                if ((!Ficha.EsCalculoTiempoParcial && !Trabajador.EsFormacion(Ficha)) || (EsCalculoCotizacionJornadasReales))
                {
                    resultado = NormalizarBRDCP(resultado);
                }

                return resultado;
            }

            var nominasArrastre = ObtenerNominasAnterioresAlInicioDeLaBaja(variacion, nominasMeses).OrderBy(x => x.FechaInicio);

            if (!nominasArrastre.Any())
            {
                return 0;
            }

            decimal numerador = 0;         
            decimal denominador = 0;

            var horasExtras = nominasArrastre.Sum(x => x.DatosCalculoNomina.BaseHorasExtra);

            // No part-time coefficient is applied in this branch. Overtime is removed here and
            // re-added later as a 12-month per-day average.
            numerador = nominasArrastre.Sum(x => x.BCP) - horasExtras;
            
            // The denominator is the natural days of the months covered, not the sum of
            // contributed days.
            denominador = (decimal)GetDiasNaturalesMesesCalculados(nominasArrastre);

            // When the natural days equal the incapacity days, the whole period was incapacity and
            // the result is 0.
            if (denominador == nominasArrastre.Sum(x => x.DiasCotizadosIT))
            {
                return 0M;
            }

            decimal numerador2 = 0;

            if (denominador > 0)
            {
                decimal atraso = 0;
                decimal BCPcomplementaria = 0;

                // Arrears and complementary sections reach the numerator only when no arrears
                // criterion is set.
                if (CriterioCalculoAtraso == null)
                {
                    var atrasos = ObtenerAtrasosAnterioresAlInicioDeLaBaja(variacion, nominasMeses);

                    var paga = atrasos.OrderBy(x => x.FechaInicio);

                    if (paga.Any())
                    {
                        atraso =
                            paga.ToList()
                                .Sum(
                                    x =>
                                    x.BCPEnAlta.Safe() +
                                    x.BCPIncapacidadTemporal.Safe());
                    }

                    var bonus = ObtenerBonusAnterioresAlInicioDeLaBaja(variacion, nominasMeses);

                    var paga2 = bonus.OrderBy(x => x.FechaInicio);

                    if (paga2.Any())
                    {
                        var bonusAtraso =
                            paga2.ToList()
                                 .Sum(
                                     x =>
                                     x.BCPEnAlta.Safe() +
                                     x.BCPIncapacidadTemporal.Safe());
                    }

                    var tramoComplementarias =
                        ObtenerComplementariasAnterioresAlInicioDeLaBaja(variacion, nominasMeses);

                    if (tramoComplementarias.Any())
                    {
                        if (tramoComplementarias.Any(
                            x => x.TipoTramo == TipoTramoEnum.Alta))
                        {
                            BCPcomplementaria =
                                tramoComplementarias.Sum(x => x.BCP).Safe();
                        }
                    }
                }

                // Here the day weighting is applied only after the positive-days check has passed.
                if (EsCalculoNominaSistemaEspecialFrutasHortalizasConservasVegetales)
                {
                    denominador *= CoeficienteDiasCotizacion;
                }

                // Example: a numerator of 2,700 over 90 natural days gives 30 per day.
                numerador2 = (numerador + atraso + BCPcomplementaria) / denominador;
            }
            else
            {
                // Reached only with a non-positive day count, which is returned as the result with
                // no overtime added.
                return denominador;
            }

            // The 12-month overtime average is added, and unlike the full-time branch no minimum
            // or maximum clamping follows.
            var nominasUltimoAntesDeBaja12Meses = ObtenerNominasAnterioresAlInicioDeLaBaja(variacion, 12);

            var promedioHorasExtra2 = PromedioBasesHorasExtra(nominasUltimoAntesDeBaja12Meses, variacion).Redondear();

            numerador2 += promedioHorasExtra2;

            return numerador2;
        }

        /// <summary>
        /// Clamps a daily base to the professional-contingency minimum and maximum for the month,
        /// both requested with argument 1. The minimum is applied before the maximum, so if the
        /// minimum ever exceeded the maximum, the maximum would win. Example: with a minimum of 40
        /// and a maximum of 150, 35 becomes 40, 160 becomes 150 and 90 stays 90.
        /// </summary>
        public virtual decimal NormalizarBRDCP(decimal brdcp, decimal? totaldiasCotizados = null)
        {
            var bcpMinimo = ObtenerMinimoMesCalculadoCP(1);

            if (brdcp < bcpMinimo)
            {
                brdcp = bcpMinimo;
            }

            var bcpMaximo = ObtenerMaximoMesCalculadoCP(1);

            if (brdcp > bcpMaximo)
            {
                brdcp = bcpMaximo;
            }
            return brdcp;
        }

        /// <summary>
        /// Common-contingency daily base for a caller-supplied set of payslips. In both branches a
        /// BaseRegDiariaDeEnfermedad on the variation is returned before any calculation, even when
        /// nominas is empty. Unlike the professional calculations, no overtime is subtracted or
        /// added and no clamping is applied.
        /// </summary>
        internal virtual decimal BRDCCG(IEnumerable<Nomina> nominas, VariacionPeriodoIT variacion)
        {
            // Uses the same branch rule as GetBRDCP: full-time or agrarian cases use contributed
            // days and the part-time coefficient, while part-time cases use natural days without
            // it.
            if (!GetFichaAntesReduccionJornada().EsCalculoTiempoParcial || EsCalculoNominaRegimenAgrario)
            {
                if (variacion != null)
                {
                    if (variacion.BaseRegDiariaDeEnfermedad != null)
                    {
                        return variacion.BaseRegDiariaDeEnfermedad.Value;
                    }
                }

                if (!nominas.Any())
                {
                    return 0;
                }

                decimal baseCotizacionContingenciasComunes = 0;
                decimal diasCotizados = 0;
                decimal coeficienteTiempoParcial = 1M;

                if (AplicaReduccionJornadaConCoeficiente())
                {
                    coeficienteTiempoParcial = (Ficha.DatosContrato.DatosContratoAfiliacion.CoeficienteTiempoParcialInicial ?? 1000) / (Ficha.DatosContrato.CoeficienteTiempoParcial ?? 1000);
                }

                // Example: a BCC of 3,000 with a factor of 2 over 60 days gives 100.
                baseCotizacionContingenciasComunes = nominas.Sum(x => x.BCC) * coeficienteTiempoParcial;
                diasCotizados = nominas.Sum(x => x.DiasCotizados);

                if (EsCalculoNominaSistemaEspecialFrutasHortalizasConservasVegetales)
                {
                    diasCotizados *= CoeficienteDiasCotizacion;
                }

                // If the payslips report no contributed days, the base is zero.
                return diasCotizados != 0 ? baseCotizacionContingenciasComunes / diasCotizados : 0;
            }

            if (variacion != null)
            {
                if (variacion.BaseRegDiariaDeEnfermedad != null)
                {
                    return variacion.BaseRegDiariaDeEnfermedad.Value;
                }
            }

            if (!nominas.Any())
            {
                return 0;
            }

            decimal bcc = nominas.Sum(x => x.BCC);
            // Uses natural days of the computed months, and the day weighting is applied only when
            // that count is positive.
            decimal diasCotizados2 = (decimal)GetDiasNaturalesMesesCalculados(nominas);

            if (diasCotizados2 > 0)
            {
                if (EsCalculoNominaSistemaEspecialFrutasHortalizasConservasVegetales)
                {
                    diasCotizados2 *= CoeficienteDiasCotizacion;
                }

                return bcc / diasCotizados2;
            }

            // Reached only with a non-positive day count, which is returned unchanged.
            return diasCotizados2;
        }

        /// <summary>
        /// Professional-contingency daily base for caller-supplied payslips. A
        /// BaseRegDiariaDeAccidenteTrabajo on the variation replaces the computed average, but the
        /// overtime average is still added, and in the full-time branch the total is still clamped.
        /// With no override and no payslips, the base part is 0.
        /// </summary>
        internal virtual decimal BRDCPG(IEnumerable<Nomina> nominas, VariacionPeriodoIT variacion)
        {
            if (!GetFichaAntesReduccionJornada().EsCalculoTiempoParcial || EsCalculoNominaRegimenAgrario)
            {
                decimal baseRegDiariaAccidenteTrabajo = 0;

                if (variacion != null && variacion.BaseRegDiariaDeAccidenteTrabajo != null)
                {
                    baseRegDiariaAccidenteTrabajo = variacion.BaseRegDiariaDeAccidenteTrabajo.Value;
                }
                else if (nominas.Any())
                {
                    var baseHorasExtra = nominas.Sum(x => x.DatosCalculoNomina.BaseHorasExtra);

                    decimal coeficienteTiempoParcial = 1M;

                    if (AplicaReduccionJornadaConCoeficiente())
                    {
                        coeficienteTiempoParcial = (Ficha.DatosContrato.DatosContratoAfiliacion.CoeficienteTiempoParcialInicial ?? 1000) / (Ficha.DatosContrato.CoeficienteTiempoParcial ?? 1000);
                    }
            
                    var bcp =
                        nominas.Sum(x => x.BCP) * coeficienteTiempoParcial;
                    
                    var diasCotizados =
                        nominas.Sum(x => x.DiasCotizados);

                    if (EsCalculoNominaSistemaEspecialFrutasHortalizasConservasVegetales)
                    {
                        diasCotizados *= CoeficienteDiasCotizacion;
                    }

                    if (diasCotizados != 0)
                    {
                        // Overtime is subtracted after the coefficient has scaled the BCP sum.
                        // With zero days the base part stays 0 rather than dividing.
                        baseRegDiariaAccidenteTrabajo = (bcp - baseHorasExtra) / diasCotizados;
                    }
                }

                // Passing variacion means a BaseRegDiariaHorasExtras override replaces the average
                // taken from the payslips.
                var promedioHorasExtra =
                    PromedioBasesHorasExtra(nominas, variacion).Redondear();

                baseRegDiariaAccidenteTrabajo += promedioHorasExtra;

                // Al final, aplicamos también la corrección de las BASES MAXIMAS / MINIMAS al importe calculado

                if ((!Ficha.EsCalculoTiempoParcial && !Trabajador.EsFormacion(Ficha)) || (EsCalculoCotizacionJornadasReales))
                {
                    baseRegDiariaAccidenteTrabajo = NormalizarBRDCP(baseRegDiariaAccidenteTrabajo);
                }

                return baseRegDiariaAccidenteTrabajo;
            }

            // Part-time branch: no coefficient is applied, natural days are used, and the result
            // is never clamped.
            decimal baseRegDiariaAccidenteTrabajo2 = 0;

            if (variacion != null && variacion.BaseRegDiariaDeAccidenteTrabajo != null)
            {
                baseRegDiariaAccidenteTrabajo2 = variacion.BaseRegDiariaDeAccidenteTrabajo.Value;
            }
            else if (nominas.Any())
            {
                decimal numerador2 = 0;
                var horasExtras2 = nominas.Sum(x => x.DatosCalculoNomina.BaseHorasExtra);

                numerador2 =
                    nominas.Sum(x => x.BCP) - horasExtras2;

                decimal denominador2 = (decimal)GetDiasNaturalesMesesCalculados(nominas);

                if (EsCalculoNominaSistemaEspecialFrutasHortalizasConservasVegetales)
                {
                    denominador2 *= CoeficienteDiasCotizacion;
                }

                baseRegDiariaAccidenteTrabajo2 =
                    denominador2 != 0 ? numerador2 / denominador2 : 0;
            }

            // Follows the same overtime rule as the full-time branch, and the sum is returned
            // without clamping.
            var promedioHorasExtra2 =
                PromedioBasesHorasExtra(nominas, variacion).Redondear();

            return baseRegDiariaAccidenteTrabajo2 + promedioHorasExtra2;
        }

        /// <summary>
        /// Average daily base for a leave, which requires a non-null variacion because Tipo is read
        /// directly. Returns 0 whenever AplicaBasesCotizacion is false. Otherwise each step runs
        /// only while the result is still 0: variation overrides, then payslips in the meses window
        /// through BRDCPG or BRDCCG, then BRDCP or BRDCC, then the simulated payslip.
        /// </summary>
        public decimal CalcularMediaBDG(VariacionPeriodoIT variacion, int? meses)
        {
            IEnumerable<Nomina> nominas = new List<Nomina>();
            decimal bdg = 0;

            if (AplicaBasesCotizacion())
            {
                // Work accidents use the accident override plus any overtime override. Every other
                // type uses the sickness override alone.
                if (variacion.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral)
                {
                    if (variacion.BaseRegDiariaDeAccidenteTrabajo != null)
                    {
                        bdg = variacion.BaseRegDiariaDeAccidenteTrabajo.Value;

                        if (variacion.BaseRegDiariaHorasExtras != null)
                        {
                            bdg += variacion.BaseRegDiariaHorasExtras.Value;
                        }

                        return bdg;
                    }
                }
                else
                {
                    if (variacion.BaseRegDiariaDeEnfermedad != null)
                    {
                        bdg = variacion.BaseRegDiariaDeEnfermedad.Value;

                        return bdg;
                    }
                }

                // A null meses skips the window step entirely.
                if (meses != null)
                {
                    nominas = ObtenerNominasAnterioresAlInicioDeLaBaja(variacion, meses.Value);

                    if (nominas.Any())
                    {
                        bdg = variacion.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral
                                  ? BRDCPG(nominas, variacion)
                                  : BRDCCG(nominas, variacion);
                    }
                }

                // A 0 from the window step, for example when the whole period was incapacity, also
                // triggers the fallback.
                if (bdg == 0)
                {
                    bdg = variacion.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral ? 
                          BRDCP(variacion) : BRDCC(variacion);

                    if (bdg == 0)
                    {
                        if (AplicaBasesCotizacion())
                        {
                            // The simulated per-day bases are stored on the instance and
                            // recomputed only while either one is 0, so later calls reuse them.
                            // Both are refreshed together because one simulation yields both
                            // values.
                            if (BRDCPSimulada == 0 || BRDCCSimulada == 0)
                            {
                                var nominaSimulada = CalcularNominaSimuladaSinVariaciones(this, true, true, null, null, true);

                                var diasCotizados = DiasCotizados;

                                if (EsCalculoNominaSistemaEspecialFrutasHortalizasConservasVegetales)
                                {
                                    diasCotizados = DiasCotizados * CoeficienteDiasCotizacion;
                                }

                                // Example: a normalized BCP of 3,000 over 30 contributed days
                                // gives 100 per day.
                                BRDCPSimulada = nominaSimulada.BCPNormalizada / diasCotizados;
                                BRDCCSimulada = nominaSimulada.BCCNormalizada / diasCotizados;
                            }

                            bdg = variacion.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral ? 
                                  BRDCPSimulada : BRDCCSimulada;
                        }
                        else
                        {
                            // Both cached simulated values are cleared when the inner check fails.
                            BRDCPSimulada = 0;
                            BRDCCSimulada = 0;
                        }
                    }
                    else
                    {
                        return bdg;
                    }
                }
            }

            return bdg;
        }

        /// <summary>
        /// Per-day overtime base. A BaseRegDiariaHorasExtras on the variation is returned directly.
        /// Otherwise total overtime is divided by total contributed days and rounded with
        /// Redondear, without the fruit-system weighting. Example: 450 of overtime over 90 days
        /// gives 5.
        /// </summary>
        public decimal PromedioBasesHorasExtra(IEnumerable<Nomina> nominas, VariacionPeriodoIT variacion = null)
        {
            if (variacion != null)
            {
                if (variacion.BaseRegDiariaHorasExtras != null)
                {
                    return variacion.BaseRegDiariaHorasExtras.Value;
                }
            }
            var totalHorasExtra = nominas.Any() ? nominas.Sum(x => x.DatosCalculoNomina.BaseHorasExtra) : 0;
            var totalDiasCotizados = nominas.Sum(x => x.DiasCotizados);

            decimal diasCotizados = 0M;

            // With no payslips, or no positive day total, the average stays 0 instead of dividing.
            if (totalDiasCotizados > 0)
            {
                diasCotizados = totalHorasExtra / totalDiasCotizados;
            }

            return diasCotizados.Redondear();
        }
    }
}
