/*
 * Overrides the regularisation step of DatosCalculoIRPF20210101Dto for a DTO mapped from the
 * DatosCalculoIRPF entity, reading and writing fields declared on the base DTO rather than its
 * own. The flow runs in a fixed order. It first chooses the regularised quota IMPORTEREG, then
 * derives MINOPAGO. It turns what is left of the quota, after RETENIDO and MINOPAGO, into a rate
 * TIPOREG over the pay still to be received (RETRIB - PERCIBIDO). It then clamps that rate and
 * computes IMPORTE. For some causes it finally limits how much IMPORTE may grow against the prior
 * values BASEA, MINPERFAA, IMPORTEA and TIPOA.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    [MapFrom(typeof(DatosCalculoIRPF))]
    public class DatosCalculoIRPF20211021Dto : DatosCalculoIRPF20210101Dto
    {
        #region Constructor

        public DatosCalculoIRPF20211021Dto()
        {
        }

        #endregion

        /// <summary>
        /// Does nothing unless REGULARIZACION is set. Every result goes into base fields, so any
        /// later step reads the values left here.
        /// </summary>
        protected override void Regularizacion()
        {
            if (REGULARIZACION)
            {
                if (REGULARIZACION)
                {

                    //12 - REGORD4
                    if (CEUMELI && RENCEMEA == false && CAUSA7)
                    {
                        // The pay already received is weighted by the full CUOTA, and the rest by
                        // 40% of it. With PERCIBIDO 10000, RETRIB 30000 and CUOTA 6000, this gives
                        // 2000 + 20000*2400/30000 = 2000 + 1600 = 3600.
                        IMPORTEREG = PERCIBIDO * CUOTA / RETRIB + (RETRIB - PERCIBIDO) * (CUOTA * 0.4M) / RETRIB;
                    }
                    // 13 - REGORD5
                    else if (RESICEME && RENCEME == false && RENCEMEA && CAUSA8)
                    {
                        // This is the mirror of the REGORD4 case, with 40% on the part already
                        // received. The same inputs give 800 + 4000 = 4800.
                        IMPORTEREG = PERCIBIDO * (CUOTA * 0.4M) / RETRIB + (RETRIB - PERCIBIDO) * CUOTA / RETRIB;
                    }
                    // 13 - REGORD5
                    else if (RESICEME == false && RENCEME == false && RENCEMEA && CAUSA6)
                    {
                        IMPORTEREG = PERCIBIDO * (CUOTA * 0.4M) / RETRIB + (RETRIB - PERCIBIDO) * CUOTA / RETRIB;
                    }

                    // 15 - REGORD7
                    else if (CEUMELI && RENCEMEA)
                    {
                        IMPORTEREG = CUOTA * 0.4M;
                    }
                    else
                    {
                        IMPORTEREG = CUOTA;
                    }
                }

                // The CAUSA9, CAUSA10 and CAUSA11 branches below are reached only when none of
                // CAUSA1 to CAUSA8 is set. In every other case MINOPAGO ends at 0.
                if (CAUSA1 || CAUSA2 || CAUSA3 || CAUSA4 || CAUSA5 || CAUSA6 || CAUSA7 || CAUSA8)
                {
                    // The housing-loan reduction only changes while RETRIB is under 33007.2. It
                    // moves by 2% of the change in pay. When RETRIB is below RETRIBA, adding
                    // the negative difference lowers MINOPAGO.
                    if (MINORADO && PRESVIV && RETRIB < 33007.2M)
                    {
                        if (RETRIB > RETRIBA)
                            MINOPAGO = MINOPAGOA + 0.02M * (RETRIB - RETRIBA);

                        else if (RETRIB < RETRIBA)
                            MINOPAGO = MINOPAGOA + 0.02M * (RETRIB - RETRIBA);
                        else
                            MINOPAGO = MINOPAGOA;
                    }
                    else if (MINORADO && PRESVIV == false)
                    {
                        MINOPAGO = MINOPAGOA;
                    }
                    else
                        MINOPAGO = 0;

                }
                else
                    if (CAUSA9 && PRESVIV && RETRIB < 33007.20M)
                    {
                        // The increase is taken over the pay still to come (RETRIB - PERCIBIDO).
                        // When MINORADO is set it is added on top of MINOPAGOA.
                        if (MINORADO) MINOPAGO = MINOPAGOA + 0.02M * (RETRIB - PERCIBIDO); else MINOPAGO = 0.02M * (RETRIB - PERCIBIDO);
                    }
                else
                            if (CAUSA10 && MINORADO && PRESVIV == false)
                {
                    MINOPAGO = MINOPAGOA - 0.02M * (RETRIB - PERCIBIDO);
                }
                else
                                if (CAUSA11 && PRESVIV && RETRIB < 33007.20M)
                {
                    MINOPAGO = 0.02M * (RETRIB - PERCIBIDO);
                }
                else MINOPAGO = 0;

                // The cap 660.144 equals 0.02 * 33007.2, the most the 2% term can reach under the
                // RETRIB limit.
                if (PRESVIV && MINOPAGO > 660.1440M)
                    MINOPAGO = 660.1440M;

                MINOPAGO = TRUNCAR(MINOPAGO);

                if (RETRIB - PERCIBIDO == 0)
                {
                }
                else
                    TIPOREG = 100M * (IMPORTEREG - RETENIDO - MINOPAGO) / (RETRIB - PERCIBIDO);

                if (TIPOREG < 0) TIPOREG = 0;

                TIPOREG = TRUNCAR(TIPOREG);

                // With CEUMELI set, the ceiling is 19 when RENCEMEA is also set and 47 otherwise.
                // The contract floors of 6 and 0.8 apply only when no ceiling was hit. Without
                // CEUMELI, the ceiling is 47 and the floors are 15 and 2.
                if (CEUMELI)
                {
                    if (RENCEMEA && TIPOREG > 19M)
                        TIPOREG = 19;
                    else
                       if (TIPOREG > 47M)
                        TIPOREG = 47;
                    else
                            if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 6)
                        TIPOREG = 6;
                    else
                                if (CONTRATO == TIPO_CONTRATO.ESPECIAL && (TIPOREG) < 0.8M)
                        TIPOREG = 0.8M;
                }
                else
                {
                    if (TIPOREG > 47M)
                    {
                        TIPOREG = 47;
                    }
                    else
                        if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 15)
                    {
                        TIPOREG = 15;
                    }
                    else
                            if ((CONTRATO == TIPO_CONTRATO.ESPECIAL) && (TIPOREG) < 2)
                    {
                        TIPOREG = 2;
                    }
                }

                // The rate applies only to the pay still to come, and RETENIDO is added back. For
                // example, 20000 * 13 / 100 + 1000 = 3600.
                IMPORTE = (RETRIB - PERCIBIDO) * TIPOREG / 100 + RETENIDO;
                IMPORTE = REDONDEAR1(IMPORTE);

                // The growth limit below is skipped for CAUSA5, CAUSA6, CAUSA8, CAUSA9, CAUSA10
                // and CAUSA11. It runs for the other causes, and also when no cause is set.
                if (CAUSA5 || CAUSA6 || CAUSA8 || CAUSA9 || CAUSA10 || CAUSA11)
                {
                }
                else
                {

                    REVISAR = false;

                    DIFERENCIA = BASEA - MINPERFAA;
                    if (DIFERENCIA < 0) DIFERENCIA = 0;

                    // If the prior base net of minimums, floored at 0, is at least the current
                    // one, the rate may not exceed TIPOA. Otherwise the rise in IMPORTE is held to
                    // the rise in that net base.
                    if (DIFERENCIA >= BASE - MINPERFA && TIPOREG > TIPOA)
                    {
                        TIPOREG = TIPOA;
                        REVISAR = true;
                    }
                    else
                         if (DIFERENCIA < BASE - MINPERFA && IMPORTEA < IMPORTE)
                    {
                        INCREIMPORTE = IMPORTE - IMPORTEA;
                        INCREBASEMIN = BASE - MINPERFA - DIFERENCIA;
                        // Example: BASE - MINPERFA is 16000 and DIFERENCIA is 15000, so
                        // INCREBASEMIN is 1000. With IMPORTEA 2000 and IMPORTE 3600, the increase
                        // of 1600 is too large. IMPORTE becomes 3000, and TIPOREG becomes (3000 -
                        // 1000) / 20000 * 100 = 10.
                        if (INCREIMPORTE > INCREBASEMIN)
                        {
                            REVISAR = true;
                            IMPORTE = IMPORTEA + INCREBASEMIN;
                            if (RETRIB - PERCIBIDO != 0) TIPOREG = (IMPORTE - RETENIDO) / (RETRIB - PERCIBIDO) * 100;
                            if (TIPOREG < 0) TIPOREG = 0;
                            else
                            {
                                TIPOREG = TRUNCAR(TIPOREG);
                                IMPORTE = ((RETRIB - PERCIBIDO) * TIPOREG) / 100 + RETENIDO;
                                INCREIMPORTE = IMPORTE - IMPORTEA;
                            }
                        }
                        // This runs only if truncating the rate and recomputing IMPORTE still
                        // leaves the increase above INCREBASEMIN. The rate is then rederived
                        // straight from the capped amount.
                        if (INCREIMPORTE > INCREBASEMIN && TIPOREG > 0 && RETRIB - PERCIBIDO != 0)
                        {
                            TIPOREG = 100 * (IMPORTEA + INCREBASEMIN - RETENIDO) / (RETRIB - PERCIBIDO);
                        }

                        TIPOREG = TRUNCAR(TIPOREG);
                    }

                    // After a revision, only the contract floors are applied again, not the
                    // ceilings. IMPORTE is then rebuilt from the final rate.
                    if (REVISAR)
                    {
                        if (CEUMELI)
                        {
                            if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 6)
                            {
                                TIPOREG = 6;
                            }
                            else
                                if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 0.8M)
                            {
                                TIPOREG = 0.8M;
                            }
                        }
                        else
                        {
                            if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 15)
                            {
                                TIPOREG = 15;
                            }
                            else
                                if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 2)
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
