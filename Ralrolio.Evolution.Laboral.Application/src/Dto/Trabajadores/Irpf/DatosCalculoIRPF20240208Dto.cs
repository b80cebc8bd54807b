/*
 * Extends DatosCalculoIRPF20240101Dto with new figures for the work-income reduction, the
 * exemption thresholds, the quota limit and the regularization. CuotaDeRetencion uses RETRIB,
 * SITUFAM, NUMDES, PENSION and DESEM to decide whether the worker is exempt. If not, it calls
 * RendimientosSujetosARentencion, which passes BASE and MINPERFA through ESCALA and caps the
 * resulting CUOTA. Regularizacion repeats the parent's steps but adds CAUSA11 to the quota split
 * and gives it its own MINOPAGO rules. None of these overrides call base, so each one replaces the
 * parent's logic.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    [MapFrom(typeof(DatosCalculoIRPF))]
    public class DatosCalculoIRPF20240208Dto : DatosCalculoIRPF20240101Dto
    {
        public DatosCalculoIRPF20240208Dto() : base() { }

        /// <summary>
        /// Reduction over net work income RNT in three bands, then rounded with REDONDEAR1. RNT up
        /// to 14852.00 gets the full 7302.00, and from 19747.50 up it is zero. Example: RNT
        /// 15852.00 gives 7302.00 - 1.75 * 1000.00 = 5552.00.
        /// </summary>
        protected override void ReduccionPorObtencionDeRendimientosDelTrabajo()
        {
            if (RNT <= 14852.00M) { RED20 = 7302.00M; }
            else if (RNT > 14852.00M && RNT <= 17673.52M) { RED20 = 7302.00M - 1.75M * (RNT - 14852.00M); }
            else if (RNT > 17673.52M && RNT < 19747.50M) { RED20 = 2364.34M - 1.14M * (RNT - 17673.52M); }
            else RED20 = Decimal.Zero;

            RED20 = REDONDEAR1(RED20);
        }

        protected override void CuotaDeRetencion()
        {
            // The outer test uses the highest threshold, 19262.00 plus PENSION and DESEM, so
            // larger pay skips every band test. EXENTOS is assigned only inside this block.
            if (RETRIB <= 19262.00M + PENSION + DESEM)
            {
                if (SITUFAM == SITUACION_FAMILIAR.SolteroViudoDivorciadoSeparado)
                {
                    // PENSION and DESEM raise every threshold. Example: a single worker with one
                    // descendant, zero PENSION and DESEM, and RETRIB 17000.00 is within 17644.00,
                    // so is exempt. With no descendants neither term holds and the result is
                    // false.
                    EXENTOS = NUMDES == 1 && RETRIB <= 17644.00M + PENSION + DESEM || NUMDES > 1 && RETRIB <= 18694.00M + PENSION + DESEM;
                }
                else if (SITUFAM == SITUACION_FAMILIAR.CasadoConyugeCargo)
                {
                    EXENTOS = NUMDES == 0 && RETRIB <= 17197.00M + PENSION + DESEM ||
                            NUMDES == 1 && RETRIB <= 18130.00M + PENSION + DESEM ||
                            NUMDES > 1 && RETRIB <= 19262.00M + PENSION + DESEM;
                }
                else if (SITUFAM == SITUACION_FAMILIAR.CasadoSinConyugeCargo)
                {
                    EXENTOS = NUMDES == 0 && RETRIB <= 15876.00M + PENSION + DESEM ||
                            NUMDES == 1 && RETRIB <= 16342.00M + PENSION + DESEM ||
                            NUMDES > 1 && RETRIB <= 16867.00M + PENSION + DESEM;
                }
            }

            // An exempt worker gets zero CUOTA and TIPO, and the quota computation is not run.
            if (EXENTOS) { CUOTA = Decimal.Zero; TIPO = Decimal.Zero; }
            else RendimientosSujetosARentencion();
        }

        protected override void RendimientosSujetosARentencion()
        {
            // When ANUALIDADES is positive and below BASE, the base is split and each part goes
            // through ESCALA separately, and the minimum below gets 1980.00 added before scaling.
            if (ANUALIDADES > Decimal.Zero && (BASE - ANUALIDADES) > Decimal.Zero)
            {
                BASE1 = BASE - ANUALIDADES;
                BASE2 = ANUALIDADES;
                CUOTA1_1 = ESCALA(BASE1);
                CUOTA1_2 = ESCALA(BASE2);
                CUOTA1 = CUOTA1_1 + CUOTA1_2;
            }
            else
            {
                CUOTA1 = ESCALA(BASE);
            }
            if (ANUALIDADES > Decimal.Zero && (BASE - ANUALIDADES) > Decimal.Zero)
            {
                CUOTA2 = ESCALA(MINPERFA + 1980.00M);
            }
            else
            {
                CUOTA2 = ESCALA(MINPERFA);
            }
            // CUOTA is the scale on the base less the scale on the minimum, floored at zero.
            CUOTA = (CUOTA1 > CUOTA2) ? CUOTA1 - CUOTA2 : 0.00M;

            // For RETRIB up to 35200.00, the quota cannot exceed 43% of the pay above the
            // exemption threshold for the same SITUFAM and NUMDES. Example: married with a
            // dependent spouse, no descendants, zero PENSION and DESEM, and RETRIB 20000.00 give
            // (20000.00 - 17197.00) * 0.43 = 1205.29.
            if (RETRIB <= 35200.00M)
            {
                if (SITUFAM == SITUACION_FAMILIAR.SolteroViudoDivorciadoSeparado)
                {
                    if (NUMDES == 1) { LIMITE = (RETRIB - (17644.00M + PENSION + DESEM)) * 0.43M; }
                    else if (NUMDES > 1) { LIMITE = (RETRIB - (18694.00M + PENSION + DESEM)) * 0.43M; }
                }
                else if (SITUFAM == SITUACION_FAMILIAR.CasadoConyugeCargo)
                {
                    if (NUMDES == 0) { LIMITE = (RETRIB - (17197.00M + PENSION + DESEM)) * 0.43M; }
                    else if (NUMDES == 1) { LIMITE = (RETRIB - (18130.00M + PENSION + DESEM)) * 0.43M; }
                    else if (NUMDES > 1) { LIMITE = (RETRIB - (19262.00M + PENSION + DESEM)) * 0.43M; }
                }
                else if (SITUFAM == SITUACION_FAMILIAR.CasadoSinConyugeCargo)
                {
                    if (NUMDES == 0) { LIMITE = (RETRIB - (15876.00M + PENSION + DESEM)) * 0.43M; }
                    else if (NUMDES == 1) { LIMITE = (RETRIB - (16342.00M + PENSION + DESEM)) * 0.43M; }
                    else if (NUMDES > 1) { LIMITE = (RETRIB - (16867.00M + PENSION + DESEM)) * 0.43M; }
                }

                if (CUOTA > LIMITE) CUOTA = LIMITE;
            }
        }

        protected override void Regularizacion()
        {
            if (REGULARIZACION)
            {
                if (REGULARIZACION)
                {
                    // CAUSA11 can satisfy both of the first two branches; the CEUMELI test is
                    // checked first, so it wins when both hold.
                    if ((CEUMELI && !RENCEMEA && (CAUSA7 || CAUSA11)))
                    {
                        IMPORTEREG = (PERCIBIDO * CUOTA / RETRIB) + ((RETRIB - PERCIBIDO) * (CUOTA * 0.40M) / RETRIB);
                    }
                    else if (RESICEME && !RENCEME && RENCEMEA && (CAUSA8 || CAUSA11))
                    {
                        IMPORTEREG = (PERCIBIDO * (CUOTA * 0.40M) / RETRIB) + ((RETRIB - PERCIBIDO) * (CUOTA) / RETRIB);
                    }
                    else if (!RESICEME && !RENCEME && RENCEMEA && CAUSA6)
                    {
                        IMPORTEREG = (PERCIBIDO * (CUOTA * 0.40M) / RETRIB) + ((RETRIB - PERCIBIDO) * (CUOTA) / RETRIB);
                    }
                    else if (CEUMELI && RENCEMEA)
                    {
                        IMPORTEREG = (CUOTA * 0.40M);
                    }
                    else { IMPORTEREG = (CUOTA); }
                }

                // CAUSA9 to CAUSA11 are reached only when none of causes 1 to 8 is set, and those
                // causes shift MINOPAGOA by 2% of the change from RETRIBA.
                if (CAUSA1 || CAUSA2 || CAUSA3 || CAUSA4 || CAUSA5 || CAUSA6 || CAUSA7 || CAUSA8)
                {
                    if (MINORADO && PRESVIV && RETRIB < 33007.20M)
                    {
                        if (RETRIB > RETRIBA) { MINOPAGO = MINOPAGOA + 0.02M * (RETRIB - RETRIBA); }
                        else if (RETRIB < RETRIBA) { MINOPAGO = MINOPAGOA - 0.02M * (RETRIBA - RETRIB); }
                        else { MINOPAGO = (MINOPAGOA); }
                    }
                    else if (MINORADO && !PRESVIV)
                    {
                        MINOPAGO = MINOPAGOA;
                    }
                    else { MINOPAGO = (Decimal.Zero); }
                }
                else if (CAUSA9 && PRESVIV && RETRIB < 33007.20M && MINORADO)
                {
                    MINOPAGO = (MINOPAGOA + 0.02M * (RETRIB - PERCIBIDO));
                }
                else if (CAUSA9 && PRESVIV && RETRIB < 33007.20M && !MINORADO)
                {
                    MINOPAGO = (0.02M * (RETRIB - PERCIBIDO));
                }
                else if (CAUSA10 && MINORADO && !PRESVIV)
                {
                    MINOPAGO = MINOPAGOA - 0.02M * (RETRIB - PERCIBIDO);
                }
                else if (CAUSA11 && PRESVIV && RETRIB < 33007.20M && MINORADO)
                {
                    if (RETRIB > RETRIBA) { MINOPAGO = (MINOPAGOA + 0.02M * (RETRIB - RETRIBA)); }
                    else if (RETRIB < RETRIBA) { MINOPAGO = (MINOPAGOA - 0.02M * (RETRIBA - RETRIB)); }
                    else MINOPAGO = (MINOPAGOA);
                }
                else if (CAUSA11 && MINORADO && !PRESVIV)
                {
                    MINOPAGO = MINOPAGOA;
                }
                else if (CAUSA11 && !MINORADO && PRESVIV && RETRIB < 33007.20M)
                {
                    MINOPAGO = (0.02M * (RETRIB - PERCIBIDO));
                }
                else { MINOPAGO = (Decimal.Zero); }
                // This cap binds only with PRESVIV, and it is applied before truncation.
                if (PRESVIV && MINOPAGO > 660.144M) { MINOPAGO = 660.144M; }
                MINOPAGO = TRUNCAR(MINOPAGO);
                // Example: IMPORTEREG 3600, RETENIDO 1000, MINOPAGO 140, RETRIB 30000 and
                // PERCIBIDO 10000 give 100 * 2460 / 20000 = 12.3. When RETRIB equals PERCIBIDO,
                // TIPOREG keeps its previous value.
                if ((RETRIB - PERCIBIDO) != Decimal.Zero) { TIPOREG = 100.00M * (IMPORTEREG - RETENIDO - MINOPAGO) / (RETRIB - PERCIBIDO); }
                if (TIPOREG < Decimal.Zero) { TIPOREG = Decimal.Zero; }
                TIPOREG = TRUNCAR(TIPOREG);
                // At most one change per chain: lowered to 19 (CEUMELI with RENCEMEA) or 47,
                // otherwise raised to the contract minimum.
                if (CEUMELI)
                {
                    if (RENCEMEA && TIPOREG > 19.00M) { TIPOREG = 19.00M; }
                    else if (TIPOREG > 47.00M) { TIPOREG = 47.00M; }
                    else if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 6.00M) { TIPOREG = 6.00M; }
                    else if (CONTRATO == TIPO_CONTRATO.INFERIORANO & TIPOREG < 0.80M) { TIPOREG = 0.80M; }
                }
                else
                {
                    if (TIPOREG > 47.00M) { TIPOREG = 47.00M; }
                    else if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 15.00M) { TIPOREG = 15.00M; }
                    else if (CONTRATO == TIPO_CONTRATO.INFERIORANO & TIPOREG < 2.00M) { TIPOREG = 2.00M; }
                }

                // Pending pay times the rate plus RETENIDO; with the figures above, 20000 * 12.3 /
                // 100 + 1000 = 3460.
                IMPORTE = ((RETRIB - PERCIBIDO) * TIPOREG / 100.00M) + RETENIDO;
                IMPORTE = REDONDEAR1(IMPORTE);
                // For causes 1 to 4, or none, the previous period applies. If its base over
                // minimum covers the current one, the rate is capped at TIPOA; otherwise the rise
                // of IMPORTE over IMPORTEA is held to INCREBASEMIN.
                if (!CAUSA5 && !CAUSA6 && !CAUSA7 && !CAUSA8 && !CAUSA9 && !CAUSA10 && !CAUSA11)
                {
                    REVISAR = false;
                    DIFERENCIA = BASEA - MINPERFAA;
                    if (DIFERENCIA < Decimal.Zero) { DIFERENCIA = Decimal.Zero; }
                    if (DIFERENCIA >= BASE - MINPERFA) // si el periodo anterior cubre el actual
                    {
                        if (TIPOREG > TIPOA) // y el tipo es superior
                        {
                            TIPOREG = TIPOA; // lo ajusto al tipo del periodo anterior
                            REVISAR = true;
                        }
                    }
                    else // si el periodo anterior NO CUBRE y el importe es inferior
                    {
                        if (IMPORTEA < IMPORTE)
                        {
                            INCREIMPORTE = IMPORTE - IMPORTEA;
                            INCREBASEMIN = BASE - MINPERFA - DIFERENCIA;
                            // Example: IMPORTEA 2000, IMPORTE 3460 and INCREBASEMIN 1000 give
                            // IMPORTE 3000, and with RETENIDO 1000 over 20000 pending, TIPOREG 10.
                            if (INCREIMPORTE > INCREBASEMIN)
                            {
                                REVISAR = true;
                                IMPORTE = IMPORTEA + INCREBASEMIN;
                                if ((RETRIB - PERCIBIDO) != Decimal.Zero) { TIPOREG = (IMPORTE - RETENIDO) / (RETRIB - PERCIBIDO) * 100.00M; }
                                if (TIPOREG < Decimal.Zero) { TIPOREG = Decimal.Zero; }
                                else
                                {
                                    TIPOREG = TRUNCAR(TIPOREG);
                                    IMPORTE = ((RETRIB - PERCIBIDO) * TIPOREG / 100.00M) + RETENIDO;
                                    INCREIMPORTE = IMPORTE - IMPORTEA;
                                }
                            }
                            // Derives the rate again from the capped amount when truncation still
                            // leaves the increase too high.
                            if (INCREIMPORTE > INCREBASEMIN && TIPOREG > Decimal.Zero && (RETRIB - PERCIBIDO) != Decimal.Zero)
                            {
                                TIPOREG = 100.00M * ((IMPORTEA + INCREBASEMIN) - RETENIDO) / (RETRIB - PERCIBIDO);
                            }
                            TIPOREG = TRUNCAR(TIPOREG);
                        }
                    }

                    // Only the contract minimums are reapplied, then IMPORTE is rebuilt from the
                    // final rate.
                    if (REVISAR)
                    {
                        if (CEUMELI)
                        {
                            if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 6.00M) { TIPOREG = 6.00M; }
                            else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 0.80M) { TIPOREG = 0.80M; }
                        }
                        else
                        {
                            if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 15.00M) { TIPOREG = 15.00M; }
                            else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 2.00M) { TIPOREG = 2.00M; }
                        }
                        IMPORTE = ((RETRIB - PERCIBIDO) * TIPOREG / 100.00M) + RETENIDO;
                    }
                }
            }
        }
    }
}
