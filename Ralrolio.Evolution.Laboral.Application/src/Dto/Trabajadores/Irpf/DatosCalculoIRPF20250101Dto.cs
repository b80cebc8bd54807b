/*
 * Sets RENCEME from the worker's FichaDto and recalculates the regularization on fields inherited
 * from DatosCalculoIRPF20240628Dto. SetRENCEME copies RendimientosCeutaMelilla from DatosIrpf.
 * Regularizacion reads RENCEME, so the flag must be set first to have any effect. Regularizacion
 * fills IMPORTEREG, MINOPAGO, TIPOREG and IMPORTE in that order, each step reading the previous
 * step's field. When no cause from CAUSA5 to CAUSA11 is set, it then checks the result against the
 * previous contract's fields.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    [MapFrom(typeof(DatosCalculoIRPF))]
    public class DatosCalculoIRPF20250101Dto : DatosCalculoIRPF20240628Dto
    {
        public DatosCalculoIRPF20250101Dto()
            : base()
        {
        }

        /// <summary>
        /// Reads ficha.DatosIrpf, so ficha and DatosIrpf must not be null. RENCEME only matters in
        /// the two IMPORTEREG branches that require it to be false.
        /// </summary>
        protected override void SetRENCEME(FichaDto ficha)
        {
            RENCEME = ficha.DatosIrpf.RendimientosCeutaMelilla;
        }

        /// <summary>
        /// Every field is left untouched when REGULARIZACION is false.
        /// </summary>
        protected override void Regularizacion()
        {
            ///regularizacion
            if (REGULARIZACION)
            {
                // The first match decides IMPORTEREG. A true RENCEME skips the two middle
                // branches.
                if (CEUMELI && RENCEMEA == false && CAUSA7 == true)  //SOLO SI ES TRAB DE CEUTA
                {
                    // For example, PERCIBIDO 12000, RETRIB 30000 and CUOTA 5000 give 2000 for paid
                    // pay plus 18000 × 2000 / 30000 = 1200 for the rest, 3200 in all.
                    IMPORTEREG = ((PERCIBIDO * CUOTA) / RETRIB) + ((RETRIB - PERCIBIDO) * (CUOTA * (decimal)0.4) / RETRIB);
                }
                else if (RESICEME == true && RENCEME == false && RENCEMEA == true && CAUSA8 == true) // Si es residente   
                {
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
                    // For example, RETRIB 30000 against RETRIBA 32000 with MINOPAGOA 150 gives 150
                    // - 40 = 110.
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
                        // MINOPAGOA is kept as it is, even above 660.144, because the cap below
                        // needs PRESVIV.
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
                        MINOPAGO = MINOPAGOA + ((decimal)0.02 * (RETRIB - PERCIBIDO));
                    }
                    else
                    {
                        MINOPAGO = ((decimal)0.02 * (RETRIB - PERCIBIDO));
                    }

                }
                else if (CAUSA10 == true && MINORADO == true && PRESVIV == false) // Baja por pateria 
                {
                    // The 2 percent of pending pay is subtracted: MINOPAGOA 300, RETRIB 30000 and
                    // PERCIBIDO 20000 give 100.
                    MINOPAGO = MINOPAGOA - ((decimal)0.02 * (RETRIB - PERCIBIDO));
                }
                else
                {
                    // CAUSA11 has no branch of its own here, so a CAUSA11 case, like any unmatched
                    // case, gets MINOPAGO 0.
                    MINOPAGO = 0;
                }
                if (PRESVIV == true && MINOPAGO > (decimal)660.144)
                {
                    MINOPAGO = (decimal)660.144;
                }
                MINOPAGO = TRUNCAR(MINOPAGO);
                // With no pending pay, TIPOREG keeps its earlier value through the floor and the
                // clamps.
                if ((RETRIB - PERCIBIDO) != 0)
                {
                    // For example, IMPORTEREG 3200, RETENIDO 1500 and MINOPAGO 110 over 18000
                    // pending give 8.833... before TRUNCAR.
                    TIPOREG = 100 * (IMPORTEREG - RETENIDO - MINOPAGO) / (RETRIB - PERCIBIDO);
                }
                if (TIPOREG < 0)
                {
                    TIPOREG = 0;
                }
                TIPOREG = TRUNCAR(TIPOREG);
                // Under CEUMELI the minimums are 6 and 0.8 rather than 15 and 2, and RENCEMEA
                // lowers the ceiling from 47 to 19.
                if (CEUMELI)
                {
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
                // With no pending pay, IMPORTE equals RETENIDO before REDONDEAR1.
                IMPORTE = (((RETRIB - PERCIBIDO) * TIPOREG) / 100) + RETENIDO;
                IMPORTE = REDONDEAR1(IMPORTE);
                if (!(CAUSA5 || CAUSA6 || CAUSA7
                    || CAUSA8 || CAUSA9 || CAUSA10
                    || CAUSA11))
                {
                    REVISAR = false;
                    // A negative previous difference counts as 0.
                    DIFERENCIA = BASEA - MINPERFAA;
                    if (DIFERENCIA < 0)
                    {
                        DIFERENCIA = 0;
                    }
                    // A rate above TIPOA is reset to TIPOA when the previous difference covers
                    // BASE minus MINPERFA. IMPORTE then waits for the REVISAR block.
                    if (DIFERENCIA >= BASE - MINPERFA && TIPOREG > TIPOA)
                    {
                        TIPOREG = TIPOA;
                        REVISAR = true;
                    }
                    //*COMPROBAR QUE EL DIFERENCIAL DE IMPORTES ENTRE EL ANTERIOR CONTRATO Y EL NUEVO NO SUPERE EL MINIMO DE PERCEPCIONES FIJAS QUEDA POR APLICAR EN CADA CASO LA DIFERENCIA PORQUE POR CONVENIO SE PUEDE APLICAR UN IRPF MENOR
                    if (DIFERENCIA < BASE - MINPERFA && IMPORTEA < IMPORTE)
                    {
                        // For example, IMPORTEA 500, IMPORTE 900 and INCREBASEMIN 250 give IMPORTE
                        // 750, and the rate is rebuilt from that amount. With RETRIB equal to
                        // PERCIBIDO the rate keeps its value.
                        INCREIMPORTE = IMPORTE - IMPORTEA;
                        INCREBASEMIN = BASE - MINPERFA - DIFERENCIA;
                        if (INCREIMPORTE > INCREBASEMIN)
                        {
                            REVISAR = true;
                            IMPORTE = IMPORTEA + INCREBASEMIN;
                            if ((RETRIB - PERCIBIDO) != 0)
                                TIPOREG = ((IMPORTE - RETENIDO) / (RETRIB - PERCIBIDO)) * 100;
                            // A negative rate is set to 0 and IMPORTE keeps the capped amount,
                            // which also skips the check that follows.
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
                        // Runs when the truncated rate still lets IMPORTE rise more than
                        // INCREBASEMIN, and derives the rate directly from the capped amount.
                        if (INCREIMPORTE > INCREBASEMIN && TIPOREG > 0 && (RETRIB - PERCIBIDO) != 0)
                        {
                            TIPOREG = 100 * (IMPORTEA + INCREBASEMIN - RETENIDO) / (RETRIB - PERCIBIDO);
                        }
                        TIPOREG = TRUNCAR(TIPOREG);
                    }
                    // Only contract minimums are reapplied here, and IMPORTE is rebuilt from the
                    // final rate.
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
