/*
 * Builds, saves and deletes payment remittances (Remesa) together with the worker rows each one
 * pays. GetAll loads every remittance, attaches a short company listing and drops those whose
 * company the authorization manager reports as inaccessible. GetById rebuilds a remittance with
 * its company, its bank account matched by IBAN and its workers. SaveOrUpdate checks permission,
 * turns the DTO into an entity through EntityFromDto and FillTrabajador, saves it and reloads it
 * through GetById. GetTrabajadoresRemesa narrows the centres and workers to the chosen bank
 * account before the unpaid filter is applied.
 */
using Ralrolio.Core.Application.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Remesas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using System.Data;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Remesas;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Application.Dto.Bancos;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores;
using Ralrolio.Evolution.Domain.Entities.Bancos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Remesas
{
    public partial class RemesaService : BaseService<Remesa, RemesaDto>, IRemesaService
    {
        /// <summary>
        /// Supplies the company and centre listing that GetEmpresasRemesa returns, which GetById
        /// uses to resolve the remittance's company.
        /// </summary>
        private IListadoService ListadoService { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public RemesaService(IRepositoryFactory repositoryFactory, 
            ITypeAdapter typeAdapter, 
            IAuthorizationManager authorizationManager, 
            IEntityDuplicateChecker duplicateChecker,
            IListadoService listadoService)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            this.ListadoService = listadoService;
        }

        /// <summary>
        /// Elimina los trabajadores asociados a la remesa antes de borrarla.
        /// </summary>
        public override void BeforeDelete(int entityId)
        {
            // The base step runs first. If the remittance no longer exists, no worker rows are
            // removed.
            base.BeforeDelete(entityId);

            var entity = RepositoryFactory.GetById<Remesa>(entityId);
            if (entity != null)
            {
                if (entity.Trabajadores != null)
                {
                    RepositoryFactory.DeleteRange(entity.Trabajadores, true);
                }
            }
        }

        /// <summary>
        /// Devuelve el listado de todas las entidades registradas en el repositorio.
        /// </summary>
        /// <returns>Listado de entidades en formato Dto.</returns>
        public override IList<RemesaDto> GetAll()
        {
            // Starts empty so that an empty repository still reaches the authorization filter and
            // returns an empty list.
            IList<RemesaDto> clientsList = new List<RemesaDto>();
            var entities = RepositoryFactory.GetAll<Remesa>().ToList();
                 
            if (entities != null && entities.Count > 0)
            {
                IList<int> empresasLaboralIds = entities.Select(x => x.EmpresaLaboralId).ToList();

                // Loads only the companies that some remittance points to, so the listing below
                // holds one entry per referenced company.
                var empresasLaboral = RepositoryFactory.GetAll<EmpresaLaboral>().Where(x => empresasLaboralIds.Any(y => y == x.Id)).ToList();
                IList<EmpresaLaboralListadoDto> empresasDto = new List<EmpresaLaboralListadoDto>();

                foreach (var empresaLaboral in empresasLaboral)
                {
                    var empresaFromQuery = new EmpresaLaboralListadoDto();
                    // Notification and change tracking are switched off so that filling the
                    // listing entry raises no change events.
                    empresaFromQuery.DisableNotifying();
                    empresaFromQuery.DisableTrackChanges();
                    empresaFromQuery.CodigoEmpresa = empresaLaboral.Empresa.Codigo;
                    empresaFromQuery.NombreEmpresa = empresaLaboral.Empresa.NombreEmpresa;
                    empresaFromQuery.NifCif = empresaLaboral.Empresa.NifCif;
                    empresaFromQuery.Id = empresaLaboral.Id;
                    empresasDto.Add(empresaFromQuery);
                }

                clientsList = entities.ProjectedAsCollection<Remesa, RemesaDto>();

                foreach (var dto in clientsList)
                {
                    dto.DisableNotifying();
                    dto.DisableTrackChanges();
                    // Left null when the remittance's company is not among the loaded companies.
                    dto.EmpresaLaboral = empresasDto.FirstOrDefault(x => x.Id == dto.EmpresaLaboralId);
                    // Concepto is copied from the entity with the same Id. Every DTO was projected
                    // from these entities, so a match exists.
                    dto.Concepto = entities.FirstOrDefault(x => x.Id == dto.Id).Concepto;
                    // Re-enabled only after the assignments, so later edits by the caller are
                    // tracked but the setup above is not.
                    dto.EnableNotifying();
                    dto.EnableTrackChanges();
                }
            }

            // Suppose the remittances belong to companies 3, 5 and 5. If 5 is reported as without
            // access, only the remittance of company 3 is returned.
            IList<int> empresasWithoutAccess = AuthorizationManager.EmpresasWithoutAccess(clientsList.Select(x => x.EmpresaLaboralId).ToList());
            return clientsList.Where(x => !empresasWithoutAccess.Contains(x.EmpresaLaboralId)).ToList();
        }

        /// <summary>
        /// Crea o actualiza una entidad en el repositorio con los datos suministrados.
        /// </summary>
        /// <param name="dtoObject">Objeto Dto con los datos a modificar.</param>
        /// <returns>Entidad en formato Dto.</returns>
        public override RemesaDto SaveOrUpdate(RemesaDto dtoObject)
        {
            // Permission is checked before the DTO is converted or anything is saved.
            this.CheckPermission(CrudPermission, "SaveOrUpdate");

            var entity = EntityFromDto(dtoObject);

            entity = InternalSaveOrUpdate(entity);

            // The result is rebuilt through GetById rather than projected from the saved entity.
            // The caller therefore gets the company, account and worker list composed the same way
            // as on a normal load.
            return GetById(entity.Id);
        }

        /// <summary>
        /// Devuelve los datos de la entidad recuperado del repositorio a partir de su identificador.
        /// </summary>
        /// <param name="entityId">Identificador único de la entidad.</param>
        /// <returns>Entidad en formato Dto.</returns>
        public override RemesaDto GetById(int entityId)
        {
            var entity = GetEntityById(entityId);

            // Concepto is set explicitly after projection, as GetAll also does.
            var entityDto = entity.ProjectedAs<RemesaDto>(TypeAdapter);
            entityDto.Concepto = entity.Concepto;

            entityDto.DisableNotifying();
            entityDto.DisableTrackChanges();
            // The projected worker list is discarded and rebuilt below from either the stored rows
            // or the current candidates.
            entityDto.Trabajadores.Clear();

            // These distinct ids of stored workers serve two purposes. They load the workers of a
            // confirmed remittance and mark selection otherwise.
            HashSet<int> trabajadoresId = entity.Trabajadores.Select(x => x.TrabajadorId).Distinct().ToHashSet();

            var empresas = GetEmpresasRemesa();
            // The company comes from the remittance listing, so it is null when that listing does
            // not contain the remittance's company.
            var empresa = empresas.Where(x => x.Id == entity.EmpresaLaboralId).FirstOrDefault();

            var cuentaBancoEntity = GetCuentasBancoEmpresaPagoNominas(empresa);

            // The remittance's account is the company payroll account whose IBAN equals the stored
            // IBAN.
            var cuenta = cuentaBancoEntity.Where(x => x.IBAN == entity.IBAN).FirstOrDefault();

            // When no company account matches, a stand-alone account is built from the stored
            // IBAN. Bank name and SWIFT/BIC are added only if a bank's code matches the code taken
            // from the IBAN.
            if (cuenta == null)
            {
                var bancos = RepositoryFactory.GetAll<Ralrolio.Evolution.Domain.Entities.Bancos.Banco>().ToList();

                cuenta = new CuentaBancoDto()
                {
                    IBAN = entity.IBAN,
                    Sufijo = "000"
                };

                // Characters 5 to 8 of the IBAN come after the country code and check digits, so
                // "ES0012345678..." gives "1234" as the bank code. A missing IBAN, or one
                // shorter than 8 characters, gives an empty code.
                var codigoEntidad = entity.IBAN != null && entity.IBAN.Length >= 8 ? entity.IBAN.Substring(4, 4).Safe() : string.Empty;
                // If no bank has this code, including an empty code, Banco stays unset on the
                // account.
                var banco = bancos.Where(x => x.Codigo == codigoEntidad).FirstOrDefault();

                if (banco != null)
                {
                    cuenta.Banco = new BancoDto
                    {
                        Nombre = banco.Nombre,
                        SWIFTBIC = banco.SWIFTBIC,
                    };
                }
            }

            entityDto.EmpresaLaboral = empresa;
            entityDto.CuentaBanco = cuenta;

            // A confirmed remittance shows exactly its stored workers, projected against the
            // entity and the resolved account, and every one of them is marked selected.
            if (entity.Estado == EstadoRemesaEnum.Confirmada)
            {
                var trabajadoresEntity = RepositoryFactory.GetAll<Trabajador>().Where(x => trabajadoresId.Contains(x.Id)).ToList();
                var t = ProjectTrabajadoresRemesaDto(trabajadoresEntity, entity, entityDto.CuentaBanco);

                foreach (var trabajador in t)
                {
                    var trabajadorRemesa = new TrabajadorRemesaDto
                    {
                        TrabajadorId = trabajador.Id,
                        Trabajador = trabajador
                    };

                    trabajadorRemesa.Trabajador.IsSelected = true;

                    entityDto.Trabajadores.Add(trabajadorRemesa);
                }
            }
            else
            {
                // An unconfirmed remittance recomputes the current candidates from the DTO's own
                // flags and account, with workers who have a leave date always included.
                var q = GetTrabajadoresRemesa(entityDto.Periodo, empresa, cuenta, entityDto.NominasDelPeriodo, entityDto.PagasExtra, entityDto.EmbargosJudiciales, entityDto.FiniquitosImportesNominas, entityDto.FiniquitosImportesLiquidacion, entityDto.Atrasos, entityDto.Bonus, entityDto.Anticipos, entityDto.UtilizarCuentaBancoCentroTrabajador, true, entityDto.MetodoPago).ToList();

                // Example: the stored ids are {4, 9} and the candidates are 4 and 7. Worker 4 ends
                // up selected and 7 unselected, while 9 drops out of the DTO because it is no
                // longer a candidate.
                q.ForEach(x =>
                {
                    if (trabajadoresId.Any(y => y == x.Id))
                    {
                        x.IsSelected = true;
                    }
                });

                foreach (var trabajador in q)
                {
                    var aux = new TrabajadorRemesaDto();
                    aux.Trabajador = trabajador;
                    aux.TrabajadorId = trabajador.Id;

                    entityDto.Trabajadores.Add(aux);
                }
            }

            // Notification and tracking are restored only after the worker list is complete, so
            // filling it raises no change events.
            entityDto.EnableNotifying();
            entityDto.EnableTrackChanges();

            if (entityDto.Trabajadores != null)
            {
                // Each worker entry and its nested listing are re-enabled separately, since
                // disabling the remittance DTO did not cover them.
                entityDto.Trabajadores.Where(x => x.Trabajador != null).ToList().ForEach(x =>
                {
                    x.Trabajador.IsNotifying = true;
                    x.EnableTrackChanges();
                });
            }

            return entityDto;
        }

        #region Metodos privados (entities from dtos)

        /// <summary>
        /// Limpia y crea nuevas propiedades para la entidad.
        /// </summary>
        public override Remesa EntityFromDto(RemesaDto dto)
        {
            Remesa entity;
            // A new remittance comes from the factory; an existing one is loaded so that its
            // values are overwritten.
            if (dto.IsNew)
            {
                entity = RemesaFactory.CreateRemesa();
            }
            else
            {
                entity = RepositoryFactory.GetById<Remesa>(dto.Id);
            }

            entity = entity.CopyPropertyValuesFromDto(dto);
            // The company id is read from the nested company DTO, so that DTO must not be null.
            entity.EmpresaLaboralId = dto.EmpresaLaboral.Id;

            if (entity.Trabajadores != null)
            {
                // The stored worker rows are cleared and rebuilt from scratch. A worker unselected
                // in the DTO therefore disappears from the remittance when it is saved.
                entity.Trabajadores.Clear();
            }

            // Only entries with a nested worker that is marked selected become rows. This also
            // guarantees FillTrabajador a non-null Trabajador.
            var trabajadores = dto.Trabajadores.Where(x => x.Trabajador != null && x.Trabajador.IsSelected).ToList();
            base.EntitiesFromDtos(entity.Trabajadores,
                           trabajadores,
                           RemesaFactory.CreateTrabajador,
                           entity.AddTrabajador,
                           FillTrabajador,
                           true);

            return entity;
        }

        /// <summary>
        /// Copies the worker id, the referred file id, the IBAN and every amount from the selected
        /// worker's listing into the stored row, so the saved remittance keeps the amounts as shown
        /// at save time.
        /// </summary>
        void FillTrabajador(TrabajadorRemesa entity, TrabajadorRemesaDto dto)
        {
            entity.TrabajadorId = dto.Trabajador.Id;
            entity.FichaId = dto.Trabajador.IdFichaReferida;
            entity.IBAN = dto.Trabajador.IBAN;
            entity.Importe = dto.Trabajador.Importe;
            entity.ImporteAnticipos = dto.Trabajador.ImporteAnticipos;
            entity.ImporteAtrasos = dto.Trabajador.ImporteAtrasos;
            entity.ImporteBonus = dto.Trabajador.ImporteBonus;
            entity.ImporteEmbargos = dto.Trabajador.ImporteEmbargos;
            entity.ImporteEmbargosDietas = dto.Trabajador.ImporteEmbargosDietas;
            entity.ImporteEmbargosSalarios = dto.Trabajador.ImporteEmbargosSalarios;
            entity.ImporteFiniquitosLiquidacion = dto.Trabajador.ImporteFiniquitosLiquidacion;
            entity.ImporteFiniquitosNomina = dto.Trabajador.ImporteFiniquitosNomina;
            entity.ImporteNominas = dto.Trabajador.ImporteNominas;
            entity.ImportePagasExtra = dto.Trabajador.ImportePagasExtra;
        }
        #endregion

        #region Metodos privados (dtos from entities)

        /// <summary>
        /// Crea una instancia de la dto.
        /// </summary>
        /// <returns>Dto sin adaptar</returns>
        public override RemesaDto NewDto()
        {
            var dto = RemesaFactory.CreateRemesa().ProjectedAs<RemesaDto>(TypeAdapter);
            // A new remittance gets the next order number, a payment date of today at midnight and
            // a period of the first day of the current month. Only the period's payslips are
            // switched on.
            dto.NumeroOrden = GetNextNumeroOrden();
            dto.FechaPago = DateTime.Now.StartOfDay();
            dto.Periodo = DateTime.Now.StartOfMonth();
            dto.NominasDelPeriodo = true;

            return dto;
        }
        #endregion

        public IList<EmpresaLaboralListadoDto> GetEmpresasRemesa()
        {
            // Companies with their centres are listed with the company bank account type, which
            // gives the accounts GetById and GetTrabajadoresRemesa match against.
            return ListadoService.GetEmpresasCentros(TipoCuentaBanco.BancoEmpresa);
        }

        public IList<TrabajadorListadoDto> GetTrabajadoresRemesa(DateTime periodo,
                                                                 EmpresaLaboralListadoDto empresa,
                                                                 CuentaBancoDto cuenta,
                                                                 bool nominasDelPeriodo,
                                                                 bool pagasExtra,
                                                                 bool embargosJudiciales,
                                                                 bool finiquitosImportesNominas,
                                                                 bool finiquitosImportesLiquidacion,
                                                                 bool atrasos,
                                                                 bool bonus,
                                                                 bool anticipos,
                                                                 bool utilizarCuentaBancoCentroTrabajador,
                                                                 bool visualizarTrabajadoresConFechaDeBaja,
                                                                 MetodoPagoEnum metodoPago)
        {
            // Only centres with an account whose IBAN equals the chosen one are kept. Example:
            // with account X, centre A holding X is kept and centre B holding only Y is dropped.
            var centrosEmpresa = empresa.Centros.Where(x => x.CuentasBanco.Any(y => y.IBAN == cuenta.IBAN)).ToList();
            // The period is normalised to the first day of its month before workers are searched,
            // so any day of the month gives the same result.
            var trabajadoresPeriodo = GetTrabajadoresConNominasSEPA(centrosEmpresa, periodo.StartOfMonth(), nominasDelPeriodo, pagasExtra, embargosJudiciales, finiquitosImportesNominas, finiquitosImportesLiquidacion, atrasos, utilizarCuentaBancoCentroTrabajador, bonus, anticipos, visualizarTrabajadoresConFechaDeBaja, metodoPago).ToList();

            if (utilizarCuentaBancoCentroTrabajador)
            {
                // When the centre's bank account is used per worker, a worker with a centre
                // payment account on a different IBAN is excluded. Workers without such an account
                // stay.
                trabajadoresPeriodo = trabajadoresPeriodo.Where(x => x.CuentaPagoCentro == null || x.CuentaPagoCentro.IBAN == cuenta.IBAN).ToList();
            }

            // The narrowed candidates pass through GetTrabajadoresNoPagados with the same flags,
            // and its result is returned unchanged.
            var remesas = GetTrabajadoresNoPagados(periodo,
                                   empresa,
                                   cuenta,
                                   nominasDelPeriodo,
                                   pagasExtra,
                                   embargosJudiciales,
                                   finiquitosImportesNominas,
                                   finiquitosImportesLiquidacion,
                                   atrasos,
                                   bonus,
                                   anticipos,
                                   utilizarCuentaBancoCentroTrabajador,
                                   trabajadoresPeriodo
                                   );

            return remesas;
        }
    }
}
