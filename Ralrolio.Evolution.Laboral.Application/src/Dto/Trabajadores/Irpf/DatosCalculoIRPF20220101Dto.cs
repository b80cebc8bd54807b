/*
 * Recomputes a withholding regularization entirely in place on fields inherited from
 * DatosCalculoIRPF20211021Dto. When REGULARIZACION is set, Regularizacion derives IMPORTEREG from
 * CUOTA, then MINOPAGO, then the rate TIPOREG on the pay still pending (RETRIB minus PERCIBIDO),
 * and finally IMPORTE. Each step reads the field the step before it wrote, so the order cannot
 * change. When no cause from CAUSA5 to CAUSA11 is set, a last pass compares the result with the
 * A-suffixed fields of the previous contract and may lower the rate or limit the rise of IMPORTE.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    [MapFrom(typeof(DatosCalculoIRPF))]
    public class DatosCalculoIRPF20220101Dto : DatosCalculoIRPF20211021Dto
    {
        public DatosCalculoIRPF20220101Dto()
            : base()
        {
        }

        /// <summary>
        /// With REGULARIZACION false nothing is written, so IMPORTEREG, MINOPAGO, TIPOREG and
        /// IMPORTE keep whatever they held.
        /// </summary>
        protected override void Regularizacion()
        {
            ///regularizacion
            if (REGULARIZACION)
            {
                // Only the first matching branch sets IMPORTEREG. The split formulas divide by
                // RETRIB, so RETRIB must be nonzero whenever they are taken.
                if (CEUMELI && RENCEMEA == false && CAUSA7 == true)  //SOLO SI ES TRAB DE CEUTA
                {
                    // Paid pay takes the full CUOTA share and pending pay takes 40 percent:
                    // PERCIBIDO 6000, RETRIB 24000 and CUOTA 3000 give 750 + 900 = 1650.
                    IMPORTEREG = ((PERCIBIDO * CUOTA) / RETRIB) + ((RETRIB - PERCIBIDO) * (CUOTA * (decimal)0.4) / RETRIB);
                }
                else if (RESICEME == true && RENCEME == false && RENCEMEA == true && CAUSA8 == true) // Si es residente   
                {
                    // The weights are reversed, with 40 percent on paid pay: the same 6000, 24000
                    // and 3000 give 300 + 2250 = 2550.
                    IMPORTEREG = ((PERCIBIDO * (CUOTA * (decimal)0.4) / RETRIB) + ((RETRIB - PERCIBIDO) * CUOTA / RETRIB));
                }
                else if (RESICEME == false && RENCEME == false && RENCEMEA == true && CAUSA6 == true) //Si no es residente
                {
                    IMPORTEREG = ((PERCIBIDO * (CUOTA * (decimal)0.4) / RETRIB) + ((RETRIB - PERCIBIDO) * CUOTA / RETRIB));
                }
                else if (CEUMELI && RENCEMEA == true)
                {
                    IMPORTEREG = CUOTA * (decimal)0.4;
                }
                else
                {
                    IMPORTEREG = CUOTA;
                }
                //SMI**MINOPAGO,TIPOREG,IMPORTE,TIPOREG*/
                if (CAUSA1 == true || CAUSA2 == true || CAUSA3 == true || CAUSA4 == true ||
                     CAUSA5 == true || CAUSA6 == true || CAUSA7 == true || CAUSA8 == true) //Si estan en alguna causa
                {
                    // MINOPAGOA moves by 2 percent of the change in RETRIB, only while RETRIB is
                    // under 33007.2. With MINOPAGOA 100 and RETRIBA 18000, RETRIB 20000 gives 140
                    // and RETRIB 16000 gives 60.
                    if (MINORADO == true && PRESVIV == true && RETRIB < (decimal)33007.2)
                    {
                        if (RETRIB > RETRIBA)
                        {
                            MINOPAGO = MINOPAGOA + ((decimal)0.02 * (RETRIB - RETRIBA));
                        }
                        else if (RETRIB < RETRIBA)
                        {
                            MINOPAGO = MINOPAGOA - ((decimal)0.02 * (RETRIBA - RETRIB));
                        }
                        else
                        {
                            MINOPAGO = MINOPAGOA;
                        }
                    }
                    else if (MINORADO == true && PRESVIV == false)
                    {
                        MINOPAGO = MINOPAGOA;
                    }
                    else
                    {
                        MINOPAGO = 0;
                    }
                }
                else if (CAUSA9 == true && PRESVIV == true && RETRIB < (decimal)33007.2) // Si esta de baja por maternidad 
                {
                    // Here the 2 percent falls on pending pay, not on a change in RETRIB: RETRIB
                    // 20000 and PERCIBIDO 15000 add 100, and MINOPAGOA is included only with
                    // MINORADO.
                    if (MINORADO == true)
                    {
                        MINOPAGO = MINOPAGOA + ((decimal)0.02 * (RETRIB - PERCIBIDO));
                    }
                    else
                    {
                        MINOPAGO = ((decimal)0.02 * (RETRIB - PERCIBIDO));
                    }

                }
                else if (CAUSA10 == true && MINORADO == true && PRESVIV == false) // Baja por pateria 
                {
                    MINOPAGO = MINOPAGOA - ((decimal)0.02 * (RETRIB - PERCIBIDO));
                }
                else if (CAUSA11 == true && PRESVIV == true && RETRIB < (decimal)33007.2) //Baja maternidad/paternidad pareja
                {
                    MINOPAGO = ((decimal)0.02 * (RETRIB - PERCIBIDO));
                }
                else
                {
                    MINOPAGO = 0;
                }
                // The cap needs PRESVIV, so a MINOPAGOA carried over without PRESVIV is not
                // capped.
                if (PRESVIV == true && MINOPAGO > (decimal)660.144)
                {
                    MINOPAGO = (decimal)660.144;
                }
                MINOPAGO = TRUNCAR(MINOPAGO);
                // With no pending pay the division is skipped, and TIPOREG keeps its earlier value
                // through the floor and the clamps.
                if ((RETRIB - PERCIBIDO) != 0)
                {
                    // This is the percent of pending pay still needed after RETENIDO and MINOPAGO.
                    // For example, 1650 - 300 - 150 over 18000 gives 6.666... before TRUNCAR.
                    TIPOREG = 100 * (IMPORTEREG - RETENIDO - MINOPAGO) / (RETRIB - PERCIBIDO);
                }
                if (TIPOREG < 0)
                {
                    TIPOREG = 0;
                }
                TIPOREG = TRUNCAR(TIPOREG);
                // The clamps are else-if chains, so at most one bound applies: either a ceiling
                // cuts the rate or a contract minimum lifts it.
                if (CEUMELI)
                {
                    // With RENCEMEA set the ceiling is 19, so 30 becomes 19, while 5 on an
                    // INFERIORANO contract falls through to the minimum of 6.
                    if (RENCEMEA == true && TIPOREG > 19)
                    {
                        TIPOREG = 19;
                    }
                    else if (TIPOREG > 47)
                    {
                        TIPOREG = 47;
                    }
                    else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 6)
                    {
                        TIPOREG = 6;
                    }
                    else if (CONTRATO == TIPO_CONTRATO.ESPECIAL & TIPOREG < (decimal)0.8)
                    {
                        TIPOREG = (decimal)0.8;
                    }
                }
                else
                {
                    if (TIPOREG > 47)
                    {
                        TIPOREG = 47;
                    }
                    else if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 15)
                    {
                        TIPOREG = 15;
                    }
                    else if (CONTRATO == TIPO_CONTRATO.ESPECIAL & TIPOREG < 2)
                    {
                        TIPOREG = 2;
                    }
                }
                // For example, 18000 pending at 6 percent plus RETENIDO 300 gives 1380 before
                // REDONDEAR1.
                IMPORTE = (((RETRIB - PERCIBIDO) * TIPOREG) / 100) + RETENIDO;
                IMPORTE = REDONDEAR1(IMPORTE);
                // Runs only for CAUSA1 to CAUSA4 alone or for no cause at all. REVISAR marks
                // whether this pass changed the rate.
                if (!(CAUSA5 || CAUSA6 || CAUSA7
                    || CAUSA8 || CAUSA9 || CAUSA10
                    || CAUSA11))
                {
                    REVISAR = false;
                    DIFERENCIA = BASEA - MINPERFAA;
                    if (DIFERENCIA < 0)
                    {
                        DIFERENCIA = 0;
                    }
                    // When the previous difference covers the current one, a rate above TIPOA
                    // drops to TIPOA. IMPORTE is rebuilt only in the REVISAR block.
                    if (DIFERENCIA >= BASE - MINPERFA && TIPOREG > TIPOA)
                    {
                        TIPOREG = TIPOA;
                        REVISAR = true;
                    }
                    //*COMPROBAR QUE EL DIFERENCIAL DE IMPORTES ENTRE EL ANTERIOR CONTRATO Y EL NUEVO NO SUPERE EL MINIMO DE PERCEPCIONES FIJAS QUEDA POR APLICAR EN CADA CASO LA DIFERENCIA PORQUE POR CONVENIO SE PUEDE APLICAR UN IRPF MENOR
                    if (DIFERENCIA < BASE - MINPERFA && IMPORTEA < IMPORTE)
                    {
                        INCREIMPORTE = IMPORTE - IMPORTEA;
                        INCREBASEMIN = BASE - MINPERFA - DIFERENCIA;
                        // A rise over INCREBASEMIN pins IMPORTE at IMPORTEA plus INCREBASEMIN. The
                        // rate is derived back from that amount, truncated, and IMPORTE is rebuilt
                        // from it.
                        if (INCREIMPORTE > INCREBASEMIN)
                        {
                            REVISAR = true;
                            IMPORTE = IMPORTEA + INCREBASEMIN;
                            // With RETRIB equal to PERCIBIDO the rate keeps its value.
                            if ((RETRIB - PERCIBIDO) != 0)
                                TIPOREG = ((IMPORTE - RETENIDO) / (RETRIB - PERCIBIDO)) * 100;
                            // A negative rate becomes 0 and leaves IMPORTE and INCREIMPORTE as
                            // they are, so the next check, which needs TIPOREG above 0, is
                            // skipped.
                            if (TIPOREG < 0)
                            {
                                TIPOREG = 0;
                            }
                            else
                            {
                                TIPOREG = TRUNCAR(TIPOREG);
                                IMPORTE = (((RETRIB - PERCIBIDO) * TIPOREG) / 100) + RETENIDO;
                                INCREIMPORTE = IMPORTE - IMPORTEA;
                            }
                        }
                        if (INCREIMPORTE > INCREBASEMIN && TIPOREG > 0 && (RETRIB - PERCIBIDO) != 0)
                        {
                            TIPOREG = 100 * (IMPORTEA + INCREBASEMIN - RETENIDO) / (RETRIB - PERCIBIDO);
                        }
                        TIPOREG = TRUNCAR(TIPOREG);
                    }
                    // Only the contract minimums are enforced again, not the ceilings, because
                    // TIPOA or the derived rate may have fallen under them.
                    if (REVISAR)
                    {
                        if (CEUMELI)
                        {
                            if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 6)
                            {
                                TIPOREG = 6;
                            }
                            else if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 0.8m)
                            {
                                TIPOREG = (decimal)0.8;
                            }
                        }
                        else
                        {
                            if (CONTRATO == TIPO_CONTRATO.INFERIORANO && TIPOREG < 15)
                            {
                                TIPOREG = 15;
                            }
                            else if (CONTRATO == TIPO_CONTRATO.ESPECIAL && TIPOREG < 2)
                            {
                                TIPOREG = 2;
                            }
                        }
                        IMPORTE = (((RETRIB - PERCIBIDO) * TIPOREG) / 100) + RETENIDO;
                    }
                }
            }
        }
    }
}
