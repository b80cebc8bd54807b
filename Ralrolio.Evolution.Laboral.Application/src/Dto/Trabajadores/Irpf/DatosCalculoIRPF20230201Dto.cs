/*
 * Overrides four steps of the inherited IRPF withholding calculation, and all four share state
 * through inherited fields. CuotaDeRetencion decides exemption from RETRIB, SITUFAM and NUMDES. If
 * the worker is not exempt, it calls RendimientosSujetosARentencion, which derives CUOTA from
 * ESCALA and caps it by LIMITE. Regularizacion then reads CUOTA, together with previous-period
 * values (names ending in A) and amounts already paid or withheld, to produce TIPOREG and IMPORTE.
 * It therefore needs CUOTA set first.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;

    [MapFromAttribute(typeof(DatosCalculoIRPF))]
    public class DatosCalculoIRPF20230201Dto : DatosCalculoIRPF20230101Dto
    {
        public DatosCalculoIRPF20230201Dto() : base () { }

        /// <summary>
        /// RED20 is 6498 up to an RNT of 14047.5, then falls by 1.14 per euro and reaches exactly 0
        /// at 19747.5. Example: RNT 16000 gives 6498 − 1.14 × 1952.5 = 4272.15, before REDONDEAR1.
        /// </summary>
        protected override void ReduccionPorObtencionDeRendimientosDelTrabajo()
        {
            if (RNT <= 14047.5M) RED20 = 6498M;
            else if (RNT <= 19747.5M) RED20 = 6498M - 1.14M * (RNT - 14047.5M);
            else RED20 = 0.0M;

            RED20 = REDONDEAR1(RED20);
        }

        protected override void CuotaDeRetencion()
        {
            // Each threshold adds PENSION and DESEM to a fixed amount chosen by SITUFAM and
            // NUMDES. Since 19241 is the largest amount, higher pay skips every check. EXENTOS is
            // assigned only inside this block. In the first family case, only NUMDES of 1 or more
            // can set it true.
            if (RETRIB <= 19241M + PENSION + DESEM)
            {
                // Exenta de retención o bien la retención sea igual o superior a la cuota que le corresponda
                if (SITUFAM == SITUACION_FAMILIAR.SolteroViudoDivorciadoSeparado)
                {
                    // no señalada
                    EXENTOS = (NUMDES == 1 && RETRIB <= 17270M + PENSION + DESEM)
                                        || (NUMDES > 1 && RETRIB <= 18617M + PENSION + DESEM);
                }
                else if (SITUFAM == SITUACION_FAMILIAR.CasadoConyugeCargo)
                {
                    // normal
                    // cónyuge no satisface anualidades por alimentos a favor de hijos con independencia 
                    // de que convivan o no con el contribuyente
                    EXENTOS = (NUMDES == 0 && RETRIB <= 16696M + PENSION + DESEM)
                                || (NUMDES == 1 && RETRIB <= 17894M + PENSION + DESEM)
                                || (NUMDES > 1 && RETRIB <= 19241M + PENSION + DESEM);
                }
                else if (SITUFAM == SITUACION_FAMILIAR.CasadoSinConyugeCargo)
                {
                    // contrario
                    // cónyuge no satisface anualidades por alimentos a favor de hijos con independencia 
                    // de que convivan o no con el contribuyente
                    EXENTOS = (NUMDES == 0 && RETRIB <= 15000M + PENSION + DESEM)
                                || (NUMDES == 1 && RETRIB <= 15599M + PENSION + DESEM)
                                || (NUMDES > 1 && RETRIB <= 16272M + PENSION + DESEM);
                }
            }

            // Example: married with a dependent spouse, NUMDES 1, no PENSION or DESEM, and RETRIB
            // 17000 ≤ 17894. That sets EXENTOS, so CUOTA and TIPO are zeroed and the
            // subject-income step is skipped.
            if (EXENTOS)
            {
                CUOTA = decimal.Zero;
                TIPO = decimal.Zero;
                return;
            }

            RendimientosSujetosARentencion();
        }

        /// <summary>
        /// CUOTA is the scale on the base minus the scale on the personal and family minimum,
        /// floored at zero. For RETRIB up to 35200, it is then limited to 43% of pay above the same
        /// thresholds CuotaDeRetencion uses.
        /// </summary>
        protected override void RendimientosSujetosARentencion()
        {
            // When annuities are positive and below BASE, each part is scaled separately. Example:
            // BASE 30000 and ANUALIDADES 5000 give ESCALA(25000) + ESCALA(5000). Under the same
            // condition, the minimum used for CUOTA2 is raised by 1980.
            if ((ANUALIDADES > decimal.Zero) && ((BASE - ANUALIDADES) > decimal.Zero))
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

            if ((ANUALIDADES > decimal.Zero) && ((BASE - ANUALIDADES) > decimal.Zero))
            {
                CUOTA2 = ESCALA(MINPERFA + 1980M);
            }
            else
            {
                CUOTA2 = ESCALA(MINPERFA);
            }

            CUOTA = (CUOTA1 > CUOTA2) ? CUOTA1 - CUOTA2 : decimal.Zero;

            // Example: married with a dependent spouse, NUMDES 0, RETRIB 20000, no PENSION or
            // DESEM. LIMITE = (20000 − 16696) × 0.43 = 1420.72, and any larger CUOTA is cut to
            // that.
            if (RETRIB <= 35200M)
            {
                if (SITUFAM == SITUACION_FAMILIAR.SolteroViudoDivorciadoSeparado)
                {
                    if (NUMDES == 1) LIMITE = (RETRIB - (17270M + PENSION + DESEM)) * 0.43M;
                    else if (NUMDES > 1) LIMITE = (RETRIB - (18617M + PENSION + DESEM)) * 0.43M;
                }
                else if (SITUFAM == SITUACION_FAMILIAR.CasadoConyugeCargo)
                {
                    if (NUMDES == 0) LIMITE = (RETRIB - (16696M + PENSION + DESEM)) * 0.43M;
                    else if (NUMDES == 1) LIMITE = (RETRIB - (17894M + PENSION + DESEM)) * 0.43M;
                    else if (NUMDES > 1) LIMITE = (RETRIB - (19241M + PENSION + DESEM)) * 0.43M;
                }
                else if (SITUFAM == SITUACION_FAMILIAR.CasadoSinConyugeCargo)
                {
                    if (NUMDES == 0) LIMITE = (RETRIB - (15000M + PENSION + DESEM)) * 0.43M;
                    else if (NUMDES == 1) LIMITE = (RETRIB - (15599M + PENSION + DESEM)) * 0.43M;
                    else if (NUMDES > 1) LIMITE = (RETRIB - (16272M + PENSION + DESEM)) * 0.43M;
                }
                if (CUOTA > LIMITE) CUOTA = LIMITE;
            }
        }

        /// <summary>
        /// Runs only when REGULARIZACION is set. The steps go in order: IMPORTEREG, then MINOPAGO,
        /// then the bounded rate TIPOREG, then IMPORTE. For causes outside 5 to 11, a comparison
        /// with the previous period follows.
        /// </summary>
        protected override void Regularizacion()
        {
            if (REGULARIZACION)
            {
                // The first three branches weight the full CUOTA and 40% of CUOTA by PERCIBIDO and
                // by RETRIB − PERCIBIDO, each as a share of RETRIB. Because they divide by RETRIB,
                // a zero RETRIB throws DivideByZeroException. Example: RETRIB 30000, PERCIBIDO
                // 10000 and CUOTA 3000 in the first branch give 1000 + 800 = 1800.
                if (CEUMELI && !RENCEMEA && (CAUSA7 || CAUSA11)) IMPORTEREG = (PERCIBIDO * CUOTA / RETRIB) + (RETRIB - PERCIBIDO) * (CUOTA * 0.40M) / RETRIB;
                else if (RESICEME && !RENCEME && RENCEMEA && (CAUSA8 || CAUSA11)) IMPORTEREG = (PERCIBIDO * (CUOTA * 0.40M) / RETRIB) + ((RETRIB - PERCIBIDO) * CUOTA / RETRIB);
                else if (!RESICEME && !RENCEME && RENCEMEA && (CAUSA6 || CAUSA11)) IMPORTEREG = (PERCIBIDO * (CUOTA * 0.40M) / RETRIB) + ((RETRIB - PERCIBIDO) * CUOTA / RETRIB);
                else if (CEUMELI && RENCEMEA) IMPORTEREG = CUOTA * 0.40M;
                else IMPORTEREG = CUOTA;

                if (CAUSA1 || CAUSA2 || CAUSA3 || CAUSA4 || CAUSA5 || CAUSA6 || CAUSA7 || CAUSA8)
                {
                    // MINOPAGOA moves by 2% of the change from RETRIBA. Example: MINOPAGOA 300,
                    // RETRIBA 24000 and RETRIB 25000 give 300 + 20 = 320.
                    if (MINORADO && PRESVIV && RETRIB < 33007.2M)
                    {
                        if (RETRIB > RETRIBA) MINOPAGO = MINOPAGOA + (RETRIB - RETRIBA) * 0.02M;
                        else if (RETRIB < RETRIBA) MINOPAGO = MINOPAGOA - (RETRIBA - RETRIB) * 0.02M;
                        else MINOPAGO = MINOPAGOA;
                    }
                    else if (MINORADO && !PRESVIV) MINOPAGO = MINOPAGOA;
                    else MINOPAGO = decimal.Zero;
                }
                else if (CAUSA9 && PRESVIV && RETRIB < 33007.20M)
                {
                    if (MINORADO) MINOPAGO = MINOPAGOA + ((RETRIB - PERCIBIDO) * 0.02M);
                    else MINOPAGO = (RETRIB - PERCIBIDO) * 0.02M;

                }
                else if (CAUSA10 && MINORADO && !PRESVIV) MINOPAGO = MINOPAGOA - ((RETRIB - PERCIBIDO) * 0.02M);
                else if (CAUSA11)
                {
                    if (MINORADO && PRESVIV && RETRIB < 33007.20M)
                    {
                        if (RETRIB > RETRIBA) MINOPAGO = MINOPAGOA + (RETRIB - RETRIBA) * 0.02M;
                        else if (RETRIB < RETRIBA) MINOPAGO = MINOPAGOA - (RETRIBA - RETRIB) * 0.02M;
                        else MINOPAGO = MINOPAGOA;
                    }
                    else if (MINORADO && !PRESVIV) MINOPAGO = MINOPAGOA;
                    else if (!MINORADO && PRESVIV && RETRIB < 33007.20M)
                        MINOPAGO = (RETRIB - PERCIBIDO) * 0.02M;
                    else MINOPAGO = decimal.Zero;
                }
                else MINOPAGO = decimal.Zero;

                // With PRESVIV, MINOPAGO is capped at 660.144 before TRUNCAR.
                if (PRESVIV && MINOPAGO > 660.1440M) MINOPAGO = 660.1440M;

                MINOPAGO = TRUNCAR(MINOPAGO);

                // Rate on the pay still to be received. Example: IMPORTEREG 1800, RETENIDO 500,
                // MINOPAGO 0 and RETRIB − PERCIBIDO 20000 give 100 × 1300 / 20000 = 6.5.
                if ((RETRIB - PERCIBIDO) != decimal.Zero) TIPOREG = 100 * (IMPORTEREG - RETENIDO - MINOPAGO) / (RETRIB - PERCIBIDO);

                if (TIPOREG < decimal.Zero) TIPOREG = decimal.Zero;

                TIPOREG = TRUNCAR(TIPOREG);

                // Only the first matching check in each chain applies. It is either a maximum (19
                // for CEUMELI with RENCEMEA, otherwise 47) or a contract-type minimum: 6 or 0.8
                // for CEUMELI, and 15 or 2 otherwise.
                if (CEUMELI)
                {
                    if (RENCEMEA && TIPOREG > 19M) TIPOREG = 19M;
                    else if (TIPOREG > 47M) TIPOREG = 47M;
                    else if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 6M) TIPOREG = 6M;
                    else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 0.8M) TIPOREG = 0.8M;
                }
                else
                {
                    if (TIPOREG > 47M) TIPOREG = 47M;
                    else if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 15M) TIPOREG = 15M;
                    else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 2M) TIPOREG = 2M;
                }

                // Rate on the remaining pay plus what was already withheld: 20000 × 6.5 / 100 +
                // 500 = 1800.
                IMPORTE = (RETRIB - PERCIBIDO) * TIPOREG / 100 + RETENIDO;
                IMPORTE = REDONDEAR1(IMPORTE);

                if (!CAUSA5 && !CAUSA6 && !CAUSA7 && !CAUSA8
                    && !CAUSA9 && !CAUSA10 && !CAUSA11)
                {
                    REVISAR = false;
                    DIFERENCIA = BASEA - MINPERFAA;
                    if (DIFERENCIA < decimal.Zero) DIFERENCIA = decimal.Zero;
                    // If base over minimum has not grown past the earlier DIFERENCIA, the rate may
                    // not exceed TIPOA. Otherwise the rise in amount is limited to the growth
                    // INCREBASEMIN.
                    if (DIFERENCIA >= BASE - MINPERFA && TIPOREG > TIPOA)
                    {
                        TIPOREG = TIPOA;
                        REVISAR = true;
                    }
                    else if (DIFERENCIA < BASE - MINPERFA && IMPORTEA < IMPORTE)
                    {
                        INCREIMPORTE = IMPORTE - IMPORTEA;
                        INCREBASEMIN = BASE - MINPERFA - DIFERENCIA;

                        // Example: IMPORTEA 1500, IMPORTE 1800 and INCREBASEMIN 200 give a rise of
                        // 300, which is over 200. IMPORTE becomes 1700, and with RETENIDO 500 and
                        // remaining pay 20000, TIPOREG = 1200 / 20000 × 100 = 6.
                        if (INCREIMPORTE > INCREBASEMIN)
                        {
                            REVISAR = true;
                            IMPORTE = IMPORTEA + INCREBASEMIN;
                            // This divides by RETRIB − PERCIBIDO, so it runs only when that is not
                            // zero; otherwise the rate keeps its prior value.
                            if ((RETRIB - PERCIBIDO) != decimal.Zero) TIPOREG = (IMPORTE - RETENIDO) / (RETRIB - PERCIBIDO) * 100;

                            if (TIPOREG < 0M) TIPOREG = 0M;
                            else
                            {
                                TIPOREG = TRUNCAR(TIPOREG);
                                IMPORTE = (RETRIB - PERCIBIDO) * TIPOREG / 100 + RETENIDO;
                                INCREIMPORTE = IMPORTE - IMPORTEA;
                            }
                        }

                        // After truncation, the recomputed rise is checked again. If it still
                        // exceeds INCREBASEMIN, the rate is taken directly from IMPORTEA +
                        // INCREBASEMIN.
                        if (INCREIMPORTE > INCREBASEMIN && TIPOREG > decimal.Zero && (RETRIB - PERCIBIDO) != decimal.Zero)
                            TIPOREG = 100 * (IMPORTEA + INCREBASEMIN - RETENIDO) / (RETRIB - PERCIBIDO);

                        TIPOREG = TRUNCAR(TIPOREG);
                    }

                    // Once the rate was lowered, the contract-type minimums apply again and
                    // IMPORTE is recomputed from the final TIPOREG, this time without REDONDEAR1.
                    if (REVISAR)
                    {
                        if (CEUMELI)
                        {
                            if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 6M) TIPOREG = 6M;
                            else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 0.8M) TIPOREG = 0.8M;
                        }
                        else
                        {
                            if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 15M) TIPOREG = 15M;
                            else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 2M) TIPOREG = 2M;
                        }
                        IMPORTE = (RETRIB - PERCIBIDO) * TIPOREG / 100 + RETENIDO;
                    }
                }
            }
        }
    }
}
