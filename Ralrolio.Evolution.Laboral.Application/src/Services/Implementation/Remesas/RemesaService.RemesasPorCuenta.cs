/*
 * Collects the pending payment batches of a period and arranges them first by payment date, then
 * by paying bank account, each account holding its employee lines. The caller chooses either one
 * company or a list of companies, and can narrow the result for XML export or to one work centre.
 * Employees and banks are loaded once and shared by every batch. For each batch, the account comes
 * from the company's payroll accounts by IBAN, or else is built from the IBAN alone. Each batch's
 * lines are then added to its date, and transfers are merged per IBAN across the whole date.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Remesas
{
    public partial class RemesaService :
        BaseService<Remesa, RemesaDto>, IRemesaService
    {
        #region Public methods


        /// <summary>
        /// Returns an empty dictionary when no pending batch matches. A given empresaLaboral
        /// replaces the list filter, but empresasLaboral is still read just below.
        /// </summary>
        public Dictionary<DateTime, Dictionary<CuentaBancoDto, List<TrabajadorListadoDto>>> GetRemesas(DateTime periodo, IList<EmpresaLaboralListadoDto> empresasLaboral, EmpresaLaboralListadoDto empresaLaboral = null, CentroListadoDto centro = null, bool isXML = false)
        {
            var result = new Dictionary<DateTime, Dictionary<CuentaBancoDto, List<TrabajadorListadoDto>>>();

            IList<Remesa> remesas = null;
            IList<int> empresasLaboralId = empresasLaboral.Select(x => x.Id).ToList();

            if (empresaLaboral == null)
            {
                remesas = RepositoryFactory.GetAll<Remesa>()
                    .Where(x => x.Estado == EstadoRemesaEnum.Pendiente &&
                                x.Periodo == periodo &&
                                empresasLaboralId.Any(y => y == x.EmpresaLaboralId)).ToList();
            }
            else
            {
                remesas = RepositoryFactory.GetAll<Remesa>()
                    .Where(x => x.Estado == EstadoRemesaEnum.Pendiente && x.Periodo == periodo && x.EmpresaLaboralId == empresaLaboral.Id).ToList();
            }
            
            // For XML, only batches paid by TRF or Universal are kept.
            if (isXML)
            {
                remesas = remesas.Where(x => x.MetodoPago == MetodoPagoEnum.TRF || x.MetodoPago == MetodoPagoEnum.Universal).ToList();
            }

            if (remesas != null)
            {
                // Employee ids from all batches are gathered so one query loads every employee
                // needed. The whole bank table is loaded for the entity-code lookups below.
                IList<int> trabajadoresId = remesas.SelectMany(x => x.Trabajadores).Select(x => x.TrabajadorId).ToList();
                IList<Trabajador> trabajadores = RepositoryFactory.GetAll<Trabajador>().Where(x => trabajadoresId.Any(y => y == x.Id)).ToList();
                IList<Banco> bancos = RepositoryFactory.GetAll<Banco>().ToList();

                // There is one entry per distinct FechaPago, so batches paid on the same day are
                // handled together.
                foreach (KeyValuePair<DateTime, List<Remesa>> grouping in remesas.GroupBy(x => x.FechaPago).ToDictionary(x => x.Key, x => x.ToList()))
                {
                    var trabajadoresAppDictionary = new Dictionary<CuentaBancoDto, List<TrabajadorListadoDto>>();
                    // The merge flag is true only when all batches of the date have
                    // RefundirTransferencias set. An empty date cannot occur, because each group
                    // has at least one batch.
                    bool refundirTransferencias = grouping.Value.All(x => x.RefundirTransferencias);

                    foreach (Remesa remesa in grouping.Value)
                    {
                        // The first payroll account of the company whose IBAN equals the batch
                        // IBAN is used.
                        var cuenta = GetCuentasBancoEmpresaPagoNominas(remesa.EmpresaLaboralId).Where(x => x.IBAN == remesa.IBAN).FirstOrDefault();

                        if (cuenta == null)
                        {
                            // A fallback account gets suffix "000". Its Banco stays unset when no
                            // bank code matches.
                            cuenta = new CuentaBancoDto()
                            {
                                IBAN = remesa.IBAN,
                                Sufijo = "000"
                            };

                            // Takes the four characters after the country code and check digits as
                            // the bank entity code. For example, "ES0012345678..." gives "1234".
                            // A missing IBAN, or one shorter than eight characters, gives an empty code.
                            string codigoEntidad = remesa.IBAN != null && remesa.IBAN.Length >= 8 ? remesa.IBAN.Substring(4, 4).Safe() : string.Empty;

                            Banco banco = bancos.Where(x => x.Codigo == codigoEntidad).FirstOrDefault();

                            if (banco != null)
                            {
                                cuenta.Banco = new BancoDto()
                                {
                                    Nombre = banco.Nombre,
                                    SWIFTBIC = banco.SWIFTBIC
                                };
                            }
                        }

                        // Projection works on the shared employee list with the batch and its
                        // resolved account.
                        List<TrabajadorListadoDto> trabajadores2 = ProjectTrabajadoresRemesaDto(trabajadores, remesa, cuenta);

                        if (isXML)
                        {
                            // XML output drops lines whose amount is zero or negative.
                            trabajadores2 = trabajadores2.Where(x => x.Importe > 0).ToList();
                        }

                        if (centro != null)
                        {
                            trabajadores2 = trabajadores2.Where(x => x.IdCentro == centro.Id).ToList();
                        }

                        // A batch left with no lines adds nothing. Dictionary.Add throws when an
                        // equal account key is already held for this date.
                        if (trabajadores2 != null && trabajadores2.Count > 0)
                        {
                            trabajadoresAppDictionary.Add(cuenta, trabajadores2);
                        }

                        // Each employee DTO is stamped in place with its account key, so the
                        // regrouping below can recover the account after merging.
                        List<TrabajadorListadoDto> tr = trabajadoresAppDictionary
                            .SelectMany(x => x.Value.Select(trabajador => { trabajador.CuentaPagoRemesaDto = x.Key; return trabajador; })).ToList();

                        // Rebuilds the date's dictionary on every batch, keyed by
                        // CuentaPagoRemesaDto. The merge runs over all employees accumulated for
                        // the date, so it merges only when every batch of the date asks for it.
                        trabajadoresAppDictionary = RefundirTransferenciasByIBAN(tr, refundirTransferencias)
                                .GroupBy(x => x.CuentaPagoRemesaDto)
                                .ToDictionary(x => x.Key, x => x.ToList());
                    }

                    // Each date is added once, since the grouping keys are unique. A date whose
                    // batches all filter to no lines still gets an empty inner dictionary.
                    result.Add(grouping.Key, trabajadoresAppDictionary);
                }
            }

            return result;
        }

        #endregion Public methods
    }
}
