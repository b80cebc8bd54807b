/*
 * Works out an off-payroll payment amount for one worker in a SEPA salary remittance and either
 * sends it on to be split across bank accounts or records the worker as an error. The amount is
 * the sum of net pay from arrears and bonus records for the month of periodo, each enabled by its
 * own flag. When the amount is not zero, the worker's record (Ficha) is loaded to read the payment
 * method. CreateTrabajadorWithErrors then checks the card or transfer data and adds a warning
 * entry to result when something is missing. Only when it returns null is the payment passed to
 * GetPagosTrabajadoresSeaByCuentasCCC.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using AutoMapper;
using FileHelpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Remesas
{
    public partial class RemesaService : BaseService<Domain.Entities.Remesas.Remesa, RemesaDto>, IRemesaService, ITransientDependency
    {
        /// <summary>
        /// Records are matched by worker id, by the year and month of periodo, and by the worker's
        /// referenced Ficha id. result is the caller's shared output list, and the calls below
        /// append to it.
        /// </summary>
        private void GetTrabajadoresSueldosSepaWithoutNomina(DateTime periodo, bool NominasDelPeriodo, bool PagasExtra, bool FiniquitosImportesNominas, bool FiniquitosImportesLiquidacion, bool atrasos, bool utilizarCuentaBancoCentroTrabajador, bool bonus, IList<TrabajadorListadoDto> result, TrabajadorListadoDto trabajador, MetodoPagoEnum metodoPago)
        {
            ImportesRemesaDto importes = new ImportesRemesaDto();

            if (atrasos)
            {
                // ToList runs the query before SelectMany, so the Atrasos lines are flattened and
                // their LiquidoPercibir values summed in memory.
                importes.ImporteAtrasos = RepositoryFactory.GetAll<DatosAtraso>()
                    .Where(x => x.Trabajador.Id == trabajador.Id
                             && x.PeriodoDevengo.Year == periodo.Year
                             && x.PeriodoDevengo.Month == periodo.Month
                             && x.Ficha.Id == trabajador.IdFichaReferida)
                    .ToList().SelectMany(x => x.Atrasos).ToList().Sum(x => x.LiquidoPercibir);
            }
            // Importe starts from the arrears total and the bonus is added on top, so arrears of
            // 300 and a bonus of 150 give 450.
            importes.Importe = importes.ImporteAtrasos;

            if (bonus)
            {
                // Bonus records also expose their lines through Atrasos and are summed the same
                // way as arrears.
                importes.ImporteBonus = RepositoryFactory.GetAll<Bonus>()
                    .Where(x => x.Trabajador.Id == trabajador.Id
                             && x.PeriodoDevengo.Year == periodo.Year
                             && x.PeriodoDevengo.Month == periodo.Month
                             && x.Ficha.Id == trabajador.IdFichaReferida)
                    .ToList().SelectMany(x => x.Atrasos).ToList().Sum(x => x.LiquidoPercibir);
                importes.Importe += importes.ImporteBonus;
            }

            // A zero total skips the worker entirely, for example when arrears of 100 and a bonus
            // of -100 cancel out. No Ficha is loaded and no error entry is added.
            if (importes.Importe != 0)
            {
                Ficha ficha = RepositoryFactory.GetById<Ficha>(trabajador.IdFichaReferida);

                // A missing payment method falls back to Efectivo. That value matches neither the
                // card check nor the transfer check below, so the validation returns null.
                var metodoPagoTrabajador = (ficha.DatosParametros.FormasPago.FormaDePago.HasValue) ? ficha.DatosParametros.FormasPago.FormaDePago.Value : MetodoPagoEnum.Efectivo;

                var trabajadorWithErrors = CreateTrabajadorWithErrors(utilizarCuentaBancoCentroTrabajador, result, trabajador, metodoPago, ficha, metodoPagoTrabajador);

                if (trabajadorWithErrors == null)
                {
                    // This uses the same filter as the transfer check in
                    // CreateTrabajadorWithErrors, so the accounts that are paid are the ones that
                    // were validated.
                    IList<DatosCCCPago> listDatosCCCPago = ficha.DatosParametros.FormasPago.DatosCCCPago.Where(d => (d.Importe != 0 || (d.ImporteFijo > 0) || d.Excesos)).ToList();

                    string queryCuentas = string.Empty;

                    GetPagosTrabajadoresSeaByCuentasCCC(utilizarCuentaBancoCentroTrabajador, result, trabajador, ficha, listDatosCCCPago, queryCuentas, importes, metodoPago, false);
                    
                }
            }
        }

        /// <summary>
        /// Returns null when no error entry was created. Otherwise it returns the entry, which has
        /// already been added to result. Checks only run when the worker's method and the method
        /// being processed are both card, or both transfer.
        /// </summary>
        private TrabajadorListadoDto CreateTrabajadorWithErrors(bool utilizarCuentaBancoCentroTrabajador, IList<TrabajadorListadoDto> result, TrabajadorListadoDto trabajador, MetodoPagoEnum metodoPago, Ficha ficha, MetodoPagoEnum metodoPagoTrabajador, Domain.Entities.Nominas.Nomina nomina = null)
        {
            TrabajadorListadoDto trabajadorWithErrors = null;

            //El metodo de pago del trabajador es el mismo que el que se está gestionando
            if (metodoPagoTrabajador == MetodoPagoEnum.Tarjeta && metodoPago == MetodoPagoEnum.Tarjeta)
            {
                //Se comprueba que el trabajador tiene un número de tarjeta válido asociado
                if (string.IsNullOrEmpty(ficha.DatosParametros.FormasPago.NumeroTarjeta) ||
                    (utilizarCuentaBancoCentroTrabajador && ficha.DatosParametros.FormasPago.CuentaPagoCentro == null))
                {
                    // With a payroll the error entry is built from the Nomina, and without one it
                    // is built from the Ficha.
                    if (nomina == null)
                    {
                        trabajadorWithErrors = CrearTrabajadorPagoSueldo(trabajador, null, ficha);
                    } else
                    {
                        trabajadorWithErrors = CrearTrabajadorPagoSueldo(trabajador, nomina, null);
                    }
                    
                    // A missing card number takes precedence over a missing centre account, so the
                    // entry carries only one warning.
                    if (string.IsNullOrEmpty(ficha.DatosParametros.FormasPago.NumeroTarjeta))
                    {
                        trabajadorWithErrors.Aviso = ResourceProviderFactory.TranslateLabel("TrabajadorSinNumeroTarjeta");
                    } else if (utilizarCuentaBancoCentroTrabajador && ficha.DatosParametros.FormasPago.CuentaPagoCentro == null)
                    {
                        trabajadorWithErrors.Aviso = ResourceProviderFactory.TranslateLabel("TrabajadorSinCuentaAsociadaCentro");
                    }

                    //Trabajador con número de tarjeta no válido
                    result.Add(trabajadorWithErrors);
                    // Returns early, so the transfer check further down is never reached for this
                    // worker.
                    return trabajadorWithErrors;
                }
            }

            //El metodo de pago del trabajador es el mismo que el que se está gestionando
            if (metodoPagoTrabajador == MetodoPagoEnum.TRF && metodoPago == MetodoPagoEnum.TRF)
            {
                //Se comprueba que el trabajador tiene cuentas bancarias IBAN asociadas
                IList<DatosCCCPago> listDatosCCCPago = ficha.DatosParametros.FormasPago.DatosCCCPago.Where(d => (d.Importe != 0 || (d.ImporteFijo > 0) || d.Excesos)).ToList();
                // An account counts when it has a non-zero Importe, a positive ImporteFijo or the
                // Excesos flag set. An empty filtered list means the transfer has nowhere to go.
                if (listDatosCCCPago == null || listDatosCCCPago.Count() == 0 
                    || (utilizarCuentaBancoCentroTrabajador && ficha.DatosParametros.FormasPago.CuentaPagoCentro == null))
                {
                    // As in the card branch, the source of the entry depends on whether a payroll
                    // was passed in.
                    if (nomina == null)
                    {
                        trabajadorWithErrors = CrearTrabajadorPagoSueldo(trabajador, null, ficha);
                    }
                    else
                    {
                        trabajadorWithErrors = CrearTrabajadorPagoSueldo(trabajador, nomina, null);
                    }

                    // A missing account takes precedence over a missing centre account when
                    // setting the warning.
                    if (listDatosCCCPago == null || listDatosCCCPago.Count() == 0)
                    {
                        trabajadorWithErrors.Aviso = ResourceProviderFactory.TranslateLabel("TrabajadorSinCuentasAsociadas");
                    } else if (utilizarCuentaBancoCentroTrabajador && ficha.DatosParametros.FormasPago.CuentaPagoCentro == null)
                    {
                        trabajadorWithErrors.Aviso = ResourceProviderFactory.TranslateLabel("TrabajadorSinCuentaAsociadaCentro");
                    } else if (listDatosCCCPago.Sum(d => d.Importe) != 100) {

                        trabajadorWithErrors.Aviso += ResourceProviderFactory.TranslateLabel("ErrorImporteMaximoTipoPorcentaje");
                    }

                    //Trabajador con cuentas asociadas no válidas
                    result.Add(trabajadorWithErrors);
                }
            }

            // This is also null when the worker's method differs from metodoPago, so such workers
            // pass through unchecked.
            return trabajadorWithErrors;
        }
    }
}
