/*
 * Recomputes the withholding regularization as an override of Regularizacion from
 * DatosCalculoIRPF20230201Dto, and is mapped from DatosCalculoIRPF. It reads fields already set on
 * the object and fills IMPORTEREG, MINOPAGO, TIPOREG and IMPORTE in that order, each one feeding
 * the next. The regularized quota, less what was already withheld and less the reduction, is
 * spread over the pay still to come to give a truncated, clamped rate. For causes other than
 * CAUSA5 to CAUSA11, that result is then held against the previous period.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    [MapFrom(typeof(DatosCalculoIRPF))]
    public class DatosCalculoIRPF20240101Dto : DatosCalculoIRPF20230201Dto
    {
        public DatosCalculoIRPF20240101Dto() : base() { }

        protected override void Regularizacion()
        {
            if (REGULARIZACION)
            {
                if (REGULARIZACION)
                {
                    // Splits the quota by how much of RETRIB is already paid. The PERCIBIDO share
                    // bears the full CUOTA and the rest bears 40% of it. Example: RETRIB 30000,
                    // PERCIBIDO 10000 and CUOTA 6000 give 2000 + 1600 = 3600. The next two
                    // branches swap which share gets the 40%. Only the first matching branch
                    // applies, and a zero RETRIB makes these decimal divisions throw
                    // DivideByZeroException.
                    if (CEUMELI && !RENCEMEA && CAUSA7)
                    {
                        IMPORTEREG = (PERCIBIDO * CUOTA / RETRIB) + ((RETRIB - PERCIBIDO) * (CUOTA * 0.40M) / RETRIB);
                    }
                    else if (RESICEME && !RENCEME && RENCEMEA && CAUSA8)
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

                // For causes 1 to 8, MINOPAGOA moves by 2% of the change in RETRIB against
                // RETRIBA. Example: MINOPAGOA 100, RETRIBA 18000 and RETRIB 20000 give 100 + 0.02
                // * 2000 = 140; a lower RETRIB subtracts instead.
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
                else if (CAUSA11 && PRESVIV && RETRIB < 33007.20M)
                {
                    MINOPAGO = (0.02M * (RETRIB - PERCIBIDO));
                }
                else { MINOPAGO = (Decimal.Zero); }
                if (PRESVIV && MINOPAGO > 660.144M) { MINOPAGO = 660.144M; }
                MINOPAGO = TRUNCAR(MINOPAGO);
                // Rate over the pending pay. Example: IMPORTEREG 3600, RETENIDO 1000, MINOPAGO 140
                // and pending 20000 give 100 * 2460 / 20000 = 12.3. If RETRIB equals PERCIBIDO,
                // TIPOREG is not recomputed and keeps its value.
                if ((RETRIB - PERCIBIDO) != Decimal.Zero) { TIPOREG = 100.00M * (IMPORTEREG - RETENIDO - MINOPAGO) / (RETRIB - PERCIBIDO); }
                if (TIPOREG < Decimal.Zero) { TIPOREG = Decimal.Zero; }
                TIPOREG = TRUNCAR(TIPOREG);
                // Each chain makes at most one change. A rate above the ceiling (19 with RENCEMEA,
                // otherwise 47) is lowered; otherwise it is raised to the contract-type minimum.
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

                // With the figures above this gives 20000 * 12.3 / 100 + 1000 = 3460.
                IMPORTE = ((RETRIB - PERCIBIDO) * TIPOREG / 100.00M) + RETENIDO;
                IMPORTE = REDONDEAR1(IMPORTE);
                // DIFERENCIA is the previous period's base over its minimum, floored at zero.
                // Example: BASEA 20000 and MINPERFAA 5000 give 15000, which covers a current 18000
                // - 5000 = 13000, so the rate cannot exceed TIPOA.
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
                            // The rise over IMPORTEA may not exceed INCREBASEMIN. Example:
                            // IMPORTEA 2000, IMPORTE 3460 and INCREBASEMIN 1000 give IMPORTE 3000,
                            // then TIPOREG (3000 - 1000) / 20000 * 100 = 10.
                            INCREIMPORTE = IMPORTE - IMPORTEA;
                            INCREBASEMIN = BASE - MINPERFA - DIFERENCIA;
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
                            // If the truncated rate still leaves the increase above INCREBASEMIN,
                            // the rate is derived again straight from the capped amount.
                            if (INCREIMPORTE > INCREBASEMIN && TIPOREG > Decimal.Zero && (RETRIB - PERCIBIDO) != Decimal.Zero)
                            {
                                TIPOREG = 100.00M * ((IMPORTEA + INCREBASEMIN) - RETENIDO) / (RETRIB - PERCIBIDO);
                            }
                            TIPOREG = TRUNCAR(TIPOREG);
                        }
                    }

                    // Only the contract minimums are reapplied here, not the 19 or 47 ceilings,
                    // and then IMPORTE is rebuilt from the final rate.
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
