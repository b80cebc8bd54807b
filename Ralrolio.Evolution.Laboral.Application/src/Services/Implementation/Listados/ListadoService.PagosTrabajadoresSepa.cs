/*
 * Builds SEPA bank-transfer rows (TrabajadorListadoDto) for worker payments from two sources:
 * court garnishments deducted in a payroll, and salary advances granted in a given month.
 * Garnishments get one row per debt, holding that debt's own IBAN and the summed deductions.
 * Advances are split across the worker's payment accounts by GetPagosTrabajadoresSeaByCuentasCCC,
 * which applies fixed amounts first, then percentages, then puts any remainder on the account
 * flagged for excess. Rows are appended to a caller-supplied result list, and a row is marked
 * selectable only when it has a usable IBAN.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Services.Implementation;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    /// <summary>
    /// Employee list
    /// </summary>
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Members

        /// <summary>
        /// Groups the payroll's garnishment deductions by debt id in dictionaryDeudas, so several
        /// deductions against one garnishment become a single transfer row with the summed amount.
        /// </summary>
        private void GetTrabajadoresEmbargosJudicialesSepa(IList<TrabajadorListadoDto> result, TrabajadorListadoDto trabajador,
            Dictionary<int, TrabajadorListadoDto> dictionaryDeudas, Nomina nomina)
        {
            // Collects deductions from the ordinary payroll, every extra-pay receipt and the
            // settlement receipt; a null payroll leaves the list empty and only the dictionary
            // contents are appended.
            var listaDescuentos = new List<DescuentoDeuda>();

            if (nomina != null && nomina.Descuentos != null)
            {
                listaDescuentos.AddRange(nomina.Descuentos);
            }

            if (nomina != null && nomina.RecibosPagaExtra != null && nomina.RecibosPagaExtra != null)
            {
                // Receipts whose Descuentos is null are skipped, so SelectMany never sees a null
                // collection.
                var listadescuentosPEX = nomina.RecibosPagaExtra.Where(x => x.Descuentos != null).SelectMany(x => x.Descuentos).ToList();

                listaDescuentos.AddRange(listadescuentosPEX);
            }

            if (nomina != null && nomina.ReciboFiniquito != null && nomina.ReciboFiniquito.Descuentos != null)
            {
                listaDescuentos.AddRange(nomina.ReciboFiniquito.Descuentos);

            }

            if (listaDescuentos != null && listaDescuentos.Count > 0)
            {
                foreach (var descuentoDeuda in listaDescuentos)
                {
                    // Null entries and deductions of any debt type other than Embargo are ignored.
                    if (descuentoDeuda != null && descuentoDeuda.Deuda is Domain.Entities.Trabajadores.Deudas.Embargo)
                    {
                        TrabajadorListadoDto trabajadorMapped = null;
                        if (dictionaryDeudas.ContainsKey(descuentoDeuda.Deuda.Id))
                        {
                            trabajadorMapped = dictionaryDeudas[descuentoDeuda.Deuda.Id];
                        }
                        else
                        {
                            // First deduction for this debt: a new row is created from the payroll
                            // and registered before its IBAN is checked, so a debt without an IBAN
                            // still appears in the output.
                            trabajadorMapped = CrearTrabajadorPagoSueldo(trabajador, nomina);

                            dictionaryDeudas.Add(descuentoDeuda.Deuda.Id, trabajadorMapped);
                            trabajadorMapped.Expediente = (descuentoDeuda.Deuda as Domain.Entities.Trabajadores.Deudas.Embargo).Expediente.Safe();

                            if (string.IsNullOrEmpty((descuentoDeuda.Deuda as Domain.Entities.Trabajadores.Deudas.Embargo).CodigoIBAN))
                            {
                                trabajadorMapped.Aviso = "Deuda sin código IBAN";
                                // The continue skips the amount addition below for this deduction;
                                // the row keeps only the warning, IsSelectable stays as created,
                                // and IBAN and BIC stay unset.
                                continue;
                            }

                            trabajadorMapped.IBAN = (descuentoDeuda.Deuda as Domain.Entities.Trabajadores.Deudas.Embargo).CodigoIBAN;
                            trabajadorMapped.BIC = (descuentoDeuda.Deuda as Domain.Entities.Trabajadores.Deudas.Embargo).CodigoSwift;
                            trabajadorMapped.IsSelectable = true;
                        }

                        // Each deduction is rounded on its own before being added, so the row
                        // total is a sum of rounded values.
                        trabajadorMapped.Importe += descuentoDeuda.Importe.Redondear();
                    }
                }
            }

            // Appends every row the dictionary holds at this point, including any it already held
            // when the method was called.
            foreach (var trabajadorListado in dictionaryDeudas.Values.ToList())
            {
                result.Add(trabajadorListado);
            }
        }

        /// <summary>
        /// Lists the worker's advances whose FechaInicio falls in the same month and year as
        /// periodo, and emits transfer rows for each one.
        /// </summary>
        private void GetTrabajadoresAnticiposSepa(DateTime periodo, bool utilizarCuentaBancoCentroTrabajador, IList<TrabajadorListadoDto> result, TrabajadorListadoDto trabajador)
        {
            var anticipos =
                RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Deudas.Anticipo>()
                    .Where(x => x.Trabajador.Id == trabajador.Id && x.FechaInicio.Month == periodo.Month && x.FechaInicio.Year ==
                                periodo.Year).ToList();


            foreach (var anticipo in anticipos)
            {
                // The worker's file is reloaded for every advance; its payment accounts decide how
                // the advance is split.
                var ficha = RepositoryFactory.GetById<Domain.Entities.Trabajadores.Ficha>(trabajador.IdFichaReferida);

                // Only accounts with a positive percentage, a positive fixed amount or the excess
                // flag take part in the split.
                var datosCCCPagos =
                    ficha.DatosParametros.FormasPago.DatosCCCPago.Where(x => x.Importe > 0 || x.ImporteFijo > 0 || x.Excesos).ToList();

                // With no usable accounts, or with the centre-account option on but no centre
                // account set, a single warning row with no IBAN is emitted and no split is made.
                if (datosCCCPagos == null || datosCCCPagos.Count() == 0 || (utilizarCuentaBancoCentroTrabajador && ficha.DatosParametros.FormasPago.CuentaPagoCentro == null))
                {
                    var tedto = CrearTrabajadorPagoSueldo(trabajador, null);
                    tedto.CuentaPagoCentro =
                        ficha.DatosParametros.FormasPago.CuentaPagoCentro != null ?
                        ficha.DatosParametros.FormasPago.CuentaPagoCentro.ProjectedAs<CuentaBancoDto>() :
                        null;
                    if (datosCCCPagos == null || datosCCCPagos.Count() == 0)
                        tedto.Aviso = ResourceProviderFactory.TranslateLabel("TrabajadorSinCuentasAsociadas");
                    else
                        if
                        (utilizarCuentaBancoCentroTrabajador &&
                         ficha.DatosParametros.FormasPago.CuentaPagoCentro == null)
                            tedto.Aviso = ResourceProviderFactory.TranslateLabel("TrabajadorSinCuentaAsociadaCentro");
                    result.Add(tedto);
                }
                else
                {
                    // The percentage check only warns; the split still runs. Sum skips null
                    // percentages, so accounts of 60 and 30 give 90 and raise the warning.
                    string aviso = string.Empty;
                    var sum = datosCCCPagos.Sum(d => d.Importe);
                    if (sum != 100)
                        aviso = ResourceProviderFactory.TranslateLabel("ErrorImporteMaximoTipoPorcentaje");
                    // Both running totals start at the full advance amount.
                    // GetPagosTrabajadoresSeaByCuentasCCC reduces importe only by fixed amounts
                    // and reduces importeExcesos by everything it pays out.
                    decimal importe = anticipo.ImporteTotal;      //Sumatorio
                    decimal importeExcesos = anticipo.ImporteTotal;

                    GetPagosTrabajadoresSeaByCuentasCCC(utilizarCuentaBancoCentroTrabajador, result, trabajador, ficha, datosCCCPagos, aviso, ref importe, ref importeExcesos);
                }
            }
        }

        /// <summary>
        /// Obtener desde las Deudas y las nóminas los datos
        /// para generación del SEPA bancario de transferencias
        /// </summary>
        private void GetPagosTrabajadoresSeaByCuentasCCC(bool utilizarCuentaBancoCentroTrabajador, IList<TrabajadorListadoDto> result,
            TrabajadorListadoDto trabajador, Ficha ficha, IList<DatosCCCPago> datosCCCPagos, string aviso, ref decimal importe,
            ref decimal importeExcesos)
        {
            #region Importes fijos

            // Fixed amounts go first. Each one takes from what remains, and once importe is zero
            // or less the remaining fixed accounts get no row.
            foreach (DatosCCCPago ccc in datosCCCPagos.Where(x => x.ImporteFijo.HasValue).ToList())
            {
                if (importe > 0)
                {
                    var tedto = CrearTrabajadorPagoSueldo(trabajador, null);
                    // When the account has no IBAN, the IBAN field carries the translated warning
                    // text instead, and the row is not selectable.
                    tedto.IBAN = !string.IsNullOrEmpty(ccc.CodigoIban)
                        ? ccc.CodigoIban
                        : ResourceProviderFactory.TranslateLabel("TrabajadorSinCuentasAsociadas");
                    // Without a SWIFT code, the BIC is looked up from the four IBAN characters
                    // after the country code and check digits.
                    tedto.BIC = !string.IsNullOrEmpty(ccc.CodigoSwift)
                                    ? ccc.CodigoSwift
                                    : GetBICFromCodigoEntidad(ccc.CodigoIban.SubstringSafe(4, 4).Safe());
                    // The row pays the smaller of the fixed amount and what is left, but the
                    // totals drop by the full fixed amount. With 200 left and a fixed amount of
                    // 300, the row pays 200 and importe becomes -100.
                    tedto.Importe = importe > ccc.ImporteFijo.Value
                        ? ccc.ImporteFijo.Value
                        : importe;
                    importe = importe - ccc.ImporteFijo.Value;
                    importeExcesos = importeExcesos - ccc.ImporteFijo.Value;
                    tedto.Aviso = aviso;
                    tedto.CuentaPagoCentro =
                        ficha.DatosParametros.FormasPago.CuentaPagoCentro != null
                            ? ficha.DatosParametros.FormasPago.CuentaPagoCentro.ProjectedAs<CuentaBancoDto>(TypeAdapter)
                            : null;
                    // Selectable only with an IBAN and, when the centre-account option is on, only
                    // if the file also has a centre account.
                    tedto.IsSelectable = (!string.IsNullOrEmpty(ccc.CodigoIban) && !utilizarCuentaBancoCentroTrabajador) ||
                                         (!string.IsNullOrEmpty(ccc.CodigoIban) && (utilizarCuentaBancoCentroTrabajador &&
                                                                                   ficha.DatosParametros.FormasPago.CuentaPagoCentro != null));

                    result.Add(tedto);
                }
            }

            #endregion

            #region Porcentaje

            // Percentages are applied to what remains after the fixed amounts. importe is not
            // reduced here, so every percentage uses the same base.
            foreach (DatosCCCPago ccc in datosCCCPagos.Where(x => x.Importe.HasValue).ToList())
            {
                if (importe > 0)
                {
                    var tedto = CrearTrabajadorPagoSueldo(trabajador, null);
                    tedto.IBAN = !string.IsNullOrEmpty(ccc.CodigoIban)
                        ? ccc.CodigoIban
                        : ResourceProviderFactory.TranslateLabel("TrabajadorSinCuentasAsociadas");
                    tedto.BIC = !string.IsNullOrEmpty(ccc.CodigoSwift) ? ccc.CodigoSwift : GetBICFromCodigoEntidad(ccc.CodigoIban.SubstringSafe(4, 4).Safe());
                    // Example: an advance of 1000 with a fixed amount of 300 leaves 700. A 60%
                    // account gets 420 and a 40% account gets 280, which brings importeExcesos to
                    // 0.
                    tedto.Importe = (importe / 100 * ccc.Importe.Value).Redondear();
                    // importeExcesos tracks what is still unassigned. If the percentages sum to
                    // 90, 700 yields only 630, leaving 70 for the excess account.
                    importeExcesos = importeExcesos - tedto.Importe;
                    tedto.Aviso = aviso;
                    tedto.CuentaPagoCentro =
                       ficha.DatosParametros.FormasPago.CuentaPagoCentro != null
                           ? ficha.DatosParametros.FormasPago.CuentaPagoCentro.ProjectedAs<CuentaBancoDto>(TypeAdapter)
                           : null;
                    tedto.IsSelectable = (!string.IsNullOrEmpty(ccc.CodigoIban) && !utilizarCuentaBancoCentroTrabajador) ||
                                         (!string.IsNullOrEmpty(ccc.CodigoIban) && (utilizarCuentaBancoCentroTrabajador &&
                                                                                   ficha.DatosParametros.FormasPago.CuentaPagoCentro != null));

                    result.Add(tedto);
                }
            }

            #endregion

            #region Excesos

            // Nothing is done with a leftover of zero or less, or when no account carries the
            // excess flag; only the first flagged account is used.
            if (importeExcesos > 0)
            {
                var cuenta = datosCCCPagos.Where(x => x.Excesos).FirstOrDefault();

                if (cuenta != null)
                {
                    TrabajadorListadoDto tedto;
                    // Looks for an existing row with the same IBAN anywhere in result, not only
                    // among the rows added for this worker, so that the leftover is merged into it
                    // instead of producing a second transfer.
                    tedto = result.Where(x => (!string.IsNullOrEmpty(cuenta.CodigoIban) && x.IBAN == cuenta.CodigoIban)).FirstOrDefault();
                    if (tedto == null)
                    {
                        tedto = CrearTrabajadorPagoSueldo(trabajador, null);
                        tedto.IBAN = !string.IsNullOrEmpty(cuenta.CodigoIban)
                            ? cuenta.CodigoIban
                            : ResourceProviderFactory.TranslateLabel("TrabajadorSinCuentasAsociadas");
                        tedto.BIC = !string.IsNullOrEmpty(cuenta.CodigoSwift)
                                        ? cuenta.CodigoSwift
                                        : GetBICFromCodigoEntidad(cuenta.CodigoIban.SubstringSafe(4, 4).Safe());
                        tedto.Aviso = aviso;
                        tedto.CuentaPagoCentro =
                        ficha.DatosParametros.FormasPago.CuentaPagoCentro != null
                            ? ficha.DatosParametros.FormasPago.CuentaPagoCentro.ProjectedAs<CuentaBancoDto>(TypeAdapter)
                            : null;
                        tedto.IsSelectable = (!string.IsNullOrEmpty(cuenta.CodigoIban) && !utilizarCuentaBancoCentroTrabajador) ||
                                         (!string.IsNullOrEmpty(cuenta.CodigoIban) && (utilizarCuentaBancoCentroTrabajador &&
                                                                                   ficha.DatosParametros.FormasPago.CuentaPagoCentro != null));

                        // A new row for the excess account carries exactly the leftover amount.
                        tedto.Importe = importeExcesos;

                        result.Add(tedto);
                    }
                    else
                    {
                        // When a matching row exists, the leftover is added to its amount and none
                        // of its other fields change.
                        tedto.Importe += importeExcesos;
                    }

                }
            }


            #endregion
        }

        #endregion
    }
}
