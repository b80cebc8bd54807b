/*
 * Overrides the withholding steps of DatosCalculoIRPF20180705Dto with new thresholds, and the
 * class is marked for mapping from the DatosCalculoIRPF entity. The methods take no arguments and
 * return nothing; they read and write inherited fields. CuotaDeRetencion either marks the worker
 * exempt and zeroes CUOTA and TIPO, or calls RendimientosSujetosARentencion to fill CUOTA.
 * TipoRetencionAplicable turns DIFERENCIAPOSITIVA into TIPO. Regularizacion builds TIPOREG and
 * IMPORTE for the remainder RETRIB minus PERCIBIDO from CUOTA, what was withheld and the
 * previous-period fields. Each result therefore depends on the fields that earlier steps left
 * behind.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    [MapFrom(typeof(DatosCalculoIRPF))]
    public class DatosCalculoIRPF20190101Dto : DatosCalculoIRPF20180705Dto
    {
        public DatosCalculoIRPF20190101Dto()
        {
        }

        /// <summary>
        /// Full reduction of 5565 up to 13115 of net income, tapering by 1.5 per unit above; e.g.
        /// RNT 15000 gives 5565 - 1.5 * 1885 = 2737.5. At 16825 the taper reaches 0, which
        /// matches the final branch, so the steps join without a jump.
        /// </summary>
        protected override void ReduccionPorObtencionDeRendimientosDelTrabajo()
        {
            if (RNT <= 13115)
                RED20 = 5565;
            else if (RNT <= 16825)
                RED20 = 5565 - 1.5m * (RNT - 13115);
            else
                RED20 = 0;

            // REDONDEAR1 runs after every branch, including the fixed 5565 and 0.
            RED20 = REDONDEAR1(RED20);
        }

        protected override void CuotaDeRetencion()
        {
            // 17634 is the largest of the eight limits tested inside, so this outer test only
            // skips cases that none of them could exempt. When RETRIB is above it, or SITUFAM
            // matches none of the three branches, EXENTOS is not assigned here and keeps its
            // earlier value for the test below.
            if (RETRIB <= 17634 + PENSION + DESEM)
            {
                if (SITUFAM == SITUACION_FAMILIAR.SolteroViudoDivorciadoSeparado)
                {
                    // Example with PENSION and DESEM at 0: a single worker with one descendant and
                    // RETRIB 15000 is exempt, since 15000 <= 15947. With no descendants neither
                    // term holds, so EXENTOS becomes false.
                    EXENTOS = ((NUMDES == 1 && RETRIB <= 15947 + PENSION + DESEM) || (NUMDES > 1 && RETRIB <= 17100 + PENSION + DESEM)) ? true : false;
                }
                else if (SITUFAM == SITUACION_FAMILIAR.CasadoConyugeCargo)
                {
                    EXENTOS = ((NUMDES == 0 && RETRIB <= 15456 + PENSION + DESEM) || (NUMDES == 1 && RETRIB <= 16481 + PENSION + DESEM) || (NUMDES > 1 && RETRIB <= 17634 + PENSION + DESEM)) ? true : false;
                }
                else if (SITUFAM == SITUACION_FAMILIAR.CasadoSinConyugeCargo)
                {
                    EXENTOS = ((NUMDES == 0 && RETRIB <= 14000 + PENSION + DESEM) || (NUMDES == 1 && RETRIB <= 14516 + PENSION + DESEM) || (NUMDES > 1 && RETRIB <= 15093 + PENSION + DESEM)) ? true : false;
                }
            }
            // An exempt result sets CUOTA and TIPO to 0 directly; otherwise only CUOTA is filled
            // and TIPO is not set here.
            if (EXENTOS)
            {
                CUOTA = 0;
                TIPO = 0;
            }
            else
            {
                RendimientosSujetosARentencion();
            }
        }
        protected override void RendimientosSujetosARentencion()
        {
            // The split applies only when ANUALIDADES is positive and smaller than BASE. Each part
            // goes through ESCALA separately and the two results are summed; otherwise the whole
            // BASE goes through once.
            if (ANUALIDADES > 0 && BASE - ANUALIDADES > 0)
            {
                BASE1 = BASE - ANUALIDADES;
                BASE2 = ANUALIDADES;
                CUOTA1_1 = ESCALA(BASE1);
                CUOTA1_2 = ESCALA(BASE2);
                CUOTA1 = CUOTA1_1 + CUOTA1_2;
            }
            else
                CUOTA1 = ESCALA(BASE);
            if (ANUALIDADES > 0 && BASE - ANUALIDADES > 0)
            {
                // In the split case the minimum passed to ESCALA is raised by 1980, using the same
                // test as the split above.
                CUOTA2 = ESCALA(MINPERFA + 1980);
            }
            else
            {
                CUOTA2 = ESCALA(MINPERFA);
            }
            // The scale on the minimum is subtracted from the scale on the base, floored at 0, so
            // a minimum above the base gives no quota.
            CUOTA = (CUOTA1 > CUOTA2) ? CUOTA1 - CUOTA2 : 0;
            // For RETRIB up to 22000, CUOTA is capped at 43% of the excess of RETRIB over the same
            // limits used in CuotaDeRetencion. Example with PENSION and DESEM at 0: single, one
            // descendant, RETRIB 17000 gives (17000 - 15947) * 0.43 = 452.79. Combinations with no
            // branch here, such as single with no descendants, leave LIMITE at its earlier value
            // for the final test.
            if (RETRIB <= 22000)
            {
                if (SITUFAM == SITUACION_FAMILIAR.SolteroViudoDivorciadoSeparado)
                {
                    if (NUMDES == 1)
                        LIMITE = (RETRIB - (15947 + PENSION + DESEM)) * 0.43m;
                    else if (NUMDES > 1)
                        LIMITE = (RETRIB - (17100 + PENSION + DESEM)) * 0.43m;
                }
                else if (SITUFAM == SITUACION_FAMILIAR.CasadoConyugeCargo)
                {
                    if (NUMDES == 0)
                        LIMITE = (RETRIB - (15456 + PENSION + DESEM)) * 0.43m;
                    else if (NUMDES == 1)
                        LIMITE = (RETRIB - (16481 + PENSION + DESEM)) * 0.43m;
                    else if (NUMDES > 1)
                        LIMITE = (RETRIB - (17634 + PENSION + DESEM)) * 0.43m;
                }
                else if (SITUFAM == SITUACION_FAMILIAR.CasadoSinConyugeCargo)
                {
                    if (NUMDES == 0)
                        LIMITE = (RETRIB - (14000 + PENSION + DESEM)) * 0.43m;
                    else if (NUMDES == 1)
                        LIMITE = (RETRIB - (14516 + PENSION + DESEM)) * 0.43m;
                    else if (NUMDES > 1)
                        LIMITE = (RETRIB - (15093 + PENSION + DESEM)) * 0.43m;
                }
                if (CUOTA > LIMITE)
                    CUOTA = LIMITE;
            }
        }

        protected override void TipoRetencionAplicable()
        {
            // TIPO is DIFERENCIAPOSITIVA as a percentage of RETRIB, passed through TRUNCAR; for
            // example, 1500 over 20000 gives 7.5. A RETRIB of 0 makes the decimal division throw
            // DivideByZeroException.
            TIPO = 100 * DIFERENCIAPOSITIVA / RETRIB;
            TIPO = TRUNCAR(TIPO);
            // The floors only raise the rate: 6 for ESPECIAL and 0.8 for INFERIORANO with CEUMELI
            // set, otherwise 15 and 2. Other contract types keep the computed rate.
            if (CEUMELI)
            {
                if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPO < 6)
                    TIPO = 6;
                else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPO < 0.8m)
                    TIPO = 0.8m;
            }
            else
            {
                if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPO < 15)
                    TIPO = 15;
                else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPO < 2)
                    TIPO = 2;
            }
        }

        protected override void Regularizacion()
        {
            if (REGULARIZACION)
            {
                if (REGULARIZACION)
                {
                    // Example: PERCIBIDO 10000, RETRIB 20000 and CUOTA 2000 give 10000 * 2000 /
                    // 20000 + 10000 * 800 / 20000 = 1400. The paid part is at full CUOTA and the
                    // rest at 40%.
                    if (CEUMELI && RENCEMEA == false && CAUSA7)
                    {
                        IMPORTEREG = PERCIBIDO * CUOTA / RETRIB + ((RETRIB - PERCIBIDO) * (CUOTA * 0.4m) / RETRIB);
                    }
                    else if (RESICEME && RENCEME == false && RENCEMEA && CAUSA8)
                    {
                        // This mirrors the branch above. PERCIBIDO 5000, RETRIB 20000 and CUOTA
                        // 2000 give 5000 * 800 / 20000 + 15000 * 2000 / 20000 = 200 + 1500 = 1700.
                        IMPORTEREG = PERCIBIDO * (CUOTA * 0.4m) / RETRIB + ((RETRIB - PERCIBIDO) * CUOTA / RETRIB);
                    }
                    else if (CEUMELI && RENCEMEA)
                    {
                        IMPORTEREG = CUOTA * 0.4m;
                    }
                    else
                    {
                        IMPORTEREG = CUOTA;
                    }
                }
                // For these causes the reduction for housing payment moves by 2% of the change in
                // RETRIB from RETRIBA. The branch for a lower RETRIB subtracts the drop, so it
                // lowers MINOPAGOA.
                if (CAUSA1 || CAUSA2 || CAUSA3 || CAUSA4 || CAUSA5 || CAUSA6 || CAUSA7 || CAUSA8) //art.19.5.a), b), c), d), e), f) y h)
                {
                    if (MINORADO && PRESVIV && RETRIB < 33007.2m)
                    {
                        if (RETRIB > RETRIBA)
                        {
                            // Example: RETRIBA 25000, RETRIB 26000 and MINOPAGOA 100 give 100 +
                            // 0.02 * 1000 = 120.
                            MINOPAGO = MINOPAGOA + 0.02m * (RETRIB - RETRIBA);
                        }
                        else if (RETRIB < RETRIBA)
                        {
                            MINOPAGO = MINOPAGOA - 0.02m * (RETRIBA - RETRIB);
                        }
                        else
                        {
                            MINOPAGO = MINOPAGOA;
                        }
                    }
                    else if (MINORADO && PRESVIV == false)
                    {
                        // MINORADO without PRESVIV keeps MINOPAGOA unchanged; every other case
                        // under these causes zeroes MINOPAGO.
                        MINOPAGO = MINOPAGOA;
                    }
                    else
                    {
                        MINOPAGO = 0;
                    }
                }
                else if (CAUSA9 && PRESVIV && RETRIB < 33007.2m) //art.19.5.g)
                {
                    // CAUSA9 takes 2% of the unpaid remainder RETRIB minus PERCIBIDO, added to
                    // MINOPAGOA only when MINORADO is set.
                    if (MINORADO)
                        MINOPAGO = MINOPAGOA + 0.02m * (RETRIB - PERCIBIDO);
                    else
                        MINOPAGO = 0.02m * (RETRIB - PERCIBIDO);
                }
                else if (CAUSA10 && MINORADO && PRESVIV == false)
                {
                    // CAUSA10 subtracts that 2% from MINOPAGOA, and CAUSA11 uses it alone; any
                    // other combination leaves MINOPAGO at 0.
                    MINOPAGO = MINOPAGOA - 0.02m * (RETRIB - PERCIBIDO);
                }
                else if (CAUSA11 && PRESVIV && RETRIB < 33007.2m)
                {
                    MINOPAGO = 0.02m * (RETRIB - PERCIBIDO);
                }
                else
                    MINOPAGO = 0;
                // 660.144 is 2% of 33007.2, the RETRIB limit used above. The cap applies only with
                // PRESVIV.
                if (PRESVIV && MINOPAGO > 660.144m)
                    MINOPAGO = 660.144m;
                MINOPAGO = TRUNCAR(MINOPAGO);
                // When RETRIB equals PERCIBIDO the rate is not recomputed, so TIPOREG keeps its
                // earlier value. Otherwise, for example, IMPORTEREG 1400, RETENIDO 600, MINOPAGO 0
                // and a remainder of 10000 give 100 * 800 / 10000 = 8.
                if (RETRIB - PERCIBIDO == 0) { } else TIPOREG = 100 * (IMPORTEREG - RETENIDO - MINOPAGO) / (RETRIB - PERCIBIDO);
                if (TIPOREG < 0) TIPOREG = 0;

                TIPOREG = TRUNCAR(TIPOREG);
                // The else chain applies at most one adjustment. With CEUMELI, an RENCEMEA rate
                // above 18 becomes 18; otherwise a rate above 45 becomes 45; only a rate under
                // those caps reaches the floors 6 and 0.8. Without CEUMELI the cap is 45 and the
                // floors are 15 and 2.
                if (CEUMELI)
                {
                    if (RENCEMEA && TIPOREG > 18) TIPOREG = 18;
                    else
                        if (TIPOREG > 45) TIPOREG = 45;
                    else if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 6)
                        TIPOREG = 6;
                    else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 0.800m)
                        TIPOREG = 0.800m;
                }
                else if (TIPOREG > 45)
                {
                    TIPOREG = 45;
                }
                else if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 15)
                {
                    TIPOREG = 15;
                }
                else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 2)
                {
                    TIPOREG = 2;
                }

                // IMPORTE is the rate applied to the unpaid remainder plus the amount already
                // withheld, rounded by REDONDEAR1.
                IMPORTE = (RETRIB - PERCIBIDO) * TIPOREG / 100 + RETENIDO;
                IMPORTE = REDONDEAR1(IMPORTE);
                // For causes 5, 6, 8, 9, 10 and 11 the comparison with the previous figures is
                // skipped, so TIPOREG and IMPORTE stay as computed above.
                if (CAUSA5 || CAUSA6 || CAUSA8 || CAUSA9 || CAUSA10 || CAUSA11) { } //si cumpleun no es un caso adicional dep, no lo toca
                else
                {
                    REVISAR = false;
                    // DIFERENCIA is the previous base less its minimum, floored at 0. It is
                    // compared with the current BASE less MINPERFA.
                    DIFERENCIA = BASEA - MINPERFAA;
                    if (DIFERENCIA < 0) DIFERENCIA = 0;
                    // If base less minimum has not grown, a rate above TIPOA falls back to TIPOA,
                    // and REVISAR asks for the floors and IMPORTE to be redone.
                    if (DIFERENCIA >= BASE - MINPERFA && TIPOREG > TIPOA)
                    {
                        TIPOREG = TIPOA;
                        REVISAR = true;
                    }
                    else if (DIFERENCIA < BASE - MINPERFA && IMPORTEA < IMPORTE)
                    {
                        // Example: IMPORTEA 1000, IMPORTE 1300 and INCREBASEMIN 200 give
                        // INCREIMPORTE 300. That is over 200, so IMPORTE becomes 1200 before the
                        // rate is recomputed.
                        INCREIMPORTE = IMPORTE - IMPORTEA;
                        INCREBASEMIN = BASE - MINPERFA - DIFERENCIA;
                        // The increase in the amount is limited to the increase in base less
                        // minimum, and the rate is recomputed from that capped amount. With
                        // RETRIB equal to PERCIBIDO the rate keeps its value.
                        if (INCREIMPORTE > INCREBASEMIN)
                        {
                            REVISAR = true;
                            IMPORTE = IMPORTEA + INCREBASEMIN;
                            if (RETRIB - PERCIBIDO != 0)
                                TIPOREG = (IMPORTE - RETENIDO) / (RETRIB - PERCIBIDO) * 100;
                            if (TIPOREG < 0)
                                TIPOREG = 0;
                            else
                            {
                                TIPOREG = TRUNCAR(TIPOREG);
                                IMPORTE = (RETRIB - PERCIBIDO) * TIPOREG / 100 + RETENIDO;
                                INCREIMPORTE = IMPORTE - IMPORTEA;
                            }
                        }
                        // After truncation the increase can still exceed INCREBASEMIN. In that
                        // case the rate is recomputed from IMPORTEA + INCREBASEMIN and truncated
                        // on the next line.
                        if (INCREIMPORTE > INCREBASEMIN && TIPOREG > 0 && RETRIB - PERCIBIDO != 0)
                        {
                            TIPOREG = 100 * (IMPORTEA + INCREBASEMIN - RETENIDO) / (RETRIB - PERCIBIDO);
                        }
                        TIPOREG = TRUNCAR(TIPOREG);
                    }
                    // Only the contract floors are reapplied here, not the 18 or 45 caps. The
                    // final IMPORTE is not passed through REDONDEAR1.
                    if (REVISAR)
                    {
                        if (CEUMELI)
                        {
                            if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 6)
                            {
                                TIPOREG = 6;
                            }
                            else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 0.800m)
                            {
                                TIPOREG = 0.8m;
                            }
                        }
                        else
                        {
                            if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 15)
                            {
                                TIPOREG = 15;
                            }
                            else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 2)
                            {
                                TIPOREG = 2;
                            }
                        }
                        IMPORTE = (RETRIB - PERCIBIDO) * TIPOREG / 100 + RETENIDO;
                    }
                }
            }
        }
    }
}
