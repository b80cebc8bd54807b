/*
 * Builds the list of pending remittances (Remesa) for one period, optionally for one labour
 * company, as DTOs with their company, centres, payment account and worker lines filled in.
 * GetRemesas loads the matching remittances, then the companies, banks and workers they refer to,
 * each with one repository query, and joins them in memory. Each remittance's account comes from
 * its DTO or, failing that, is rebuilt from the stored IBAN. ProjectTrabajadoresRemesaDto then
 * turns the remittance's worker lines into listing DTOs, and GetRemesas attaches those to the
 * matching lines of the DTO.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Remesas
{
    public partial class RemesaService : BaseService<Remesa, RemesaDto>, IRemesaService
    {
        /// <summary>
        /// Returns an empty list, never null, when no remittance matches; the period must equal the
        /// stored Periodo exactly.
        /// </summary>
        public IList<RemesaDto> GetRemesas(DateTime periodo, int? empresaLaboralId = null)
        {
            IList<RemesaDto> remesas = new List<RemesaDto>();

            // Only remittances in the Pendiente state are kept, so processed ones for the same
            // period never appear.
            IList<Remesa> remesasEntity = RepositoryFactory.GetAll<Remesa>().Where(x => x.Estado == EstadoRemesaEnum.Pendiente && x.Periodo == periodo).ToList();

            // The company filter runs in memory on the list already loaded, not in the repository
            // query.
            if (empresaLaboralId != null)
            {
                remesasEntity = remesasEntity.Where(x => x.EmpresaLaboralId == empresaLaboralId).ToList();
            }

            if (remesasEntity != null && remesasEntity.Count > 0)
            {
                // The ids can repeat when a company has several remittances; the Any test below
                // still loads each company once.
                IList<int> empresasLaboralIds = remesasEntity.Select(x => x.EmpresaLaboralId).ToList();

                List<EmpresaLaboral> empresasLaboral = RepositoryFactory.GetAll<EmpresaLaboral>().Where(x => empresasLaboralIds.Any(y => y == x.Id)).ToList();
                IList<EmpresaLaboralListadoDto> listadoEmpresasLaboral = new List<EmpresaLaboralListadoDto>();
                // All banks are loaded once up front so the IBAN fallback below can look up entity
                // codes without a query per remittance.
                var bancos = RepositoryFactory.GetAll<Banco>().ToList();

                foreach (EmpresaLaboral empresaLaboral in empresasLaboral)
                {
                    EmpresaLaboralListadoDto empresaLaboralDto = new EmpresaLaboralListadoDto();
                    // Notification and change tracking are switched off before the DTO is filled.
                    empresaLaboralDto.DisableNotifying();
                    empresaLaboralDto.DisableTrackChanges();

                    empresaLaboralDto.CodigoEmpresa = empresaLaboral.Empresa.Codigo;
                    empresaLaboralDto.NombreEmpresa = empresaLaboral.Empresa.NombreEmpresa;
                    empresaLaboralDto.NifCif = empresaLaboral.Empresa.NifCif;

                    empresaLaboralDto.Id = empresaLaboral.Id;
                    empresaLaboralDto.IdEmpresaOriginal = empresaLaboral.Empresa.Id;
                    empresaLaboralDto.Email = empresaLaboral.Empresa.DomicilioFiscal.Email;

                    empresaLaboralDto.Idioma = empresaLaboral.MainCentro.Idioma;
                    // The main centre is appended after the other centres, so it always comes last
                    // in the DTO's Centros list.
                    var centros = empresaLaboral.Centros.Concat(new List<Centro> { empresaLaboral.MainCentro });
                    empresaLaboralDto.Centros = new System.Collections.ObjectModel.ObservableCollection<CentroListadoDto>();
                    foreach (Centro centroEntity in centros)
                    {
                        CentroListadoDto centro = new CentroListadoDto();
                        empresaLaboralDto.DisableNotifying();
                        empresaLaboralDto.DisableTrackChanges();

                        centro.Id = centroEntity.Id;
                        centro.CodigoCentro = centroEntity.Codigo;
                        centro.NombreCentro = centroEntity.Nombre;
                        // Shows code and name together, e.g. code "A1" and name "Norte" give "A1 -
                        // Norte".
                        centro.NombreEmpresa = empresaLaboralDto.CodigoEmpresa + " - " + empresaLaboralDto.NombreEmpresa;
                        centro.IdEmpresa = empresaLaboralDto.IdEmpresaOriginal;

                        //Añadimos solo las cuentas del centro que tengan como tipo de cuenta "Emisión Transferencias/Cobro de recibos"
                        centro.CuentasBanco = centroEntity.CuentasBanco.ToList().Where(x => x.TipoCuenta == TipoCuentaBanco.PagoNominas || x.TipoCuenta == TipoCuentaBanco.Cobro).ProjectedAsCollection<CuentaBanco, Ralrolio.Evolution.Application.Dto.Bancos.CuentaBancoDto>();
                        // The principal account is preferred; if none is principal the first
                        // filtered account is used, and with no accounts the selection stays null.
                        centro.SelectedCuentaBanco = centro.CuentasBanco.Where(x => x.Principal).FirstOrDefault();
                        centro.SelectedCuentaBanco = centro.SelectedCuentaBanco == null ? centro.CuentasBanco.FirstOrDefault() : centro.SelectedCuentaBanco;

                        // The centre e-mail comes from the first domicile whose DomicilioSocial Id
                        // is "SOC"; with no such domicile it is an empty string.
                        centro.Email = centroEntity.Domicilios.FirstOrDefault(d => d.DomicilioSocial.Id == "SOC") != null ? centroEntity.Domicilios.FirstOrDefault(d => d.DomicilioSocial.Id == "SOC").Email : string.Empty;

                        centro.Idioma = centroEntity.Idioma;
                        empresaLaboralDto.Centros.Add(centro);
                    }

                    listadoEmpresasLaboral.Add(empresaLaboralDto);
                }

                // The DTOs are matched back to their entities by Id below, because the projection
                // does not carry the entity's worker records or IBAN lookups.
                remesas = remesasEntity.ProjectedAsCollection<Remesa, RemesaDto>();

                // Worker ids from every remittance are gathered into one set so all workers load
                // in a single query instead of one per remittance.
                HashSet<int> trabajadoresId = remesasEntity.SelectMany(x => x.Trabajadores).Select(x => x.TrabajadorId).Distinct().ToHashSet();

                List<Trabajador> trabajadores = RepositoryFactory.GetAll<Trabajador>().Where(x => trabajadoresId.Contains(x.Id)).ToList();

                foreach (RemesaDto remesa in remesas)
                {
                    //Buscamos la empresa que genera el pago de la remesa
                    remesa.EmpresaLaboral = listadoEmpresasLaboral.FirstOrDefault(x => x.Id == remesa.EmpresaLaboralId);
                    // The entity supplies the stored IBAN and the worker lines that the DTO is
                    // completed from.
                    Remesa remesaEntity = remesasEntity.FirstOrDefault(x => x.Id == remesa.Id);

                    //Recuperamos la cuenta de cobro de la remesa y si ha dejado de estar activa la volvemos a cargar con la cuenta de pago del centro principal
                    if (remesa.CuentaBanco == null)
                    {
                        // The account is looked up only when the projected DTO has none, among the
                        // company's payroll-payment accounts whose IBAN equals the stored one.
                        remesa.CuentaBanco = GetCuentasBancoEmpresaPagoNominas(remesa.EmpresaLaboral).Where(x => x.IBAN == remesaEntity.IBAN).FirstOrDefault();

                        if (remesa.CuentaBanco == null)
                        {
                            // When no current account matches, a minimal account DTO is built from
                            // the stored IBAN so the remittance still shows where it pays from.
                            remesa.CuentaBanco = new Evolution.Application.Dto.Bancos.CuentaBancoDto { IBAN = remesaEntity.IBAN, Sufijo = "000" };

                            // Poniendo la entidad, un poco enrevesado
                            string codigoEntidad = remesaEntity.IBAN != null && remesaEntity.IBAN.Length >= 8 ? remesaEntity.IBAN.Substring(4, 4).Safe() : string.Empty;
                            // Characters 5 to 8 of a Spanish IBAN are the bank entity code, so
                            // "ES0012345678…" gives "1234". A missing stored IBAN, or one shorter
                            // than 8 characters, gives an empty code.
                            Banco banco = bancos.Where(x => x.Codigo == codigoEntidad).FirstOrDefault();

                            // With no bank for the code, including the empty code, Banco stays
                            // unset and only IBAN and Sufijo are filled.
                            if (banco != null)
                            {
                                remesa.CuentaBanco.Banco = new Evolution.Application.Dto.Bancos.BancoDto { Nombre = banco.Nombre, SWIFTBIC = banco.SWIFTBIC };
                            }
                        }
                    }

                    // The same account, found or rebuilt above, is passed so every worker line of
                    // this remittance carries it as CuentaPagoCentro.
                    List<TrabajadorListadoDto> trabajadoresRemesa = ProjectTrabajadoresRemesaDto(trabajadores, remesaEntity, remesa.CuentaBanco);

                    // With no projected workers the DTO lines keep a null Trabajador.
                    if (trabajadoresRemesa != null && trabajadoresRemesa.Count > 0)
                    {
                        foreach (var tr in remesa.Trabajadores)
                        {
                            // A line is matched on worker Id, IBAN and amount together, so two
                            // lines for the same worker with different IBANs or amounts each find
                            // their own listing entry; no match leaves Trabajador null.
                            tr.Trabajador = trabajadoresRemesa.FirstOrDefault(x => x.Id == tr.TrabajadorId && x.IBAN == tr.IBAN && x.Importe == tr.Importe);
                        }
                    }
                }
            }

            return remesas;
        }

        /// <summary>
        /// Convertir entidad a dto (vista determinada) de trabajadorRemesa.
        /// </summary>
        private List<TrabajadorListadoDto> ProjectTrabajadoresRemesaDto(IList<Trabajador> trabajadores, Remesa remesa, Evolution.Application.Dto.Bancos.CuentaBancoDto cuentaBancoCentro)
        {
            // One listing DTO is produced per worker line of the remittance, not per distinct
            // worker.
            List<TrabajadorListadoDto> trabajadoresRemesa = new List<TrabajadorListadoDto>();

            trabajadoresRemesa = new List<TrabajadorListadoDto>();
            foreach (TrabajadorRemesa tr in remesa.Trabajadores)
            {
                // Lines whose worker was not loaded, or whose worker has no record to refer to, are
                // skipped, so the result can be shorter than remesa.Trabajadores.
                Trabajador trabajadorEntity = trabajadores.Where(x => x.Id == tr.TrabajadorId).FirstOrDefault();

                if (trabajadorEntity != null)
                {
                    Ficha fichaReferida = null;
                    // An explicit FichaId on the line wins; only when it is null is the record
                    // chosen from the remittance period.
                    if (tr.FichaId != null)
                    {
                        // A FichaId that is not among the worker's Fichas yields null and the line
                        // is dropped below.
                        fichaReferida = trabajadorEntity.Fichas.FirstOrDefault(x => x.Id == tr.FichaId.Value);
                    }
                    else
                    {
                        // The bounds passed are those StartOfMonth and EndOfMonth compute from the
                        // remittance Periodo.
                        fichaReferida = trabajadorEntity.GetFichaDelPeriodo(remesa.Periodo.StartOfMonth(), remesa.Periodo.EndOfMonth());
                    }

                    if (fichaReferida == null)
                    {
                        continue;
                    }

                    // Worker, record, centre and company data come from the entities, while
                    // amounts, IBAN and references come from the remittance line itself.
                    var listado = new TrabajadorListadoDto(false)
                    {
                        Id = trabajadorEntity.Id,
                        IdFichaReferida = fichaReferida.Id,
                        NumeroFicha = fichaReferida.Numero,

                        NifCif = trabajadorEntity.NifCif,
                        NombreTrabajador  = trabajadorEntity.NombreCompleto,
                        Nombre  = trabajadorEntity.Nombre,
                        Apellido = trabajadorEntity.Apellido,
                        SegundoApellido = trabajadorEntity.SegundoApellido,

                        CodigoCentro = fichaReferida.DatosIdentificacion.CentroTrabajo.Codigo,
                        NombreCentro = fichaReferida.DatosIdentificacion.CentroTrabajo.Nombre,
                        IdCentro = fichaReferida.DatosIdentificacion.CentroTrabajo.Id,

                        CodigoEmpresa = trabajadorEntity.Empresa.Empresa.Codigo,
                        NombreEmpresa = trabajadorEntity.Empresa.Empresa.NombreEmpresa,
                        IdEmpresaLaboral = trabajadorEntity.Empresa.Id,
                        CifEmpresa = trabajadorEntity.Empresa.Empresa.NifCif,

                        CodigoTrabajador = trabajadorEntity.CodigoTrabajador,
                        ImporteAnticipos = tr.ImporteAnticipos,
                        ImporteAtrasos = tr.ImporteAtrasos,
                        ImporteBonus = tr.ImporteBonus,
                        ImporteEmbargos = tr.ImporteEmbargos,
                        ImporteEmbargosDietas = tr.ImporteEmbargosDietas,
                        ImporteEmbargosSalarios = tr.ImporteEmbargosSalarios,
                        ImporteFiniquitosLiquidacion = tr.ImporteFiniquitosLiquidacion,
                        ImporteFiniquitosNomina = tr.ImporteFiniquitosNomina,
                        ImporteNominas = tr.ImporteNominas,
                        ImportePagasExtra = tr.ImportePagasExtra,

                        MetodoPago = remesa.MetodoPago,

                        ConceptoRemesa = remesa.Concepto,

                        IBAN = tr.IBAN,
                        NumeroTarjeta = fichaReferida.DatosParametros.FormasPago.NumeroTarjeta,
                        Token = fichaReferida.DatosParametros.FormasPago.TokenTarjeta,
                        BIC = GetBICFromCodigoEntidad(tr.IBAN.SubstringSafe(4, 4).Safe()),

                        Expediente = tr.Expediente,
                        ReferenciaDietas = tr.ReferenciaDietas,
                        ReferenciaSueldos = tr.ReferenciaSueldos,

                        CuentaPagoCentro = cuentaBancoCentro
                    };

                    trabajadoresRemesa.Add(listado);
                }
            }

            // Lines skipped above leave the result shorter, which GetRemesas treats as no match
            // for those lines.
            return trabajadoresRemesa;
        }
    }
}
