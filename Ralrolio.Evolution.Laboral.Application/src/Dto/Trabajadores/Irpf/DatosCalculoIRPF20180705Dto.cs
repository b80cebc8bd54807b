/*
 * Overrides the later withholding steps on top of the minimum calculation from
 * DatosCalculoIRPF20180101Dto, sharing all state through inherited fields. RED20 is derived from
 * RNT. CuotaDeRetencion decides EXENTOS and, unless the worker is exempt, calls
 * RendimientosSujetosARentencion, which builds CUOTA and caps it by LIMITE. The loan step turns
 * CUOTA into DIFERENCIAPOSITIVA, which TipoRetencionAplicable turns into TIPO. Regularizacion
 * reads CUOTA and MINPERFA to derive TIPOREG and IMPORTE, so it has to run after those steps.
 */
using Ralrolio.Core.Domain.Entities;

using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf {
    [MapFrom(typeof(DatosCalculoIRPF))]
    public class DatosCalculoIRPF20180705Dto : DatosCalculoIRPF20180101Dto {
        public DatosCalculoIRPF20180705Dto() : base() { }

        /// <summary>
        /// RED20 is piecewise in RNT, and the bands meet at their edges: 11250 gives 4632.5 in both
        /// the first and second formulas, and 16825 gives 0. For RNT 12000 the second band gives
        /// 2832.8125 + 0.5 × 2732.1875 = 4198.90625 before REDONDEAR1.
        /// </summary>
        protected override void ReduccionPorObtencionDeRendimientosDelTrabajo() {
            //RED20
            if (RNT <= 11250)
                RED20 = 4632.5m;
            else if (RNT <= 13115)
                RED20 = 3700m - 1.15625m * (RNT - 11250) + 0.5m * (5565m - (3700m - 1.15625m * (RNT - 11250)));
            else if (RNT <= 14450)
                RED20 = 3700m - 1.15625m * (RNT - 11250) + 0.5m * (5565m - 1.5m * (RNT - 13115) - (3700m - 1.15625m * (RNT - 11250)));
            else if (RNT <= 16825)
                RED20 = 0.5m * (5565m - 1.5m * (RNT - 13115));
            else
                RED20 = 0;
            RED20 = REDONDEAR1(RED20);
        }

        protected override void CuotaDeRetencion() {
            //EXENTOS
            if (SITUPER != SITUACION_LABORAL.SITUACION_LABORAL_DEMANDANTES_OCUPADOS_MOVILIDAD_SUBSIDIO && SITUPER != SITUACION_LABORAL.Desempleado)
            {
                // Outside the two listed situations, exemption needs RETRIB up to 17492 and then a
                // threshold chosen by SITUFAM and NUMDES; a single worker with no descendants gets
                // false. When no branch assigns EXENTOS, it keeps the value it already held.
                if (RETRIB <= 17492)
                {
                    if (SITUFAM == SITUACION_FAMILIAR.SolteroViudoDivorciadoSeparado)
                    {
                        EXENTOS = NUMDES == 1 && RETRIB <= 15168 || NUMDES > 1 && RETRIB <= 16730;
                    }

                    else if (SITUFAM == SITUACION_FAMILIAR.CasadoConyugeCargo)
                    {
                        EXENTOS = NUMDES == 0 && RETRIB <= 14641 || NUMDES == 1 && RETRIB <= 15845 || NUMDES > 1 && RETRIB <= 17492;
                    }
                    else if (SITUFAM == SITUACION_FAMILIAR.CasadoSinConyugeCargo)
                    {
                        EXENTOS = NUMDES == 0 && RETRIB <= 12643 || NUMDES == 1 && RETRIB <= 13455 || NUMDES > 1 && RETRIB <= 14251;
                    }
                }
                
            }
            else if (SITUPER == SITUACION_LABORAL.SITUACION_LABORAL_DEMANDANTES_OCUPADOS_MOVILIDAD_SUBSIDIO || SITUPER == SITUACION_LABORAL.Desempleado)
            {
                // These situations use thresholds raised by PENSION plus DESEM: with both at 1000,
                // the married, dependent-spouse, no-descendant limit becomes 16576.
                if (RETRIB <= 17386 + PENSION + DESEM)
                {
                    if (SITUFAM == SITUACION_FAMILIAR.SolteroViudoDivorciadoSeparado)
                    {
                        EXENTOS = NUMDES == 1 && RETRIB <= 15106.50m + PENSION + DESEM || NUMDES > 1 && RETRIB <= 16451.50m + PENSION + DESEM;
                    }

                    else if (SITUFAM == SITUACION_FAMILIAR.CasadoConyugeCargo)
                    {
                        EXENTOS = NUMDES == 0 && RETRIB <= 14576 + PENSION + DESEM || NUMDES == 1 && RETRIB <= 15733 + PENSION + DESEM || NUMDES > 1 && RETRIB <= 17386 + PENSION + DESEM;
                    }
                    else if (SITUFAM == SITUACION_FAMILIAR.CasadoSinConyugeCargo)
                    {
                        EXENTOS = NUMDES == 0 && RETRIB <= 13000 + PENSION + DESEM || NUMDES == 1 && RETRIB <= 13561.50m + PENSION + DESEM || NUMDES > 1 && RETRIB <= 14184 + PENSION + DESEM;
                    }
                }
            }
            
            // An exempt worker gets CUOTA and TIPO of zero and the scale is never applied.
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

        protected override void RendimientosSujetosARentencion() {
            //CUOTA1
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

            //CUOTA2
            if (ANUALIDADES > 0 && BASE - ANUALIDADES > 0)
            {
                // Under the same split, the minimum fed to the scale is raised by 1980.
                CUOTA2 = ESCALA(MINPERFA + 1980);
            }
            else
            {
                CUOTA2 = ESCALA(MINPERFA);
            }

            //CUOTA
            CUOTA = CUOTA1 > CUOTA2 ? CUOTA1 - CUOTA2 : 0;
            // CUOTA is the base quota minus the minimum quota, floored at zero. Up to RETRIB 22000
            // it is then capped at 43% of the excess over the exemption threshold: single, one
            // descendant and RETRIB 16000 give LIMITE (16000 − 15168) × 0.43 = 357.76. Cases with
            // no branch, such as single with NUMDES 0, leave LIMITE unchanged.
            if(SITUPER != SITUACION_LABORAL.SITUACION_LABORAL_DEMANDANTES_OCUPADOS_MOVILIDAD_SUBSIDIO && SITUPER != SITUACION_LABORAL.Desempleado && RETRIB <= 22000)
            {
                if (SITUFAM == SITUACION_FAMILIAR.SolteroViudoDivorciadoSeparado)
                {
                    if (NUMDES == 1)
                        LIMITE = (RETRIB - 15168) * 0.43m;
                    else if (NUMDES > 1)
                        LIMITE = (RETRIB - 16730) * 0.43m;
                }


                else if (SITUFAM == SITUACION_FAMILIAR.CasadoConyugeCargo)
                {
                    if (NUMDES == 0)
                        LIMITE = (RETRIB - 14641) * 0.43m;
                    else if (NUMDES == 1)
                        LIMITE = (RETRIB - 15845) * 0.43m;
                    else if (NUMDES > 1)
                        LIMITE = (RETRIB - 17492) * 0.43m;
                }
                else if (SITUFAM == SITUACION_FAMILIAR.CasadoSinConyugeCargo)
                {
                    if (NUMDES == 0)
                        LIMITE = (RETRIB - 12643) * 0.43m;
                    else if (NUMDES == 1)
                        LIMITE = (RETRIB - 13455) * 0.43m;
                    else if (NUMDES > 1)
                        LIMITE = (RETRIB - 14251) * 0.43m;
                }
                
                if (CUOTA > LIMITE)
                    CUOTA = LIMITE;
            }

            // Applies the same cap for these situations, measured from the thresholds raised by
            // PENSION plus DESEM.
            if ((SITUPER == SITUACION_LABORAL.SITUACION_LABORAL_DEMANDANTES_OCUPADOS_MOVILIDAD_SUBSIDIO || SITUPER == SITUACION_LABORAL.Desempleado) && RETRIB <= 22000)
            {
                if (SITUFAM == SITUACION_FAMILIAR.SolteroViudoDivorciadoSeparado)
                {
                    if (NUMDES == 1)
                        LIMITE = (RETRIB - (15106.50m + PENSION + DESEM)) * 0.43m;
                    else if (NUMDES > 1)
                        LIMITE = (RETRIB - (16451.50m + PENSION + DESEM)) * 0.43m;
                }
                else if (SITUFAM == SITUACION_FAMILIAR.CasadoConyugeCargo)
                {
                    if (NUMDES == 0)
                        LIMITE = (RETRIB - (14576 + PENSION + DESEM)) * 0.43m;
                    else if (NUMDES == 1)
                        LIMITE = (RETRIB - (15733 + PENSION + DESEM)) * 0.43m;
                    else if (NUMDES > 1)
                        LIMITE = (RETRIB - (17386 + PENSION + DESEM)) * 0.43m;
                }
                else if (SITUFAM == SITUACION_FAMILIAR.CasadoSinConyugeCargo)
                {
                    if (NUMDES == 0)
                        LIMITE = (RETRIB - (13000 + PENSION + DESEM)) * 0.43m;
                    else if (NUMDES == 1)
                        LIMITE = (RETRIB - (13561.50m + PENSION + DESEM)) * 0.43m;
                    else if (NUMDES > 1)
                        LIMITE = (RETRIB - (14184 + PENSION + DESEM)) * 0.43m;
                }

                if (CUOTA > LIMITE)
                    CUOTA = LIMITE;
            }
        }

        protected override void AplicacionDeLaReduccionPorPagoDePrestamosParaViviendaHabutual() {
            // MINOPAGO is 2% of RETRIB when PRESVIV is set and RETRIB is under 33007.20, so 20000
            // gives 400. With CEUMELI only 40% of CUOTA is used, and a negative difference becomes
            // zero.
            MINOPAGO = RETRIB < 33007.20m && PRESVIV ? 0.02m * RETRIB : 0;
            if (CEUMELI)
                DIFERENCIAPOSITIVA = (CUOTA * 0.40m) - MINOPAGO;
            else
                DIFERENCIAPOSITIVA = CUOTA - MINOPAGO;

            if (DIFERENCIAPOSITIVA < 0)
                DIFERENCIAPOSITIVA = 0;
        }

        protected override void TipoRetencionAplicable() {
            // TIPO is DIFERENCIAPOSITIVA as a percentage of RETRIB, so 1500 on 20000 gives 7.5
            // before TRUNCAR. The contract minimums are 15 and 2, or 8 and 1 under CEUMELI.
            TIPO = (100 * DIFERENCIAPOSITIVA) / RETRIB;
            TIPO = TRUNCAR(TIPO);

            if (CEUMELI)
            {
                if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPO < 8)
                    TIPO = 8;
                else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPO < 1)
                    TIPO = 1;
            }
            else
            {
                if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPO < 15)
                    TIPO = 15;
                else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPO < 2)
                    TIPO = 2;
            }
        }

        protected override void Regularizacion() {
            //REGULARIZACION

            if (REGULARIZACION)
            {
                if (REGULARIZACION)
                {
                    // RETRIB is split at PERCIBIDO, and one part is charged at full CUOTA and the
                    // other at 40%. With RETRIB 30000, PERCIBIDO 10000 and CUOTA 3000, this branch
                    // gives 1000 + 800 = 1800; the next branch swaps which part gets 40%.
                    if (CEUMELI && !RENCEMEA && (CAUSA7 || CAUSA11))
                    {
                        IMPORTEREG = PERCIBIDO * CUOTA / RETRIB + (RETRIB - PERCIBIDO) * (CUOTA * 0.4m) / RETRIB;
                    }
                    else if (RESICEME && !RENCEME && RENCEMEA && (CAUSA8 || CAUSA11))
                    {
                        IMPORTEREG = PERCIBIDO * (CUOTA * 0.4m) / RETRIB + (RETRIB - PERCIBIDO) * CUOTA / RETRIB;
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

                // Causes are tried in order. Under the first eight, MINOPAGO starts from MINOPAGOA
                // and moves by 2% of the change from RETRIBA to RETRIB, so 20000 to 25000 adds
                // 100.
                if (CAUSA1 || CAUSA2 || CAUSA3 || CAUSA4 || CAUSA5 || CAUSA6 || CAUSA7 || CAUSA8)
                {
                    if (MINORADO && PRESVIV && RETRIB < 330072 / 10m)
                    {
                        if (RETRIB > RETRIBA) {
                            MINOPAGO = MINOPAGOA + (0.02m * (RETRIB - RETRIBA));
                        }
                        else if (RETRIB < RETRIBA) {
                            MINOPAGO = MINOPAGOA - (0.02m * (RETRIBA - RETRIB));
                        }
                        else {
                            MINOPAGO = MINOPAGOA;
                        }
                        
                    }
                    else if (MINORADO && !PRESVIV)
                    {
                        MINOPAGO = MINOPAGOA;
                    }
                    else
                    {
                        MINOPAGO = 0;
                    }
                }
                else if (CAUSA9 && PRESVIV && RETRIB < 3300720 / 100.00m)
                {
                    if (MINORADO)
                        MINOPAGO = MINOPAGOA + 0.02m * (RETRIB - PERCIBIDO);
                    else
                        MINOPAGO = 0.02m * (RETRIB - PERCIBIDO);
                }
                else if (CAUSA10 && MINORADO && !PRESVIV)
                {
                    MINOPAGO = MINOPAGOA - 0.02m * (RETRIB - PERCIBIDO);
                }
                else if (CAUSA11)
                {
                    if (MINORADO && PRESVIV && RETRIB < 330072 / 10m)
                    {
                        if (RETRIB > RETRIBA)
                            MINOPAGO = MINOPAGOA + 0.02m * (RETRIB - RETRIBA);
                        else if (RETRIB < RETRIBA)
                            MINOPAGO = MINOPAGOA - 0.02m * (RETRIBA - RETRIB);
                        else
                            MINOPAGO = MINOPAGOA;
                    }
                    else if (MINORADO && !PRESVIV)
                        MINOPAGO = MINOPAGOA;
                    else if (!MINORADO && PRESVIV && RETRIB < 330072 / 10m)
                        MINOPAGO = 0.02m * (RETRIB - PERCIBIDO);
                    else
                        MINOPAGO = 0;
                }
                else
                    MINOPAGO = 0;

                // 660144 / 1000 is 660.144, which is 2% of 33007.2; with PRESVIV, MINOPAGO is
                // capped there and then truncated.
                if (PRESVIV && MINOPAGO > 660144 / 1000m)
                    MINOPAGO = 660144 / 1000.00m;
                MINOPAGO = TRUNCAR(MINOPAGO);

                // TIPOREG is the rate that RETRIB − PERCIBIDO must bear to reach IMPORTEREG after
                // RETENIDO and MINOPAGO: 1800, 500, 0 and 20000 give 6.5. When that part is zero,
                // TIPOREG is not recomputed.
                if (RETRIB - PERCIBIDO != 0)
                    TIPOREG = 100 * (IMPORTEREG - RETENIDO - MINOPAGO) / (RETRIB - PERCIBIDO);

                if (TIPOREG < 0)
                    TIPOREG = 0;
                TIPOREG = TRUNCAR(TIPOREG);
                // Only one adjustment in this chain applies. Under CEUMELI the ceiling is 23 with
                // RENCEMEA and 45 otherwise, with contract minimums of 8 and 1; without CEUMELI it
                // is 45, with minimums of 15 and 2.
                if (CEUMELI)
                {
                    if (RENCEMEA && TIPOREG > 23)
                        TIPOREG = 23;
                    else if (TIPOREG > 45)
                        TIPOREG = 45;
                    else if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 8)
                            TIPOREG = 8;
                    else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 1)
                            TIPOREG = 1;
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
                // Adds the rate on the remaining part to what was already withheld: 20000 × 6.5 /
                // 100 + 500 = 1800.
                IMPORTE = (RETRIB - PERCIBIDO) * TIPOREG / 100 + RETENIDO;
                IMPORTE = REDONDEAR1(IMPORTE);

                // The comparison with the previous period runs only when none of CAUSA5, CAUSA6 or
                // CAUSA8 to CAUSA11 is set.
                if (CAUSA5 || CAUSA6 || CAUSA8 || CAUSA9 || CAUSA10 || CAUSA11)
                {
                }
                else
                {
                    REVISAR = false;
                    DIFERENCIA = BASEA - MINPERFAA;
                    if (DIFERENCIA < 0)
                        DIFERENCIA = 0;

                    // If BASE − MINPERFA did not grow past the earlier margin, a rate above TIPOA
                    // falls back to TIPOA.
                    if (DIFERENCIA >= BASE - MINPERFA && TIPOREG > TIPOA)
                    {
                        TIPOREG = TIPOA;
                        REVISAR = true;
                    }
                    else if (DIFERENCIA < BASE - MINPERFA && IMPORTEA < IMPORTE)
                    {
                        // Otherwise the rise in IMPORTE may not exceed the rise in the margin.
                        // With IMPORTEA 1500, IMPORTE 1800 and INCREBASEMIN 200, IMPORTE becomes
                        // 1700; with RETENIDO 500 and a remaining part of 20000, TIPOREG becomes
                        // 6.
                        INCREIMPORTE = IMPORTE - IMPORTEA;
                        INCREBASEMIN = BASE - MINPERFA - DIFERENCIA;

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

                        // If the increase is still above INCREBASEMIN after truncation, the rate
                        // is taken again from the capped amount.
                        if (INCREIMPORTE > INCREBASEMIN && TIPOREG > 0 && RETRIB - PERCIBIDO != 0)
                        {
                            TIPOREG = 100 * (IMPORTEA + INCREBASEMIN - RETENIDO) / (RETRIB - PERCIBIDO);
                        }
                        TIPOREG = TRUNCAR(TIPOREG);
                    }

                    // A revised rate gets the contract minimums again, and IMPORTE is rebuilt from
                    // the final TIPOREG.
                    if (REVISAR)
                    {
                        if (CEUMELI)
                        {
                            if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 8)
                                TIPOREG = 8;
                            else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 1)
                                TIPOREG = 1;
                        }
                        else if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 15)
                        {
                            TIPOREG = 15;
                        }
                        else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 2)
                        {
                            TIPOREG = 2;
                        }
                        IMPORTE = (RETRIB - PERCIBIDO) * TIPOREG / 100 + RETENIDO;
                    }
                }
            }
        }
    }
}
