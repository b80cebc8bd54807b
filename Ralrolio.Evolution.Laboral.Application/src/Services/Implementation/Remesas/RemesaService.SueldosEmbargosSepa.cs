/*
 * Builds the remittance rows for one worker's payroll in a period. GetTrabajadoresSueldosSepa adds
 * up net pay from the selected sources (payroll, extra pay, settlement, arrears, bonus,
 * liquidations). It subtracts what earlier remittances in the same period already covered, lowers
 * each bank account's fixed amount in the same way, and passes the result to
 * GetPagosTrabajadoresSeaByCuentasCCC. GetTrabajadoresEmbargosJudicialesSepa gathers the
 * garnishment discounts of the payroll and its extra-pay and settlement receipts. It keeps one row
 * per debt in a dictionary the caller supplies, keyed by debt Id, and appends every row of that
 * dictionary to result. Both methods cast the Nomina to Sueldo throughout.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Remesas
{
    public partial class RemesaService : BaseService<Domain.Entities.Remesas.Remesa, RemesaDto>, IRemesaService
    {

        /// <summary>
        /// Each access builds a new helper over RepositoryFactory, so the helper keeps no state
        /// between the GetDevengos and GetDeducciones calls.
        /// </summary>
        private CalculoImportesCostesNominaHelper CalculoImportesCostesNominaHelper => new CalculoImportesCostesNominaHelper(RepositoryFactory);
        /// <summary>
        /// Metodo que se utiliza para obtener los trabajadores y sus importeFijo segun los calculos para las remesas
        /// </summary>
        /// <param name="periodo"></param>
        /// <param name="NominasDelPeriodo"></param>
        /// <param name="PagasExtra"></param>
        /// <param name="result"></param>
        /// <param name="trabajador"></param>
        /// <param name="nomina"></param>
        /// <param name="metodoPago"></param>
        private void GetTrabajadoresSueldosSepa(DateTime periodo,
            bool NominasDelPeriodo,
            bool PagasExtra,
            bool FiniquitosImportesNominas,
            bool FiniquitosImportesLiquidacion,
            bool atrasos,
            bool utilizarCuentaBancoCentroTrabajador,
           bool bonus,
            IList<TrabajadorListadoDto> result,
            TrabajadorListadoDto trabajador,
            Nomina nomina,
            MetodoPagoEnum metodoPago)
        {
            // Keeps only the account entries that take part in the split: a nonzero amount, a
            // fixed amount above zero, or the Excesos flag. A null ImporteFijo fails the > 0 test,
            // so such an entry is kept only through Importe or Excesos.
            IList<DatosCCCPago> cccrepetidas = ((Sueldo)nomina).Ficha.DatosParametros.FormasPago.DatosCCCPago.Where(d => d.Importe != 0 || d.ImporteFijo > 0 || d.Excesos == true).ToList();
            // When no payment form is set on the worker's parameters, the worker is treated as
            // paid in cash.
            MetodoPagoEnum formaPago = ((Sueldo)nomina).Ficha.DatosParametros.FormasPago.FormaDePago != null? ((Sueldo)nomina).Ficha.DatosParametros.FormasPago.FormaDePago.Value : MetodoPagoEnum.Efectivo;
          
            // A non-null return means this worker has errors, and every amount computation below
            // is skipped for them.
            TrabajadorListadoDto trabjadorConErrores = CreateTrabajadorWithErrors(utilizarCuentaBancoCentroTrabajador, result, trabajador, metodoPago, ((Sueldo)nomina).Ficha, formaPago, nomina);

            // Collects each amount separately so that earlier remittances can be netted per kind
            // before the total is rebuilt.
            ImportesRemesaDto importesRemesa = new ImportesRemesaDto();

            if (trabjadorConErrores == null)
            {
                // This stays empty and is passed unchanged to the account distribution at the end.
                string referenciaSueldos = string.Empty;

                // The arrears amount is only set here when arrears are requested. Later code reads
                // or subtracts it only under the same flag.
                if (atrasos)
                {
                    // Matches arrears records by worker, by the year and month of the accrual
                    // period, and by the same Ficha as the payroll. ToList loads the records
                    // before SelectMany flattens their Atrasos lines.
                    IList<Atraso> atrasosPeriodos = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Trabajador.Id == trabajador.Id && x.PeriodoDevengo.Year == periodo.Year && x.PeriodoDevengo.Month == periodo.Month && x.Ficha.Id == nomina.Ficha.Id).ToList().SelectMany(x => x.Atrasos).ToList();
                    // The net is earnings minus deductions. For example, 300 earned and 45
                    // deducted gives 255.
                    importesRemesa.ImporteAtrasos = CalculoImportesCostesNominaHelper.GetDevengos(atrasosPeriodos) - CalculoImportesCostesNominaHelper.GetDeducciones(atrasosPeriodos);

                }
                //paso obtener bonus
                importesRemesa.ImporteBonus = (decimal)0;
                // Bonus records are read as Atraso lines too and are netted the same way as
                // arrears.
                if (bonus)
                {
                    IList<Atraso> BonusPeriodos = RepositoryFactory.GetAll<Bonus>().Where(x => x.Trabajador.Id == trabajador.Id && x.PeriodoDevengo.Year == periodo.Year && x.PeriodoDevengo.Month == periodo.Month && x.Ficha.Id == nomina.Ficha.Id).ToList().SelectMany(x => x.Atrasos).ToList();
                    importesRemesa.ImporteBonus = CalculoImportesCostesNominaHelper.GetDevengos(BonusPeriodos) - CalculoImportesCostesNominaHelper.GetDeducciones(BonusPeriodos);
                }

                

                // Liquidations are always loaded, but they only count toward the total when
                // NominasDelPeriodo is set.
                IList<Liquidacion> liquidacionesPeriodos = RepositoryFactory.GetAll<DatosLiquidacion>().Where(x => x.Trabajador.Id == trabajador.Id && x.PeriodoDevengo.Year == periodo.Year && x.PeriodoDevengo.Month == periodo.Month && x.Ficha.Id == nomina.Ficha.Id).ToList().SelectMany(x => x.Liquidaciones).ToList();

                // A payroll with a settlement receipt adds nothing here. Its own net pay goes to
                // ImporteFiniquitosNomina instead.
                importesRemesa.ImporteNominas = (NominasDelPeriodo && !nomina.HasReciboFiniquito) ? ((Sueldo)nomina).LiquidoPercibir : 0;
                // Liquidation net is added even when the payroll has a settlement receipt. For
                // example, 1500 net pay plus liquidations of 200 earned and 50 deducted gives
                // 1650.
                importesRemesa.ImporteNominas += (NominasDelPeriodo) ? CalculoImportesCostesNominaHelper.GetDevengos(liquidacionesPeriodos) - CalculoImportesCostesNominaHelper.GetDeducciones(liquidacionesPeriodos) : 0;

                // Sums the net pay of every extra-pay receipt attached to the payroll. A null or
                // empty list gives 0.
                importesRemesa.ImportePagasExtra = (PagasExtra && nomina.RecibosPagaExtra != null && nomina.RecibosPagaExtra.Count > 0) ? nomina.RecibosPagaExtra.Sum(x => ((Sueldo)x).LiquidoPercibir) : 0;
                // Takes the settlement receipt's own net pay. The line below takes the payroll's
                // net pay when a settlement exists.
                importesRemesa.ImporteFiniquitosLiquidacion = (FiniquitosImportesLiquidacion && nomina.HasReciboFiniquito) ? ((Sueldo)nomina.ReciboFiniquito).LiquidoPercibir : 0;
                importesRemesa.ImporteFiniquitosNomina = (FiniquitosImportesNominas && nomina.HasReciboFiniquito) ? ((Sueldo)nomina).LiquidoPercibir : 0;
                importesRemesa.ImporteAnticipos = 0;
                // This first total is overwritten below when earlier remittances are found.
                importesRemesa.Importe = importesRemesa.ImporteNominas + importesRemesa.ImportePagasExtra + importesRemesa.ImporteFiniquitosLiquidacion + importesRemesa.ImporteFiniquitosNomina + importesRemesa.ImporteAtrasos + importesRemesa.ImporteBonus;

                // Looks up what earlier remittances for this worker, company and Ficha in the
                // period already paid, with no IBAN or case-number filter.
                TrabajadorListadoDto trabajadorRemesasAnteriores = GetTrabajadorRemesasAnteriores(trabajador, periodo, trabajador.IdEmpresaLaboral, null, ((Sueldo)nomina).Ficha, null);

                // trabjadorConErrores is null inside this branch, so this only goes ahead when
                // earlier remittances were found.
                if (trabajadorRemesasAnteriores != trabjadorConErrores)
                {
                    // Each subtraction uses the same condition under which that amount was
                    // computed, so only amounts counted now are reduced. For example, 1650 owed
                    // with 1000 already remitted leaves 650.
                    if (atrasos)
                    {
                        importesRemesa.ImporteAtrasos -= trabajadorRemesasAnteriores.ImporteAtrasos;
                    }
                    //paso bonus
                    if (bonus)
                    {
                        importesRemesa.ImporteBonus -= trabajadorRemesasAnteriores.ImporteBonus;

                    }
                    if (NominasDelPeriodo && !nomina.HasReciboFiniquito)
                    {
                        importesRemesa.ImporteNominas -= trabajadorRemesasAnteriores.ImporteNominas;
                    }
                    if (PagasExtra && nomina.RecibosPagaExtra != null && nomina.RecibosPagaExtra.Count > 0)
                    {
                        importesRemesa.ImportePagasExtra -= trabajadorRemesasAnteriores.ImportePagasExtra;
                    }
                    if (FiniquitosImportesLiquidacion && nomina.HasReciboFiniquito)
                    {
                        importesRemesa.ImporteFiniquitosLiquidacion -= trabajadorRemesasAnteriores.ImporteFiniquitosLiquidacion;
                    }
                    if (FiniquitosImportesNominas && nomina.HasReciboFiniquito)
                    {
                        importesRemesa.ImporteFiniquitosNomina -= trabajadorRemesasAnteriores.ImporteFiniquitosNomina;
                    }

                    // The total is rebuilt from the reduced parts so that it equals the amount
                    // still to pay.
                    importesRemesa.Importe = importesRemesa.ImporteNominas + importesRemesa.ImportePagasExtra + importesRemesa.ImporteFiniquitosLiquidacion + importesRemesa.ImporteFiniquitosNomina + importesRemesa.ImporteAtrasos + importesRemesa.ImporteBonus;

                    if (cccrepetidas != null)
                    {
                        // For each account, reduces its fixed amount by what earlier remittances
                        // already sent to that IBAN. These are the DatosCCCPago objects passed on
                        // to the distribution.
                        foreach (DatosCCCPago datocccpago in cccrepetidas)
                        {
                            TrabajadorListadoDto trabcccpersonasteriores = GetTrabajadorRemesasAnteriores(trabajador, periodo, trabajador.IdEmpresaLaboral, datocccpago.CodigoIban, ((Sueldo)nomina).Ficha, null);
                            if (trabcccpersonasteriores != null)
                            {
                                // Entries without a fixed amount are left alone and keep their
                                // Importe or Excesos share.
                                if (datocccpago.ImporteFijo != null)
                                {
                                    if (NominasDelPeriodo && !nomina.HasReciboFiniquito)
                                    {
                                        datocccpago.ImporteFijo = datocccpago.ImporteFijo - trabcccpersonasteriores.ImporteNominas;
                                    }
                                    if (PagasExtra && nomina.RecibosPagaExtra != null && nomina.RecibosPagaExtra.Count > 0)
                                    {
                                        datocccpago.ImporteFijo = datocccpago.ImporteFijo - trabcccpersonasteriores.ImportePagasExtra;
                                    }
                                    if (FiniquitosImportesNominas && nomina.HasReciboFiniquito)
                                    {
                                        datocccpago.ImporteFijo = datocccpago.ImporteFijo - trabcccpersonasteriores.ImporteFiniquitosNomina;
                                    }
                                    if (FiniquitosImportesLiquidacion && nomina.HasReciboFiniquito)
                                    {
                                        datocccpago.ImporteFijo = datocccpago.ImporteFijo - trabcccpersonasteriores.ImporteFiniquitosLiquidacion;
                                    }
                                    if (atrasos)
                                    {
                                        datocccpago.ImporteFijo = datocccpago.ImporteFijo - trabcccpersonasteriores.ImporteAtrasos;
                                    }
                                    //paso bonus
                                    if (bonus)
                                    {
                                         datocccpago.ImporteFijo = datocccpago.ImporteFijo - trabcccpersonasteriores.ImporteBonus;
                                    }
                                    // A fixed amount that is fully covered becomes null rather
                                    // than 0. For example, 500 fixed with 500 already sent gives
                                    // 0, which is then cleared.
                                    if (datocccpago.ImporteFijo == 0)
                                    {
                                        datocccpago.ImporteFijo = null;
                                    }
                                }
                            }
                        }
                    }
                }

                // Hands the netted amounts and the adjusted accounts to the per-account
                // distribution for this worker.
                GetPagosTrabajadoresSeaByCuentasCCC(utilizarCuentaBancoCentroTrabajador, result, trabajador, ((Sueldo)nomina).Ficha, cccrepetidas, referenciaSueldos, importesRemesa, metodoPago);
            }
        }

        /// <summary>
        /// Método que recoge los embargos judiciales de las nóminas, pagas extra y finiquitos del trabajador
        /// </summary>
        /// <param name="periodo"></param>
        /// <param name="result"></param>
        /// <param name="trabajador"></param>
        /// <param name="dictionaryDeudas"></param>
        /// <param name="nomina"></param>
        /// <param name="metodoPago"></param>
        private void GetTrabajadoresEmbargosJudicialesSepa(DateTime periodo,
         
            IList<TrabajadorListadoDto> result,
            TrabajadorListadoDto trabajador,
            Dictionary<int, TrabajadorListadoDto> dictionaryDeudas,
            Nomina nomina,
            MetodoPagoEnum metodoPago)
        {

            // Gathers the discounts of the payroll, of each extra-pay receipt and of the
            // settlement receipt into one list, so each debt is handled once across all of them.
            List<DescuentoDeuda> deudasdtoNominas = new List<DescuentoDeuda>();
            if (nomina != null && ((Sueldo)nomina).Descuentos != null)
            {
                deudasdtoNominas.AddRange(((Sueldo)nomina).Descuentos);
            }
            if (nomina != null && nomina.RecibosPagaExtra != null && nomina.RecibosPagaExtra != null)
            {


                // Receipts whose Descuentos is null are skipped before flattening.
                IList<DescuentoDeuda> deudasdtoRecibosPagasExtras = nomina.RecibosPagaExtra.Where(x => ((Sueldo)x).Descuentos != null)
                    .SelectMany(x => ((Sueldo)x).Descuentos).ToList();
                deudasdtoNominas.AddRange(deudasdtoRecibosPagasExtras);
            }
            if (nomina != null && nomina.ReciboFiniquito != null && ((Sueldo)nomina.ReciboFiniquito).Descuentos != null)
            {
                deudasdtoNominas.AddRange(((Sueldo)nomina.ReciboFiniquito).Descuentos);
            }

            if (deudasdtoNominas != null && deudasdtoNominas.Count > 0)
            {
                foreach (DescuentoDeuda descuentodeuda in deudasdtoNominas)
                {
                    
                    // Only garnishment debts are handled, and null entries are ignored.
                    if (descuentodeuda != null && descuentodeuda.Deuda is Embargo)
                    {
                        TrabajadorListadoDto trabajadorDictionaryDeudas = null;
                        bool nuevaDeuda = false;
                        // An existing entry may come from an earlier discount of the same debt in
                        // this call, or from what the caller passed in.
                        if (dictionaryDeudas.ContainsKey(descuentodeuda.Deuda.Id))
                        {
                            trabajadorDictionaryDeudas = dictionaryDeudas[descuentodeuda.Deuda.Id];
                            // Such a debt already has its warning row, so no amount is added to
                            // it.
                            if (string.IsNullOrEmpty((descuentodeuda.Deuda as Embargo).CodigoIBAN) && (metodoPago == MetodoPagoEnum.TRF || metodoPago == MetodoPagoEnum.SEPA))
                            {
                                continue;
                            }
                        }
                        else
                        {
                            nuevaDeuda = true;
                            // A new row is built from the worker and payroll and stored before its
                            // fields are filled, so later discounts of this debt find it.
                            trabajadorDictionaryDeudas = CrearTrabajadorPagoSueldo(trabajador, nomina, null);
                            dictionaryDeudas.Add(descuentodeuda.Deuda.Id, trabajadorDictionaryDeudas);
                            trabajadorDictionaryDeudas.Expediente = (descuentodeuda.Deuda as Embargo).Expediente.Safe();
                            trabajadorDictionaryDeudas.ReferenciaDietas = (descuentodeuda.Deuda as Embargo).ReferenciaDietas.Safe();
                            trabajadorDictionaryDeudas.ReferenciaSueldos = (descuentodeuda.Deuda as Embargo).ReferenciaSueldos.Safe();

                            if (string.IsNullOrEmpty((descuentodeuda.Deuda as Embargo).CodigoIBAN) && (metodoPago == MetodoPagoEnum.TRF || metodoPago == MetodoPagoEnum.SEPA))
                            {
                                trabajadorDictionaryDeudas.Aviso = "Deuda sin código IBAN";
                                // The first discount of a debt without an IBAN, paid by transfer
                                // or SEPA, adds no amount and leaves only the warning. Later
                                // discounts of the same debt add no amount either.
                                continue;
                            }
                            // The payment goes to the garnishment's own account, not the worker's.
                            trabajadorDictionaryDeudas.IBAN = (descuentodeuda.Deuda as Embargo).CodigoIBAN;
                            trabajadorDictionaryDeudas.BIC = (descuentodeuda.Deuda as Embargo).CodigoSwift;
                            trabajadorDictionaryDeudas.IsSelectable = true;
                        }

                        // Every discount of the debt adds to the same row. For example, discounts
                        // of 200 and 100 with 150 already remitted give 200 − 150 = 50, then 50 +
                        // 100 = 150.
                        trabajadorDictionaryDeudas.ImporteEmbargos += descuentodeuda.Importe.Redondear();
                        // Earlier remittances are matched by the garnishment's case number. Their
                        // total is subtracted once per debt.
                        TrabajadorListadoDto trabajadorRemesasAnteriores = nuevaDeuda ? GetTrabajadorRemesasAnteriores(trabajador, periodo, trabajador.IdEmpresaLaboral, null, ((Sueldo)nomina).Ficha, trabajadorDictionaryDeudas.Expediente) : null;
                        // The earlier amount is only looked up for a new row, so it is subtracted
                        // once even when the debt has several discounts.
                        if (trabajadorRemesasAnteriores != null)
                        {
                            trabajadorDictionaryDeudas.ImporteEmbargos -= trabajadorRemesasAnteriores.Importe.Redondear();
                        }

                        // This is checked again after each discount, so the row's final state
                        // decides. A negative net counts as nonzero and stays selectable.
                        if (trabajadorDictionaryDeudas.ImporteEmbargos == 0 && trabajadorDictionaryDeudas.Importe == 0)
                        {
                            trabajadorDictionaryDeudas.IsSelectable = false;
                        }
                        else
                        {
                            trabajadorDictionaryDeudas.IsSelectable = true;
                        }
                    }
                }

                // Goes over every row in the dictionary, not only the ones added in this call. The
                // dieta amount comes from the current payroll.
                foreach (TrabajadorListadoDto dtoTrabajador in dictionaryDeudas.Values.ToList())
                {
                    if (!string.IsNullOrEmpty(dtoTrabajador.ReferenciaDietas) && !string.IsNullOrEmpty(dtoTrabajador.ReferenciaSueldos))
                    {
                        dtoTrabajador.ImporteEmbargosDietas = ((Sueldo)nomina).GetImporteDietaKilometraje();
                        // Salary garnishment is what remains after the dieta share. For example,
                        // 400 garnished with 120 of dietas leaves 280.
                        dtoTrabajador.ImporteEmbargosSalarios = dtoTrabajador.ImporteEmbargos - dtoTrabajador.ImporteEmbargosDietas;
                    }
                }
            }

            // Every row in the dictionary is appended, including rows that were there before this
            // call and rows marked not selectable.
            foreach (TrabajadorListadoDto dtoTrabajador in dictionaryDeudas.Values.ToList())
            {
                result.Add(dtoTrabajador);
            }
        }

    }
}
