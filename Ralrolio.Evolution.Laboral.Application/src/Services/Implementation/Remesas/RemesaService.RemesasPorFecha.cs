/*
 * Builds, for a set of remesas, the list of workers to pay on each payment date, each worker
 * tagged with the company account the transfer leaves from. GetRemesas groups the remesas by
 * FechaPago. For each date it fills each worker's holder and BIC from the worker's Ficha payment
 * data, drops unwanted workers, groups the rest by paying account, and passes them through
 * RefundirTransferenciasByIBAN after each remesa. An account comes from
 * GetCuentasBancoEmpresaPagoNominas, or is built from the remesa IBAN with its bank looked up in
 * the Banco table.
 */
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Remesas
{
    public partial class RemesaService : BaseService<Domain.Entities.Remesas.Remesa, RemesaDto>, IRemesaService
    {
        /// <summary>
        /// Gives one key per distinct FechaPago among the remesas left after the optional
        /// empresaLaboral filter; centro keeps only that centre's workers, and isXML keeps only
        /// workers with a positive Importe.
        /// </summary>
        public Dictionary<DateTime, List<TrabajadorListadoDto>> GetRemesas(
    IList<RemesaDto> remesas,
    EmpresaLaboralListadoDto empresaLaboral = null,
    CentroListadoDto centro = null,
    bool isXML = false)
        {
            Dictionary<DateTime, List<TrabajadorListadoDto>> resultado = new Dictionary<DateTime, List<TrabajadorListadoDto>>();

            if (empresaLaboral != null)
            {
                remesas = remesas.Where(x => x.EmpresaLaboralId == empresaLaboral.Id).ToList();
            }

            Dictionary<DateTime, List<RemesaDto>> remesasPorFecha = remesas.GroupBy(x => x.FechaPago).ToDictionary(x => x.Key, x => x.ToList());

            // The Banco table is loaded once here and reused for every remesa whose IBAN is not
            // one of the company's payroll accounts.
            IList<Banco> bancosPIla = RepositoryFactory.GetAll<Banco>().ToList();

            foreach (var remesasPorFechaItem in remesasPorFecha)
            {
                Dictionary<CuentaBancoDto, List<TrabajadorListadoDto>> trabajadoresPorCuentaBanco = new Dictionary<CuentaBancoDto, List<TrabajadorListadoDto>>();
                // Every merge below runs over the workers of all the date's remesas so far, so it merges
                // only when each remesa of the date asks for it; otherwise each keeps its lines as saved.
                bool refundirTransferencias = remesasPorFechaItem.Value.All(x => x.RefundirTransferencias);

                foreach (RemesaDto remesa in remesasPorFechaItem.Value)
                {
                    // These are the DTO objects the remesa holds, so the Titular, BIC and
                    // CuentaPagoRemesaDto set below also show on the caller's remesas, even for
                    // workers the filters later drop.
                    List<TrabajadorListadoDto> trabajadoresContenidosEnRemesa = remesa.Trabajadores.Select(x => x.Trabajador).ToList();

                    foreach (TrabajadorListadoDto trab in trabajadoresContenidosEnRemesa)
                    {
                        // The worker's name is the default holder, replaced only when the matched
                        // payment account names one.
                        trab.Titular = trab.NombreTrabajador;
                        Ficha trabajador = RepositoryFactory.GetById<Ficha>(trab.IdFichaReferida);


                        if (trabajador != null && trabajador.DatosParametros != null &&
                            trabajador.DatosParametros.FormasPago != null && trabajador.DatosParametros.FormasPago.DatosCCCPago != null && trabajador.DatosParametros.FormasPago.DatosCCCPago.Count > 0)
                        {
                            // The BIC comes from the last stored payment account, which need not
                            // be the one matched by IBAN on the next line.
                            trab.BIC = trabajador.DatosParametros.FormasPago.DatosCCCPago.LastOrDefault().CodigoSwift;

                            // Picks the worker's payment account whose IBAN equals the IBAN on
                            // this worker's first line in the remesa.
                            DatosCCCPago datosCCCPagoTrabajador = trabajador.DatosParametros.FormasPago.DatosCCCPago.FirstOrDefault(x => x.CodigoIban == remesa.Trabajadores.Where(t => t.FichaId == trab.IdFichaReferida).FirstOrDefault().IBAN);

                            if (datosCCCPagoTrabajador != null && !string.IsNullOrEmpty(datosCCCPagoTrabajador.Titular))
                            {
                                trab.Titular = datosCCCPagoTrabajador.Titular;
                            }
                        }
                    }
                    
                    //solo las transferencias
                    if (isXML)
                    {
                        trabajadoresContenidosEnRemesa = trabajadoresContenidosEnRemesa.Where(x => x.Importe > 0).ToList();
                    }
                    //solo los trabajadores del centro especificado
                    if (centro != null)
                    {
                        trabajadoresContenidosEnRemesa = trabajadoresContenidosEnRemesa.Where(x => x.IdCentro == centro.Id).ToList();
                    }

                    if (trabajadoresContenidosEnRemesa != null && trabajadoresContenidosEnRemesa.Count > 0)
                    {
                        // The company's own payroll account with the remesa's IBAN is preferred,
                        // so the key carries that account's full bank data.
                        CuentaBancoDto bancoPagoRemesa = GetCuentasBancoEmpresaPagoNominas(remesa.EmpresaLaboral).Where(x => x.IBAN == remesa.IBAN).FirstOrDefault();
                        if (bancoPagoRemesa == null)
                        {
                            // Otherwise the account is built from the IBAN alone, with suffix
                            // "000".
                            bancoPagoRemesa = new CuentaBancoDto() { IBAN = remesa.IBAN, Sufijo = "000" };

                            // For a Spanish IBAN the entity code is characters 4 to 7, so "ES12
                            // 3456 ..." gives "3456"; a missing IBAN, or one shorter than 8
                            // characters, gives an empty code.
                            string codigoEntidad = remesa.IBAN != null && remesa.IBAN.Length >= 8 ? remesa.IBAN.Substring(4, 4).Safe() : string.Empty;

                            // If no Banco has that entity code, the built account is left without
                            // bank data.
                            var bancoED = bancosPIla.Where(x => x.Codigo == codigoEntidad).FirstOrDefault();

                            if (bancoED != null)
                            {
                                bancoPagoRemesa.Banco = new BancoDto() { Nombre = bancoED.Nombre, SWIFTBIC = bancoED.SWIFTBIC };
                            }
                        }

                        // Remesas of the same date paid from an equal account share one list; the
                        // dictionary compares keys with CuentaBancoDto's own Equals and
                        // GetHashCode.
                        if (trabajadoresPorCuentaBanco.ContainsKey(bancoPagoRemesa))
                        {
                            trabajadoresPorCuentaBanco[bancoPagoRemesa].AddRange(trabajadoresContenidosEnRemesa);
                        }
                        else
                        {
                            trabajadoresPorCuentaBanco.Add(bancoPagoRemesa, trabajadoresContenidosEnRemesa);
                        }
                    }

                    // Flattens all groups built so far, stamping each worker with its account; the
                    // assignment inside Select only runs when ToList enumerates it.
                    List<TrabajadorListadoDto> trabajadoresOtraCuentaBanco = trabajadoresPorCuentaBanco.SelectMany(x => x.Value.Select(trabajador =>
                    {
                        trabajador.CuentaPagoRemesaDto = x.Key;
                        return trabajador;
                    })).ToList();

                    // The regroup uses the account stamped above, so after the date's last remesa
                    // the dictionary holds that date's final groups.
                    trabajadoresPorCuentaBanco = RefundirTransferenciasByIBAN(trabajadoresOtraCuentaBanco, refundirTransferencias).GroupBy(x => x.CuentaPagoRemesaDto).ToDictionary(x => x.Key, x => x.ToList());
                }

                //TRANSFORMAR EN UNA LISTA:
                List<TrabajadorListadoDto> listaTrabajadoresPorFecha = new List<TrabajadorListadoDto>();

                foreach (KeyValuePair<CuentaBancoDto, List<TrabajadorListadoDto>> cuentaBancoTrabajadoresItem in trabajadoresPorCuentaBanco)
                {
                    foreach (TrabajadorListadoDto trabajadorPorCuentaBanco in cuentaBancoTrabajadoresItem.Value)
                    {
                        // Re-stamps each worker with the key of the group it ended in.
                        trabajadorPorCuentaBanco.CuentaPagoRemesaDto = cuentaBancoTrabajadoresItem.Key;
                    }

                    listaTrabajadoresPorFecha.AddRange(cuentaBancoTrabajadoresItem.Value);
                }
                
                // Dates come from GroupBy keys, so each appears once and Add meets no duplicate.
                resultado.Add(remesasPorFechaItem.Key, listaTrabajadoresPorFecha);
            }

            return resultado;
        }
    }
}
