/*
 * Recalculates the withholding regularization on inherited fields of DatosCalculoIRPF20240208Dto,
 * only when REGULARIZACION is set. Regularizacion fills IMPORTEREG from CUOTA, then MINOPAGO, then
 * the rate TIPOREG on pending pay (RETRIB minus PERCIBIDO), then IMPORTE, with each step reading
 * the field the step before it wrote. If no cause from CAUSA5 to CAUSA11 is set, it then checks
 * the result against the previous contract's A-suffixed fields and may lower TIPOREG or cap the
 * rise of IMPORTE.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    [MapFrom(typeof(DatosCalculoIRPF))]
    public class DatosCalculoIRPF20240628Dto : DatosCalculoIRPF20240208Dto
    {
        public DatosCalculoIRPF20240628Dto()
            : base()
        {
        }

        /// <summary>
        /// Returns without touching any field when REGULARIZACION is false.
        /// </summary>
        protected override void Regularizacion()
        {
            ///regularizacion
            if (REGULARIZACION)
            {
                // The first match wins. Every split formula divides by RETRIB, so RETRIB must be
                // nonzero on those paths.
                if (CEUMELI && RENCEMEA == false && CAUSA7 == true)  //SOLO SI ES TRAB DE CEUTA
                {
                    IMPORTEREG = ((PERCIBIDO * CUOTA) / RETRIB) + ((RETRIB - PERCIBIDO) * (CUOTA * (decimal)0.4) / RETRIB);
                }
                else if (RESICEME == true && RENCEME == false && RENCEMEA == true && CAUSA8 == true) // Si es residente   
                {
                    // Paid pay counts at 40 percent of CUOTA and pending pay at full CUOTA:
                    // PERCIBIDO 10000, RETRIB 20000 and CUOTA 2000 give 400 + 1000 = 1400.
                    IMPORTEREG = ((PERCIBIDO * (CUOTA * (decimal)0.4) / RETRIB) + ((RETRIB - PERCIBIDO) * CUOTA / RETRIB));
                }
                else if (RESICEME == false && RENCEME == false && RENCEMEA == true && CAUSA6 == true) //Si no es residente
                {
                    IMPORTEREG = ((PERCIBIDO * (CUOTA * (decimal)0.4) / RETRIB) + ((RETRIB - PERCIBIDO) * CUOTA / RETRIB));
                }
                else if (CEUMELI && RENCEMEA == true)
                {
                    // Both paid and pending pay are taken at 40 percent, so CUOTA 2000 gives 800.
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
                    // For example, RETRIBA 25000 rising to RETRIB 30000 with MINOPAGOA 200 gives
                    // 300. With PRESVIV set, RETRIB at or above 33007.2 gives 0.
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
                    if (MINORADO == true)
                    {
                        // For example, RETRIB 30000, PERCIBIDO 20000 and MINOPAGOA 200 give 200 +
                        // 200 = 400.
                        MINOPAGO = MINOPAGOA + ((decimal)0.02 * (RETRIB - PERCIBIDO));
                    }
                    else
                    {
                        MINOPAGO = ((decimal)0.02 * (RETRIB - PERCIBIDO));
                    }

                }
                else if (CAUSA10 == true && MINORADO == true && PRESVIV == false) // Baja por pateria 
                {
                    // Without PRESVIV, the 2 percent of pending pay is taken off MINOPAGOA instead
                    // of added.
                    MINOPAGO = MINOPAGOA - ((decimal)0.02 * (RETRIB - PERCIBIDO));
                }
                else if (CAUSA11 == true) //Baja maternidad/paternidad pareja
                {
                    // CAUSA11 needs MINORADO, PRESVIV and RETRIB under 33007.2 together. Failing
                    // any of them gives 0, and MINOPAGOA is never added here.
                    if (MINORADO == true && PRESVIV == true && RETRIB < (decimal)33007.2)
                    {
                        MINOPAGO = ((decimal)0.02 * (RETRIB - PERCIBIDO));
                    }
                    else
                    {
                        MINOPAGO = 0;
                    }
                }
                else
                {
                    MINOPAGO = 0;
                }
                // The 660.144 cap applies only with PRESVIV, and truncation follows before
                // MINOPAGO enters the rate.
                if (PRESVIV == true && MINOPAGO > (decimal)660.144)
                {
                    MINOPAGO = (decimal)660.144;
                }
                MINOPAGO = TRUNCAR(MINOPAGO);
                // When pay is fully received, TIPOREG is not recomputed and keeps its earlier
                // field value.
                if ((RETRIB - PERCIBIDO) != 0)
                {
                    // For example, IMPORTEREG 1400, RETENIDO 500 and MINOPAGO 100 over 10000
                    // pending give 8 percent.
                    TIPOREG = 100 * (IMPORTEREG - RETENIDO - MINOPAGO) / (RETRIB - PERCIBIDO);
                }
                if (TIPOREG < 0)
                {
                    TIPOREG = 0;
                }
                TIPOREG = TRUNCAR(TIPOREG);
                if (CEUMELI)
                {
                    // The ceiling is 19 with RENCEMEA and 47 otherwise. Since the chain stops at
                    // its first hit, a capped rate is never then lifted to a minimum.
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
                    else if (CONTRATO == TIPO_CONTRATO.ESPECIAL & TIPOREG < 0.8m)
                    {
                        TIPOREG = (decimal)0.8;
                    }
                }
                else
                {
                    // Outside CEUMELI the rate is at most 47, and at least 15 for INFERIORANO or 2
                    // for ESPECIAL. Other contract types have no minimum.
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
                // For example, 10000 pending at 8 percent plus RETENIDO 500 gives 1300 before
                // REDONDEAR1.
                IMPORTE = (((RETRIB - PERCIBIDO) * TIPOREG) / 100) + RETENIDO;
                IMPORTE = REDONDEAR1(IMPORTE);
                if (!(CAUSA5 || CAUSA6 || CAUSA7
                    || CAUSA8 || CAUSA9 || CAUSA10
                    || CAUSA11))
                {
                    REVISAR = false;
                    // A negative previous difference is treated as 0.
                    DIFERENCIA = BASEA - MINPERFAA;
                    if (DIFERENCIA < 0)
                    {
                        DIFERENCIA = 0;
                    }
                    // When the previous difference is at least BASE minus MINPERFA, a rate above
                    // TIPOA is reset to TIPOA, and IMPORTE is left for the REVISAR block to
                    // rebuild.
                    if (DIFERENCIA >= BASE - MINPERFA && TIPOREG > TIPOA)
                    {
                        TIPOREG = TIPOA;
                        REVISAR = true;
                    }
                    //*COMPROBAR QUE EL DIFERENCIAL DE IMPORTES ENTRE EL ANTERIOR CONTRATO Y EL NUEVO NO SUPERE EL MINIMO DE PERCEPCIONES FIJAS QUEDA POR APLICAR EN CADA CASO LA DIFERENCIA PORQUE POR CONVENIO SE PUEDE APLICAR UN IRPF MENOR
                    if (DIFERENCIA < BASE - MINPERFA && IMPORTEA < IMPORTE)
                    {
                        // The rise of IMPORTE over IMPORTEA is kept within INCREBASEMIN. For
                        // example, with IMPORTEA 800, IMPORTE 1290 and INCREBASEMIN 200, IMPORTE
                        // becomes 1000. With RETRIB equal to PERCIBIDO the rate keeps its value.
                        INCREIMPORTE = IMPORTE - IMPORTEA;
                        INCREBASEMIN = BASE - MINPERFA - DIFERENCIA;
                        if (INCREIMPORTE > INCREBASEMIN)
                        {
                            REVISAR = true;
                            IMPORTE = IMPORTEA + INCREBASEMIN;
                            if ((RETRIB - PERCIBIDO) != 0)
                                TIPOREG = ((IMPORTE - RETENIDO) / (RETRIB - PERCIBIDO)) * 100;
                            // A negative derived rate becomes 0 without rebuilding IMPORTE, so
                            // IMPORTE stays at IMPORTEA plus INCREBASEMIN.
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
                        // This second pass runs when truncation still leaves the rise above
                        // INCREBASEMIN, and takes the rate straight from the capped amount.
                        if (INCREIMPORTE > INCREBASEMIN && TIPOREG > 0 && (RETRIB - PERCIBIDO) != 0)
                        {
                            TIPOREG = 100 * (IMPORTEA + INCREBASEMIN - RETENIDO) / (RETRIB - PERCIBIDO);
                        }
                        TIPOREG = TRUNCAR(TIPOREG);
                    }
                    // Reapplies only the contract minimums, then rebuilds IMPORTE from the final
                    // rate, which replaces the capped amount.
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
