/*
 * Extends DatosCalculoIRPF20190101Dto and keeps its other steps, replacing ESCALA with a
 * six-bracket progressive scale and Regularizacion with a copy that adds one more case for
 * IMPORTEREG. ESCALA is a virtual override, so the parent's RendimientosSujetosARentencion also
 * uses the new scale for CUOTA1 and CUOTA2.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    [MapFrom(typeof(DatosCalculoIRPF))]
    public class DatosCalculoIRPF20210101Dto : DatosCalculoIRPF20190101Dto
    {
        public DatosCalculoIRPF20210101Dto()
        {
        }
        /// <summary>
        /// Finds the bracket holding myBASE, then adds RESU1, the fixed amount due at the bracket's
        /// lower limit, to the bracket rate times the excess over that limit. Each RESU1 equals the
        /// previous RESU1 plus the full previous bracket at its rate. For example, 12450 * 0.19 =
        /// 2365.50, and 2365.50 + 7750 * 0.24 = 4225.50, so the scale has no jump at a limit.
        /// </summary>
        protected override decimal ESCALA(decimal myBASE)
        {
            decimal RESU = 0;
            decimal RESU1 = 0;
            decimal PORCEN = 0;
            decimal BASE1 = 0;
            // The bounds use strict less-than, so a base of exactly 12450 falls in the second
            // bracket and still yields 2365.50. The local BASE1 hides the inherited BASE1 field,
            // which this method leaves untouched. A negative myBASE lands in the first bracket and
            // gives a negative result.
            if (myBASE < 12450)
            {
                RESU1 = 0;
                PORCEN = 0.19m;
                BASE1 = 0;
            }
            else
                if (myBASE < 20200)
            {
                RESU1 = 2365.50m;
                PORCEN = 0.24m;
                BASE1 = 12450;
            }
            else
            if (myBASE < 35200)
            {
                RESU1 = 4225.50m;
                PORCEN = 0.30m;
                BASE1 = 20200;
            }
            else
                if (myBASE < 60000)
            {
                RESU1 = 8725.50m;
                PORCEN = 0.37m;
                BASE1 = 35200;
            }
            else
            if (myBASE < 300000)
            {
                RESU1 = 17901.50m;
                PORCEN = 0.45m;
                BASE1 = 60000;
            }
            else
            {
                RESU1 = 125901.50m;
                PORCEN = 0.47m;
                BASE1 = 300000;
            }
            // Example: myBASE 25000 falls in the 20200 bracket and gives 4225.50 + 4800 * 0.30 =
            // 5665.50.
            decimal RESU2 = (myBASE - BASE1) * PORCEN;
            RESU = RESU1 + RESU2;
            return RESU;
        }
        /// <summary>
        /// The steps match the parent's Regularizacion except for the added CAUSA6 case for
        /// IMPORTEREG. A change to one copy is not picked up by the other.
        /// </summary>
        protected override void Regularizacion()
        {
            if (REGULARIZACION)
            {
                if (REGULARIZACION)
                {
                    if (CEUMELI && RENCEMEA == false && CAUSA7)
                    {
                        IMPORTEREG = PERCIBIDO * CUOTA / RETRIB + ((RETRIB - PERCIBIDO) * (CUOTA * 0.4m) / RETRIB);
                    }
                    else if (RESICEME && RENCEME == false && RENCEMEA && CAUSA8)
                    {
                        IMPORTEREG = PERCIBIDO * (CUOTA * 0.4m) / RETRIB + ((RETRIB - PERCIBIDO) * CUOTA / RETRIB);
                    }
                    else if (!RESICEME && !RENCEME && RENCEMEA && CAUSA6)
                    {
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
                // MINOPAGO follows the parent's rules: the 2% adjustments require PRESVIV and
                // RETRIB under 33007.2, then the result is capped at 660.144 and truncated.
                if (CAUSA1 || CAUSA2 || CAUSA3 || CAUSA4 || CAUSA5 || CAUSA6 || CAUSA7 || CAUSA8) //art.19.5.a), b), c), d), e), f) y h)
                {
                    if (MINORADO && PRESVIV && RETRIB < 33007.2m)
                    {
                        if (RETRIB > RETRIBA)
                        {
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
                        MINOPAGO = MINOPAGOA;
                    }
                    else
                    {
                        MINOPAGO = 0;
                    }
                }
                else if (CAUSA9 && PRESVIV && RETRIB < 33007.2m) //art.19.5.g)
                {
                    if (MINORADO)
                        MINOPAGO = MINOPAGOA + 0.02m * (RETRIB - PERCIBIDO);
                    else
                        MINOPAGO = 0.02m * (RETRIB - PERCIBIDO);
                }
                else if (CAUSA10 && MINORADO && PRESVIV == false)
                {
                    MINOPAGO = MINOPAGOA - 0.02m * (RETRIB - PERCIBIDO);
                }
                else if (CAUSA11 && PRESVIV && RETRIB < 33007.2m)
                {
                    MINOPAGO = 0.02m * (RETRIB - PERCIBIDO);
                }
                else
                    MINOPAGO = 0;
                if (PRESVIV && MINOPAGO > 660.144m)
                    MINOPAGO = 660.144m;
                MINOPAGO = TRUNCAR(MINOPAGO);
                // When RETRIB equals PERCIBIDO the division is skipped, and TIPOREG keeps its
                // previous value through the clamps below.
                if (RETRIB - PERCIBIDO == 0) { } else TIPOREG = 100 * (IMPORTEREG - RETENIDO - MINOPAGO) / (RETRIB - PERCIBIDO);
                if (TIPOREG < 0) TIPOREG = 0;

                TIPOREG = TRUNCAR(TIPOREG);
                if (CEUMELI)
                {
                    // As in the parent, at most one of the 18 cap, the 45 cap or a contract floor
                    // applies.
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

                IMPORTE = (RETRIB - PERCIBIDO) * TIPOREG / 100 + RETENIDO;
                IMPORTE = REDONDEAR1(IMPORTE);
                // CAUSA6 appears both in the new IMPORTEREG case and in this skip list, so such a
                // worker never goes through the previous-period comparison.
                if (CAUSA5 || CAUSA6 || CAUSA8 || CAUSA9 || CAUSA10 || CAUSA11) { } //si cumpleun no es un caso adicional dep, no lo toca
                else
                {
                    REVISAR = false;
                    DIFERENCIA = BASEA - MINPERFAA;
                    if (DIFERENCIA < 0) DIFERENCIA = 0;
                    // A rate above TIPOA falls back to it when base less minimum has not grown.
                    // When it has grown and IMPORTE is larger, the amount's increase is capped at
                    // the base increase instead.
                    if (DIFERENCIA >= BASE - MINPERFA && TIPOREG > TIPOA)
                    {
                        TIPOREG = TIPOA;
                        REVISAR = true;
                    }
                    else if (DIFERENCIA < BASE - MINPERFA && IMPORTEA < IMPORTE)
                    {
                        INCREIMPORTE = IMPORTE - IMPORTEA;
                        INCREBASEMIN = BASE - MINPERFA - DIFERENCIA;
                        if (INCREIMPORTE > INCREBASEMIN)
                        {
                            REVISAR = true;
                            IMPORTE = IMPORTEA + INCREBASEMIN;
                            // When RETRIB equals PERCIBIDO, the capped IMPORTE is set but TIPOREG
                            // is not recomputed from it.
                            if (RETRIB - PERCIBIDO == 0) { } else TIPOREG = (IMPORTE - RETENIDO) / (RETRIB - PERCIBIDO) * 100;
                            if (TIPOREG < 0)
                                TIPOREG = 0;
                            else
                            {
                                TIPOREG = TRUNCAR(TIPOREG);
                                IMPORTE = (RETRIB - PERCIBIDO) * TIPOREG / 100 + RETENIDO;
                                INCREIMPORTE = IMPORTE - IMPORTEA;
                            }
                        }
                        // The rate is recomputed from the capped amount when truncation still
                        // leaves the increase above INCREBASEMIN.
                        if (INCREIMPORTE > INCREBASEMIN && TIPOREG > 0 && RETRIB - PERCIBIDO != 0)
                        {
                            TIPOREG = 100 * (IMPORTEA + INCREBASEMIN - RETENIDO) / (RETRIB - PERCIBIDO);
                        }
                        TIPOREG = TRUNCAR(TIPOREG);
                    }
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
                        // Only the contract floors are reapplied before IMPORTE is rebuilt from
                        // the final TIPOREG, and this IMPORTE is not passed through REDONDEAR1.
                        IMPORTE = (RETRIB - PERCIBIDO) * TIPOREG / 100 + RETENIDO;
                    }
                }
            }
        }
    }
}
