/*
 * Selects the workers whose pay goes into a remittance and gives each one the bank account it is
 * paid from. It then groups those payments by paying account and, on request, merges several
 * entries of one worker into a single transfer. GetTrabajadoresByCuentaEmpresa filters by company
 * and centre and sets CuentaPagoRemesaDto either from the centre's selected account or from the
 * worker's own centre account. RefundirTransferenciasByIBAN groups such a list by paying account
 * and uses EsFactibleRefundir and Refundir on each group when merging is asked for. It also fills
 * an empty Titular and splits allowance payments into their own entries. The worker DTOs passed in
 * are changed in place.
 */
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Remesas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Remesas
{
    public partial class RemesaService : BaseService<Remesa, RemesaDto>, IRemesaService
    {
        /// <summary>
        /// De la listado de trabajadores filtrados con todas sus cuentas, realiza un refiltrado por
        /// una cuenta banco concreta de una empresa. Así se evita el uso de la propiedad SelectedCuentaBanco
        /// de la empresa, que se puede usar por otros sonceptos.
        /// </summary>        
        public List<TrabajadorListadoDto> GetTrabajadoresByCuentaEmpresa(IList<EmpresaLaboralListadoDto> empresas     
        , IList<TrabajadorListadoDto> trabajadores
        , EmpresaLaboralListadoDto empresa = null
        , CentroListadoDto centroSelected = null
        , bool utilizarCuentaBancoCentroTrabajador = false
        , bool refundirTransferencias = true)
        {
            // Only workers that end up with a paying account are collected; any worker left
            // without one is not returned.
            List<TrabajadorListadoDto> list = new List<TrabajadorListadoDto>();
            
            // ToList copies the list, so the filters below don't change the caller's list, but the
            // worker objects are shared and get their CuentaPagoRemesaDto set. A null input gives
            // an empty result.
            IList<TrabajadorListadoDto> weakList = trabajadores != null ? trabajadores.ToList() : new List<TrabajadorListadoDto>();

            // With no company given, workers of every company are kept.
            if (empresa != null)
            {
                weakList = weakList
                .Where(x => x.CodigoEmpresa == empresa.CodigoEmpresa)
                .ToList();
            }

            // The centre filter runs after the company filter, so when both are given a worker
            // must match both.
            if (centroSelected != null)
            {
                weakList = weakList
                .Where(x => x.CodigoCentro == centroSelected.CodigoCentro)
                .ToList();
            }

            // On the default path the account comes from the centre's SelectedCuentaBanco rather
            // than from the worker.
            if (!utilizarCuentaBancoCentroTrabajador)
            {
                // Grouping by company CIF and then by centre id means the centre is looked up once
                // per group rather than once per worker.
                foreach (IGrouping<string, TrabajadorListadoDto> trabajadorGroupCifEmpresa in weakList.GroupBy(x => x.CifEmpresa))
                {
                    foreach (IGrouping<int, TrabajadorListadoDto> trabajadorGroupIdCentro in trabajadorGroupCifEmpresa.GroupBy(x => x.IdCentro))
                    {
                        // The centre is searched by Id across the centres of all companies passed
                        // in, and the first match is used. A centre that is not found, or has no
                        // selected account, drops all its workers from the result.
                        CentroListadoDto centro = empresas.SelectMany(x => x.Centros).Where(c => c.Id == trabajadorGroupIdCentro.Key).FirstOrDefault();
                        if (centro != null)
                        {
                            if (centro.SelectedCuentaBanco != null)
                            {
                                foreach (TrabajadorListadoDto trabajador in trabajadorGroupIdCentro)
                                {
                                    trabajador.CuentaPagoRemesaDto = centro.SelectedCuentaBanco;
                                    list.Add(trabajador);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Otherwise each worker's own CuentaPagoCentro is used, and workers without one
                // are left out.
                foreach (TrabajadorListadoDto trabajador in weakList)
                {
                    if (trabajador.CuentaPagoCentro != null)
                    {
                        trabajador.CuentaPagoRemesaDto = trabajador.CuentaPagoCentro;
                        list.Add(trabajador);
                    }
                }
            }
                   

            return list;
        }

        public List<TrabajadorListadoDto> RefundirTransferenciasByIBAN(List<TrabajadorListadoDto> trabajadores, bool refundirTransferencias)
        {
            // Workers with neither account are dropped. The key is CuentaPagoCentro when present,
            // else CuentaPagoRemesaDto, so one group holds the workers paid from the same account
            // as judged by the equality of CuentaBancoDto.
            var gruposTrabajador = trabajadores
                .Where(x => x.CuentaPagoCentro != null || x.CuentaPagoRemesaDto != null)
                .GroupBy(x => x.CuentaPagoCentro != null ? x.CuentaPagoCentro : x.CuentaPagoRemesaDto)
                .ToDictionary(g => g.Key, g => g.ToList());

            var refundidos = new Dictionary<Ralrolio.Evolution.Application.Dto.Bancos.CuentaBancoDto, List<TrabajadorListadoDto>>();

            if (refundirTransferencias)
            {
                foreach (var grupo in gruposTrabajador)
                {
                    // A group is merged only when it has at least two entries and
                    // EsFactibleRefundir finds two consecutive entries with the same IBAN.
                    // Otherwise its entries pass through unchanged apart from Titular.
                    if (grupo.Value.ToList().Count > 1 && EsFactibleRefundir(grupo.Value.ToList()))
                    {
                        var resultadoRefunfidado = Refundir(grupo.Value.ToList());
                        refundidos.Add(grupo.Key, resultadoRefunfidado);
                    }
                    else
                    {
                        // Si hay un solo trabajador y no tiene seteado el campo Titular, lo setea.
                        foreach(var t in grupo.Value)
                        {
                            if (string.IsNullOrEmpty(t.Titular))
                            {
                                t.Titular = t.NombreCompleto.Trim();
                            }
                        }
                        refundidos.Add(grupo.Key, grupo.Value);
                    }
                }
            }
            else
            {
                // De todas formas hay que setear el campo Titular del Dto si este viene vacío:
                foreach (var trabajadoresEnGrupo in gruposTrabajador.Values)
                    foreach (var trabajador in trabajadoresEnGrupo)
                    {
                        if (string.IsNullOrEmpty(trabajador.Titular))
                        {
                            trabajador.Titular = trabajador.NombreCompleto.Trim();
                        }
                    }

                // The grouping dictionary is reused as is, so allowance entries added below go
                // into these same lists.
                refundidos = gruposTrabajador;
            }

            // Se desglosan las dietas a transferencias aparte
            foreach (var grupo in refundidos)
            {
                // The loop runs over a copy because new allowance entries are added to grupo.Value
                // inside it, which would otherwise break the enumeration.
                foreach (var trabajador in grupo.Value.ToList())
                {
                    // Only entries with both an allowance reference and a garnishment reference
                    // are split. The original keeps the salary part and the new entry takes the
                    // allowance part.
                    if (!string.IsNullOrEmpty(trabajador.ReferenciaDietas) && !string.IsNullOrEmpty(trabajador.ReferenciaEmbargo))
                    {
                        TrabajadorListadoDto dietas = new TrabajadorListadoDto();
                        // The allowance entry is whatever the replicator returns for the new DTO
                        // and trabajador.
                        dietas = Ralrolio.Core.Application.DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(dietas, trabajador, false);

                        // The garnishment is divided between the two entries. For example, with
                        // ImporteEmbargosSalarios 300 and ImporteEmbargosDietas 50, the original
                        // entry carries 300 and the allowance entry 50.
                        trabajador.ImporteEmbargos = trabajador.ImporteEmbargosSalarios;
                        dietas.ImporteEmbargos = trabajador.ImporteEmbargosDietas;

                        // Each entry then keeps only its own reference: the original keeps the
                        // salary one and the copy keeps the allowance one.
                        trabajador.ReferenciaDietas = string.Empty;
                        dietas.ReferenciaSueldos = string.Empty;

                        // An allowance entry whose Importe is not positive is not added.
                        if (dietas.Importe > 0.0m)
                        {
                            grupo.Value.Add(dietas);
                        }
                    }
                }
            }

            // All groups are flattened into one list. Within a group, the original entries come
            // before the allowance entries added to it.
            return refundidos.Values.SelectMany(x => x.ToList()).ToList();
        }

        private List<TrabajadorListadoDto> Refundir(List<TrabajadorListadoDto> transferencias)
        {
            var resultadoRefundido = new List<TrabajadorListadoDto>();

            // Entries are merged only when IBAN, NifCif and CodigoTrabajador, joined into one
            // string, all match. Two entries with the same IBAN but different worker codes stay
            // separate.
            foreach (var grupoByIbanAndNif in transferencias.GroupBy(x => x.IBAN + x.NifCif + x.CodigoTrabajador))
            {
                if (grupoByIbanAndNif.ToList().Count > 1)
                {
                    // The group has at least two entries here, so this is never null.
                    var trabajador = grupoByIbanAndNif.ToList().FirstOrDefault();

                    // Identity, bank data and the paying accounts come from the first entry and the
                    // amounts are summed, e.g. ImporteNominas of 1000 and 250 give 1250. Reference
                    // fields are not set, so the merged entry carries none.
                    var refundido = new TrabajadorListadoDto() 
                    { 
                        Id = trabajador.Id, 
                        IdFichaReferida = trabajador.IdFichaReferida,
                        NumeroFicha = trabajador.NumeroFicha,
                        NifCif= trabajador.NifCif,
                        NombreTrabajador = trabajador.NombreCompleto,
                        Titular = string.IsNullOrEmpty(trabajador.Titular) ? trabajador.NombreCompleto.Trim() : trabajador.Titular,
                        Nombre = trabajador.Nombre,
                        Apellido = trabajador.Apellido,
                        SegundoApellido = trabajador.SegundoApellido,
                        CodigoCentro = trabajador.CodigoCentro,
                        NombreCentro = trabajador.NombreCentro,
                        IdCentro = trabajador.IdCentro,
                        CodigoEmpresa = trabajador.CodigoEmpresa,
                        NombreEmpresa = trabajador.NombreEmpresa,
                        IdEmpresaLaboral = trabajador.IdEmpresaLaboral,
                        CifEmpresa = trabajador.CifEmpresa,
                        CodigoTrabajador = trabajador.CodigoTrabajador,
                        BIC = trabajador.BIC,
                        IBAN = trabajador.IBAN,
                        NumeroTarjeta = trabajador.NumeroTarjeta,
                        Token = trabajador.Token,
                        CuentaPagoRemesaDto = trabajador.CuentaPagoRemesaDto,
                        CuentaPagoCentro = trabajador.CuentaPagoCentro,
                        ImporteNominas = grupoByIbanAndNif.ToList().Sum(x => x.ImporteNominas),
                        ImportePagasExtra = grupoByIbanAndNif.ToList().Sum(x => x.ImportePagasExtra),
                        ImporteFiniquitosLiquidacion = grupoByIbanAndNif.ToList().Sum(x => x.ImporteFiniquitosLiquidacion),
                        ImporteFiniquitosNomina = grupoByIbanAndNif.ToList().Sum(x => x.ImporteFiniquitosNomina),
                        ImporteAnticipos = grupoByIbanAndNif.ToList().Sum(x => x.ImporteAnticipos),
                        ImporteBonus = grupoByIbanAndNif.ToList().Sum(x => x.ImporteBonus),
                        ImporteEmbargos = grupoByIbanAndNif.ToList().Sum(x => x.ImporteEmbargos),
                        ImporteAtrasos = grupoByIbanAndNif.ToList().Sum(x => x.ImporteAtrasos),
                        ImporteEmbargosDietas = grupoByIbanAndNif.ToList().Sum(x => x.ImporteEmbargosDietas),
                        ImporteEmbargosSalarios = grupoByIbanAndNif.ToList().Sum(x => x.ImporteEmbargosSalarios),
                    };
                    resultadoRefundido.Add(refundido);
                }
                else
                {
                    // A lone entry is passed through as the same object, with its Titular as it
                    // was.
                    resultadoRefundido.AddRange(grupoByIbanAndNif.ToList());
                }
            }

            return resultadoRefundido;
        }

        /// <summary>
        /// Reports whether any entry has the same IBAN as the entry right after it in list order.
        /// For example, IBANs A, A, B give true, while A, B, A give false because no matching pair
        /// is adjacent.
        /// </summary>
        private bool EsFactibleRefundir(List<TrabajadorListadoDto> transferencias)
        {
            bool esRefundible = false;
            if (transferencias.Count > 1)
            {
                // The loop stops at the first adjacent match, and the j < Count check covers the
                // last index, which has no successor.
                for (int i = 0; !esRefundible && i < transferencias.Count; i++)
                {
                    int j = i + 1;
                    if (j < transferencias.Count && transferencias[i].IBAN == transferencias[j].IBAN)
                    {
                        esRefundible = true;
                    }
                }                
            }
            return esRefundible;

        }
    }    
}
