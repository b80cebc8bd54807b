/*
 * Builds the rows of a payment-remittance listing for a worker's salary advances in one month, and
 * splits an amount across the worker's bank accounts. GetTrabajadoresAnticiposSepa totals the
 * month's advances and subtracts what earlier remittances of that month already paid as advances.
 * It then loads the worker's record and, when CreateTrabajadorWithErrors returns null, passes an
 * ImportesRemesaDto to GetPagosTrabajadoresSeaByCuentasCCC. That method appends
 * TrabajadorListadoDto rows to the caller's result list. For transfer, cheque and cash it works
 * through fixed-amount accounts, then percentage accounts, then the excess account; other methods
 * get a single row. The passed ImportesRemesaDto is changed during the split, since its Importe is
 * reduced as fixed amounts are assigned.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Remesas
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using Ralrolio.Core.Application;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
    using Ralrolio.Evolution.Application;
    using Ralrolio.Evolution.Application.Dto.Bancos;
    using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
    using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Remesas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;

    public partial class RemesaService : BaseService<Remesa, RemesaDto>, IRemesaService
    {
        /// <summary>
        /// Adds to result the advance-payment rows of one worker for the month of periodo. Nothing
        /// is added when the worker has no advance starting in that month. The caller's metodoPago,
        /// not the method stored on the worker's record, decides how the amount is split further
        /// down.
        /// </summary>
        private void GetTrabajadoresAnticiposSepa(DateTime periodo,
                                                  bool utilizarCuentaBancoCentroTrabajador,
                                                  IList<TrabajadorListadoDto> result,
                                                  TrabajadorListadoDto trabajador,
                                                  MetodoPagoEnum metodoPago)
        {
            // Only the month and year of FechaInicio are compared, so any day of the period's
            // month matches and the day of periodo is ignored.
            var anticip = this.RepositoryFactory.GetAll<Anticipo>()
                              .Where(
                                  x => x.Trabajador.Id == trabajador.Id 
                                    && x.FechaInicio.Month == periodo.Month
                                    && x.FechaInicio.Year == periodo.Year
                              )
                              .ToList();

            // Sums ImporteAnticipos over this worker's entries in every remittance of the same
            // month and year. DefaultIfEmpty(0) makes the sum 0 when no remittance holds the
            // worker, instead of summing an empty sequence.
            var anticipyaLiquidadosRemesas = this.RepositoryFactory.GetAll<Remesa>()
                                          .Where(
                                              x => x.Periodo.Year == periodo.Year
                                                && x.Periodo.Month == periodo.Month
                                          )
                                          .SelectMany(
                                              x => x.Trabajadores
                                               )
                                              .Where(x => x.TrabajadorId == (trabajador.Id))
                                              .Select(x => x.ImporteAnticipos)
                                              .DefaultIfEmpty(0)
                                              .Sum();


            // Outstanding advance amount. For example, advances of 500 and 300 with 500 already in
            // a remittance give 300. If the remittances paid more than the advances, the value is
            // negative; it is clamped to 0 when the amounts object is built below.
            var importe = anticip.Sum(x => x.ImporteTotal)- anticipyaLiquidadosRemesas;

            // Only the list of advances is checked here. A worker whose advances are already fully
            // paid still gets a row, with amount 0.
            if (anticip.Count > 0)
            {
                // The worker's record holds the payment settings and the bank accounts
                // (DatosCCCPago) that are read from here on.
                var ficha = this.RepositoryFactory.GetById<Ficha>(trabajador.IdFichaReferida);

                // Falls back to TRF when the record has no payment method stored. This value is
                // only handed to CreateTrabajadorWithErrors; the split below uses the metodoPago
                // parameter.
                var metPago = ficha.DatosParametros.FormasPago.FormaDePago.HasValue
                                  ? ficha.DatosParametros.FormasPago.FormaDePago.Value
                                  : MetodoPagoEnum.TRF;

                // The amount split below runs only when this call returns null. A non-null result
                // ends the work for this worker in this method.
                var newAnticipo = CreateTrabajadorWithErrors(utilizarCuentaBancoCentroTrabajador,
                                                             result,
                                                             trabajador,
                                                             metodoPago,
                                                             ficha,
                                                             metPago);

                if (newAnticipo == null)
                {

                    // The warning text stays empty on this path, so rows from the split carry an
                    // empty Aviso unless the split itself overwrites it.
                    var aviso = string.Empty;
                    // Localizar las cuentas (CCC) del trajador que se van a utilizar
                    var cuentasTrabajador = ficha.DatosParametros.FormasPago.DatosCCCPago
                                                 .Where(x => x.Importe != 0 
                                                          || x.ImporteFijo > 0 
                                                          || x.Excesos
                                                 )
                                                 .ToList();

                    //// Asignamos los datos del trabajador a la remesa
                    var importes1 = new ImportesRemesaDto
                    {
                        Importe = importe > 0 ? importe : 0,
                        ImporteNominas = 0,
                        ImportePagasExtra = 0,
                        ImporteFiniquitosLiquidacion = 0,
                        ImporteFiniquitosNomina = 0,
                        ImporteAnticipos = importe > 0 ? importe : 0,
                        ImporteBonus = 0,
                        ImporteAtrasos = 0,
                    };

                    // The accounts used keep a non-zero percentage, a positive fixed amount or the
                    // excess flag. A null Importe compared with 0 counts as not equal in C#, so
                    // accounts without a percentage pass that test too. Only Importe and
                    // ImporteAnticipos are non-zero in the amounts, and embargosJudiciales keeps
                    // its default false.
                    GetPagosTrabajadoresSeaByCuentasCCC(utilizarCuentaBancoCentroTrabajador,
                                                        result,
                                                        trabajador,
                                                        ficha,
                                                        cuentasTrabajador,
                                                        aviso,
                                                        importes1,
                                                        metodoPago);
                }
            }
        }

        /// <summary>
        /// Appends one or more rows for trabajador to result and splits importes across the
        /// accounts in datosCCCPagos. importes.Importe is decreased in place as fixed-amount
        /// accounts take their share. The breakdown fields (nominas, extra pays, settlements,
        /// advances, bonus, arrears) are spread over percentage accounts and the excess account.
        /// </summary>
        private void GetPagosTrabajadoresSeaByCuentasCCC(bool utilizarCuentaBancoCentroTrabajador,
            IList<TrabajadorListadoDto> result,
            TrabajadorListadoDto trabajador,
            Ficha ficha,
            IList<DatosCCCPago> datosCCCPagos,
            string aviso,
            ImportesRemesaDto importes,
            MetodoPagoEnum metodoPago,
            bool embargosJudiciales = false
        )
        {
            // Court-ordered garnishment with an IBAN on the worker row skips the account split.
            // The whole amount goes to that single IBAN, and the method returns without looking at
            // datosCCCPagos or metodoPago.
            if (embargosJudiciales && !string.IsNullOrEmpty(trabajador.IBAN))
            {
                // The fixed amount for this row is the full Importe, which is then brought to zero
                // before RepartirImporteFijoCuentaTrabajador runs.
                importes.ImporteFijoCuenta = importes.Importe;

                var nuevo2 = CrearTrabajadorPagoSueldo(trabajador, null, ficha);
                nuevo2.IBAN = trabajador.IBAN;
                nuevo2.BIC = trabajador.BIC;
                nuevo2.Titular = trabajador.Titular;
                nuevo2.NumeroTarjeta = ficha.DatosParametros.FormasPago.NumeroTarjeta;
                nuevo2.Token = ficha.DatosParametros.FormasPago.TokenTarjeta;
                var restarPagoNomina = importes.Importe;
                importes.Importe-=restarPagoNomina; 
                RepartirImporteFijoCuentaTrabajador(importes, nuevo2);
                nuevo2.Aviso = aviso;
                nuevo2.CuentaPagoCentro = ficha.DatosParametros.FormasPago.CuentaPagoCentro != null
                                                ? ficha.DatosParametros.FormasPago.CuentaPagoCentro.ProjectedAs<CuentaBancoDto>(TypeAdapter)
                                                : null;
                    // Card expiry and payment method are copied from the incoming worker row, not
                    // from the record.
                    nuevo2.FechaCaducidadTarjeta = trabajador.FechaCaducidadTarjeta;
                    nuevo2.MetodoPago = trabajador.MetodoPago;
                // Reduces to: IBAN present and either the centre account is not requested or the
                // record has one. For example, an IBAN with utilizarCuentaBancoCentroTrabajador
                // true and no CuentaPagoCentro gives false.
                nuevo2.IsSelectable = !string.IsNullOrEmpty(nuevo2.IBAN)
                                 && !utilizarCuentaBancoCentroTrabajador
                                 || (!string.IsNullOrEmpty(nuevo2.IBAN)
                                     && utilizarCuentaBancoCentroTrabajador
                                     && ficha.DatosParametros.FormasPago.CuentaPagoCentro != null);

                result.Add(nuevo2);

                return;
            }

            // Transfers, cheque and cash payments are split across the worker's accounts: fixed
            // amounts first, then percentages, then the excess account. Every other method gets
            // one row with the full amounts.
            if (metodoPago == MetodoPagoEnum.TRF || metodoPago == MetodoPagoEnum.CHK || metodoPago == MetodoPagoEnum.Efectivo)
            {
                // Fixed-amount accounts are those whose ImporteFijo has a value, including a value
                // of 0. They are handled before percentages, so percentages apply only to what is
                // left.
                var cuentasTrabajadorImporteFijo =
                    datosCCCPagos.Where(x => x.ImporteFijo.HasValue).ToList();

                foreach (var cuenta in cuentasTrabajadorImporteFijo)
                {
                    // Once Importe reaches 0 the later fixed accounts get no row. The check is for
                    // non-zero, so a negative Importe still enters.
                    if (importes.Importe != 0)
                    {
                        var cuantoPago = cuenta.ImporteFijo.Value;
                        // ImporteFijoCuenta gets the account's full fixed amount, even when less
                        // than that is left to pay.
                        importes.ImporteFijoCuenta = cuantoPago;

                        var nuevo = CrearTrabajadorPagoSueldo(trabajador, null, ficha);
                        nuevo.Titular = !string.IsNullOrEmpty(cuenta.Titular) ? cuenta.Titular : nuevo.NombreTrabajador;
                        // A missing account code puts a translated label in IBAN, and the
                        // selectability check below is then false because it tests the account's
                        // CodigoIban.
                        nuevo.IBAN = !string.IsNullOrEmpty(cuenta.CodigoIban)
                                         ? cuenta.CodigoIban
                                         : ResourceProviderFactory.TranslateLabel("TrabajadorSinCuentasAsociadas");
                        // Without a SWIFT code the BIC is looked up from the four IBAN characters
                        // that follow the country code and check digits. SubstringSafe and Safe
                        // are used, so a short or missing IBAN reaches GetBICFromCodigoEntidad.
                        nuevo.BIC = !string.IsNullOrEmpty(cuenta.CodigoSwift)
                                        ? cuenta.CodigoSwift
                                        : GetBICFromCodigoEntidad(cuenta.CodigoIban.SubstringSafe(4, 4).Safe());
                        nuevo.NumeroTarjeta = ficha.DatosParametros.FormasPago.NumeroTarjeta;
                        nuevo.Token = ficha.DatosParametros.FormasPago.TokenTarjeta;

                        // Takes the smaller of what is left and the fixed amount. For example,
                        // 1000 left with a 300 fixed account pays 300 and leaves 700, while 200
                        // left pays 200 and leaves 0.
                        var restarPagoNomina = importes.Importe > (cuenta.ImporteFijo.Value) ? (cuenta.ImporteFijo.Value) : importes.Importe;
                        importes.Importe -= restarPagoNomina;

                        // Runs after Importe has been reduced, so it sees the remainder, not the
                        // amount before this account.
                        RepartirImporteFijoCuentaTrabajador(importes, nuevo);

                        nuevo.Aviso = aviso;
                        nuevo.CuentaPagoCentro = ficha.DatosParametros.FormasPago.CuentaPagoCentro != null
                                                     ? ficha.DatosParametros.FormasPago.CuentaPagoCentro.ProjectedAs<
                                                           CuentaBancoDto>(TypeAdapter)
                                                     : null;
                        // Same rule as for the garnishment row, but applied to this account's own
                        // CodigoIban.
                        nuevo.IsSelectable = !string.IsNullOrEmpty(cuenta.CodigoIban)
                                         && !utilizarCuentaBancoCentroTrabajador
                                         || (!string.IsNullOrEmpty(cuenta.CodigoIban)
                                             && utilizarCuentaBancoCentroTrabajador
                                             && ficha.DatosParametros.FormasPago.CuentaPagoCentro != null);
                        result.Add(nuevo);
                    }
                }

                // Snapshot after the fixed accounts. Each percentage row subtracts its share from
                // these, and what remains goes to the excess account.
                var restoImporte = importes.Importe;
                var restoImporteNominas = importes.ImporteNominas;
                var restoImportePagasExtra = importes.ImportePagasExtra;
                var restoImporteFiniquitosLiquidacionn = importes.ImporteFiniquitosLiquidacion;
                var restoImporteFiniquitosNomina = importes.ImporteFiniquitosNomina;
                var restoImporteAnticipos = importes.ImporteAnticipos;

                var restoImporteBonus = importes.ImporteBonus;
                var restoImporteAtrasos = importes.ImporteAtrasos;

                // Cuentas de tipo porcentaje
                foreach (var cuenta in datosCCCPagos.Where(x => x.Importe.HasValue))
                {
                    // importes.Importe is not changed in this loop, so every percentage is taken
                    // from the same base, the amount left after the fixed accounts.
                    if (importes.Importe > 0)
                    {
                        var nuevo = CrearTrabajadorPagoSueldo(trabajador, null, ficha);
                        nuevo.Titular = !string.IsNullOrEmpty(cuenta.Titular) ? cuenta.Titular : nuevo.NombreTrabajador;
                        nuevo.IBAN = !string.IsNullOrEmpty(cuenta.CodigoIban)
                                         ? cuenta.CodigoIban
                                         : ResourceProviderFactory.TranslateLabel("TrabajadorSinCuentasAsociadas");
                        nuevo.BIC = !string.IsNullOrEmpty(cuenta.CodigoSwift)
                                        ? cuenta.CodigoSwift
                                        : GetBICFromCodigoEntidad(cuenta.CodigoIban.SubstringSafe(4, 4).Safe());

                        // For example, 700 left and a 40% account give 280, so restoImporte drops
                        // to 420. Percentages summing to 100 leave 0, apart from rounding
                        // differences, which pass on to the excess account.
                        var impTmp = (importes.Importe / 100 * cuenta.Importe.Value).Redondear();
                        restoImporte -= impTmp;

                        // Sets the row's breakdown fields from the percentage of each positive
                        // category in importes.
                        RepartirImportePorcentajeCuentaTrabajador(importes, cuenta, nuevo);

                        // These guards match the ones in
                        // RepartirImportePorcentajeCuentaTrabajador: only a category it filled on
                        // the row is subtracted from its remainder.
                        if (importes.ImporteNominas > 0)
                        {
                            restoImporteNominas -= nuevo.ImporteNominas;
                        }
                        if (importes.ImportePagasExtra > 0)
                        {
                            restoImportePagasExtra -= nuevo.ImportePagasExtra;
                        }
                        if (importes.ImporteFiniquitosLiquidacion > 0)
                        {
                            restoImporteFiniquitosLiquidacionn -= nuevo.ImporteFiniquitosLiquidacion;
                        }
                        if (importes.ImporteFiniquitosNomina > 0)
                        {
                            restoImporteFiniquitosNomina -= nuevo.ImporteFiniquitosNomina;
                        }
                        if (importes.ImporteAnticipos > 0)
                        {
                            restoImporteAnticipos -= nuevo.ImporteAnticipos;
                        }
                        if (importes.ImporteBonus > 0)
                        {
                            restoImporteBonus -= nuevo.ImporteBonus;
                        }
                        if (importes.ImporteAtrasos > 0)
                        {
                            restoImporteAtrasos -= nuevo.ImporteAtrasos;
                        }

                        nuevo.Aviso = aviso;
                        nuevo.CuentaPagoCentro = ficha.DatosParametros.FormasPago.CuentaPagoCentro != null
                                                     ? ficha.DatosParametros.FormasPago.CuentaPagoCentro.ProjectedAs<
                                                           CuentaBancoDto>(TypeAdapter)
                                                     : null;

                        nuevo.NumeroTarjeta = ficha.DatosParametros.FormasPago.NumeroTarjeta;
                        nuevo.Token = ficha.DatosParametros.FormasPago.TokenTarjeta;

                        nuevo.IsSelectable = !string.IsNullOrEmpty(cuenta.CodigoIban)
                                         && !utilizarCuentaBancoCentroTrabajador
                                         || (!string.IsNullOrEmpty(cuenta.CodigoIban)
                                             && utilizarCuentaBancoCentroTrabajador
                                             && ficha.DatosParametros.FormasPago.CuentaPagoCentro != null);
                        result.Add(nuevo);
                    }
                }

                // El resto le corresponde a la cuenta con la opcion de EXCESOS
                if (restoImporte != 0)
                {
                    // Only the first account marked Excesos takes the remainder. Any more such
                    // accounts are ignored.
                    var cuenta = datosCCCPagos.FirstOrDefault(x => x.Excesos);
                    if (cuenta != null)
                    {
                        // If result already holds a row of this worker with the same IBAN and BIC,
                        // the remainder is added to that row instead of creating a second row for
                        // the account.
                        var nuevo = result.Where(x => x.Id == trabajador.Id && x.IBAN == cuenta.CodigoIban && x.BIC == cuenta.CodigoSwift)
                                          .FirstOrDefault();
                        // No existing row for this worker and account, so a new row carries the
                        // per-category remainders.
                        if (nuevo == null)
                        {
                            nuevo = CrearTrabajadorPagoSueldo(trabajador, null, ficha);
                            nuevo.Titular = !string.IsNullOrEmpty(cuenta.Titular)
                                                ? cuenta.Titular
                                                : nuevo.NombreTrabajador;
                            nuevo.IBAN = !string.IsNullOrEmpty(cuenta.CodigoIban)
                                             ? cuenta.CodigoIban
                                             : ResourceProviderFactory.TranslateLabel(
                                                 "TrabajadorSinCuentasAsociadas");

                            nuevo.NumeroTarjeta = ficha.DatosParametros.FormasPago.NumeroTarjeta;
                            nuevo.Token = ficha.DatosParametros.FormasPago.TokenTarjeta;

                            nuevo.BIC = !string.IsNullOrEmpty(cuenta.CodigoSwift)
                                            ? cuenta.CodigoSwift
                                            : GetBICFromCodigoEntidad(cuenta.CodigoIban.SubstringSafe(4, 4).Safe());

                            // Each field is the category total minus what the percentage rows
                            // took. Amounts given to fixed-amount rows by
                            // RepartirImporteFijoCuentaTrabajador are only reflected here if that
                            // method changed importes.
                            nuevo.ImporteNominas = restoImporteNominas;
                            nuevo.ImportePagasExtra = restoImportePagasExtra;
                            nuevo.ImporteFiniquitosLiquidacion = restoImporteFiniquitosLiquidacionn;
                            nuevo.ImporteFiniquitosNomina = restoImporteFiniquitosNomina;
                            nuevo.ImporteAnticipos = restoImporteAnticipos;
                            nuevo.ImporteBonus = restoImporteBonus;
                            nuevo.ImporteAtrasos = restoImporteAtrasos;

                            nuevo.Aviso = aviso;
                            nuevo.CuentaPagoCentro =
                                ficha.DatosParametros.FormasPago.CuentaPagoCentro != null
                                    ? ficha.DatosParametros.FormasPago.CuentaPagoCentro.ProjectedAs<CuentaBancoDto>(
                                        TypeAdapter)
                                    : null;

                            nuevo.IsSelectable = !string.IsNullOrEmpty(cuenta.CodigoIban)
                                             && !utilizarCuentaBancoCentroTrabajador
                                             || (!string.IsNullOrEmpty(cuenta.CodigoIban)
                                                 && utilizarCuentaBancoCentroTrabajador
                                                 && ficha.DatosParametros.FormasPago.CuentaPagoCentro != null);
                            result.Add(nuevo);
                        }
                        else
                        {
                            // The existing row, for example one made for the same account as a
                            // fixed or percentage account, absorbs the remainders, so the account
                            // keeps a single row.
                            nuevo.ImporteNominas += restoImporteNominas;
                            nuevo.ImportePagasExtra += restoImportePagasExtra;
                            nuevo.ImporteFiniquitosLiquidacion += restoImporteFiniquitosLiquidacionn;
                            nuevo.ImporteFiniquitosNomina += restoImporteFiniquitosNomina;
                            nuevo.ImporteAnticipos += restoImporteAnticipos;
                            nuevo.ImporteBonus += restoImporteBonus;
                            nuevo.ImporteAtrasos += restoImporteAtrasos;
                        }
                    }
                    else
                    {
                        // Si no hay cuenta con la opcion de EXCESOS,
                        // el trabajador queda sin cuenta configurada

                        var nuevo = CrearTrabajadorPagoSueldo(trabajador, null, ficha);
                        // This row is added next to any fixed or percentage rows already produced.
                        // It carries the full category amounts from importes, not the remainders.
                        nuevo.CuentaPagoCentro = ficha.DatosParametros.FormasPago.CuentaPagoCentro != null
                                                     ? ficha.DatosParametros.FormasPago.CuentaPagoCentro.ProjectedAs<
                                                           CuentaBancoDto>(TypeAdapter)
                                                     : null;
                        nuevo.Aviso = aviso;
                        nuevo.ImporteNominas = importes.ImporteNominas;
                        nuevo.ImportePagasExtra = importes.ImportePagasExtra;
                        nuevo.ImporteFiniquitosLiquidacion = importes.ImporteFiniquitosLiquidacion;
                        nuevo.ImporteFiniquitosNomina = importes.ImporteFiniquitosNomina;
                        nuevo.ImporteAnticipos = importes.ImporteAnticipos;
                        nuevo.ImporteBonus = importes.ImporteBonus;
                        nuevo.ImporteAtrasos = importes.ImporteAtrasos;

                        nuevo.FechaCaducidadTarjeta = trabajador.FechaCaducidadTarjeta;
                        nuevo.MetodoPago = trabajador.MetodoPago;
                        // A worker with money left over and no excess account gets a row that
                        // cannot be selected. Its warning replaces the aviso passed in.
                        nuevo.IsSelectable = false;
                        nuevo.Aviso = "No tiene configurada una cuenta";
                        result.Add(nuevo);
                    }
                }
            }
            else
            {
                // Methods other than transfer, cheque and cash, such as card or direct debit, get
                // one row with the full category amounts and no account split.
                var nuevo = CrearTrabajadorPagoSueldo(trabajador, null, ficha);
                nuevo.CuentaPagoCentro = ficha.DatosParametros.FormasPago.CuentaPagoCentro != null
                                             ? ficha.DatosParametros.FormasPago.CuentaPagoCentro.ProjectedAs<
                                                   CuentaBancoDto>(TypeAdapter)
                                             : null;
                nuevo.Aviso = aviso;
                nuevo.ImporteNominas = importes.ImporteNominas;
                nuevo.ImportePagasExtra = importes.ImportePagasExtra;
                nuevo.ImporteFiniquitosLiquidacion = importes.ImporteFiniquitosLiquidacion;
                nuevo.ImporteFiniquitosNomina = importes.ImporteFiniquitosNomina;
                nuevo.ImporteAnticipos = importes.ImporteAnticipos;
                nuevo.ImporteBonus = importes.ImporteBonus;
                nuevo.ImporteAtrasos = importes.ImporteAtrasos;
                nuevo.IsSelectable = importes.Importe != 0;

                // For card payments, a missing card number is reported before a missing token, so
                // with both empty the warning names the number.
                if (metodoPago == MetodoPagoEnum.Tarjeta)
                {
                    nuevo.FechaCaducidadTarjeta = trabajador.FechaCaducidadTarjeta;
                    nuevo.MetodoPago = trabajador.MetodoPago;

                    if (string.IsNullOrEmpty(ficha.DatosParametros.FormasPago.NumeroTarjeta))
                    {
                        nuevo.Aviso = "Numero tarjeta vacío";
                        nuevo.IsSelectable = false;
                    }
                    else if (string.IsNullOrEmpty(ficha.DatosParametros.FormasPago.TokenTarjeta))
                    {
                        nuevo.Aviso = "Token tarjeta vacío";
                        nuevo.IsSelectable = false;
                    }
                }
                else
                {
                    nuevo.IsSelectable = importes.Importe != 0;
                }

                // This final expression replaces every earlier IsSelectable value, so it alone
                // decides selectability, while the Aviso texts set above stay. A card row needs a
                // non-zero amount, a token and a card number; AdeudoSepa is always selectable.
                nuevo.IsSelectable = (metodoPago == MetodoPagoEnum.Tarjeta
                                   && importes.Importe != 0
                                   && !string.IsNullOrEmpty(ficha.DatosParametros.FormasPago.TokenTarjeta)
                                   && !string.IsNullOrEmpty(ficha.DatosParametros.FormasPago.NumeroTarjeta))
                                  || metodoPago == MetodoPagoEnum.TRF
                                  || metodoPago == MetodoPagoEnum.AdeudoSepa;

                result.Add(nuevo);
            }
        }

        /// <summary>
        /// Sets each category on nuevo to the account's percentage of that category in importes.
        /// For example, an ImporteAnticipos of 700 at 40 gives 280. Categories of zero or below are
        /// left as they are on nuevo. cuenta.Importe must have a value, and the only caller passes
        /// accounts filtered on HasValue.
        /// </summary>
        private static void RepartirImportePorcentajeCuentaTrabajador(ImportesRemesaDto importes,
                                                                      DatosCCCPago cuenta,
                                                                      TrabajadorListadoDto nuevo)
        {
            // Repartimos los importes en función del porcentaje que le corresponde a la cuenta
            if (importes.ImporteNominas > 0)
            {
                // The amount is divided by 100 before multiplying, and the result is rounded with
                // Redondear. The shares of several accounts can therefore differ by a rounding
                // step from the category total, and the caller's remainder tracking absorbs that
                // difference.
                nuevo.ImporteNominas = (importes.ImporteNominas / 100 * cuenta.Importe.Value).Redondear();
            }
            if (importes.ImportePagasExtra > 0)
            {
                nuevo.ImportePagasExtra = (importes.ImportePagasExtra / 100 * cuenta.Importe.Value).Redondear();
            }
            if (importes.ImporteFiniquitosLiquidacion > 0)
            {
                nuevo.ImporteFiniquitosLiquidacion = (importes.ImporteFiniquitosLiquidacion / 100 * cuenta.Importe.Value).Redondear();
            }

            if (importes.ImporteFiniquitosNomina > 0)
            {
                nuevo.ImporteFiniquitosNomina = (importes.ImporteFiniquitosNomina / 100 * cuenta.Importe.Value).Redondear();
            }

            if (importes.ImporteAnticipos > 0)
            {
                nuevo.ImporteAnticipos = (importes.ImporteAnticipos / 100 * cuenta.Importe.Value).Redondear();
            }
            if (importes.ImporteBonus > 0)
            {
                nuevo.ImporteBonus = (importes.ImporteBonus / 100 * cuenta.Importe.Value).Redondear();
            }
            if (importes.ImporteAtrasos > 0)
            {
                nuevo.ImporteAtrasos = (importes.ImporteAtrasos / 100 * cuenta.Importe.Value).Redondear();
            }
        }
    }
}
