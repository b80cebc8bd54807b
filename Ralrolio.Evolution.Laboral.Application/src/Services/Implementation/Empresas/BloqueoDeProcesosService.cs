/*
 * Manages lock records that block payroll calculation for a work center over a date period.
 * DTO-to-entity mapping, cloning and new DTOs build on the shared base service. GetEmpresasCentros
 * loads the matching locks once through GetBloqueos, then lists each company's main center and
 * other centers with one row per existing lock plus, where needed, an unlocked row for the
 * requested period. EstaProcesoCalculoNominaBloqueado answers whether one center is locked on a
 * date. BloquearDesbloquear takes those listing rows back and deletes or creates lock records
 * according to each row's BloqueoId and IsLockedCalculoNominas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public class BloqueoDeProcesosService : BaseService<BloqueoDeProcesos, BloqueoDeProcesosDto>, IBloqueoDeProcesosService
    {
        public BloqueoDeProcesosService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
   IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
   : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// New DTOs start from a factory-built entity and existing ones from the stored entity by
        /// Id, so edits land on the persisted instance. Plain properties are copied first. Centro
        /// is then resolved separately because the DTO only carries its Id.
        /// </summary>
        public override BloqueoDeProcesos EntityFromDto(BloqueoDeProcesosDto dto)
        {
            var entity = dto.IsNew ? BloqueoDeProcesosFactory.CreateBloqueoDeProcesos() : this.RepositoryFactory.GetById<BloqueoDeProcesos>(dto.Id);
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto, false);

            // A DTO with a center replaces the association with the stored Centro of that Id; a
            // DTO without one clears any center the entity already had.
            if (dto.Centro != null)
            {
                entity.Centro = this.RepositoryFactory.GetById<Centro>(dto.Centro.Id);
            }
            else
            {
                if (entity.Centro != null)
                {
                    entity.Centro = null;
                }
            }

            return entity;
        }

        /// <summary>
        /// Builds an unsaved copy of a stored lock and returns it as a DTO. Nothing is persisted
        /// here.
        /// </summary>
        public override BloqueoDeProcesosDto Clone(int entityId)
        {
            var originalBloqueo = this.RepositoryFactory.GetById<BloqueoDeProcesos>(entityId);
            var newBloqueo = BloqueoDeProcesosFactory.CreateBloqueoDeProcesos();
            // The copy goes from the original entity onto a fresh factory entity, so the new
            // record starts from its own factory state.
            newBloqueo = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(newBloqueo, originalBloqueo, true);

            // Centro is set after the property copy, so the clone points to the same center object
            // as the original.
            newBloqueo.Centro = originalBloqueo.Centro;

            return newBloqueo.ProjectedAs<BloqueoDeProcesosDto>(this.TypeAdapter);
        }

        public override BloqueoDeProcesosDto NewDto()
        {
            return BloqueoDeProcesosFactory.CreateBloqueoDeProcesos()
                .ProjectedAs<BloqueoDeProcesosDto>(this.TypeAdapter);
        }

        /// <summary>
        /// Every entity passes this check; no lock fields are validated here.
        /// </summary>
        protected override bool Validate(BloqueoDeProcesos entity)
        {
            return true;
        }
        protected override string ReadPermission
        {
            get { return "AccesoBloqueoProcesos".ToString(); }
        }

        /// <summary>
        /// Keeps only payroll locks that start on or after periodoInicio and whose end is open or
        /// falls in the range. For example, with 1 Jan to 31 Mar, a lock from 1 Feb to 30 Apr is
        /// excluded because its end passes periodoFin, and a lock starting 1 Dec is excluded by its
        /// start. Without periodoFin, only the end must be on or after periodoInicio.
        /// </summary>
        private IList<BloqueoDeProcesos> GetBloqueos(DateTime periodoInicio, DateTime? periodoFin)
        {
            if (periodoFin.HasValue)
            {
                return RepositoryFactory.GetAll<BloqueoDeProcesos>().
                    Where(x => x.BloqueoCalculoNominas && x.PeriodoInicial >= periodoInicio && (!x.PeriodoFinal.HasValue || (x.PeriodoFinal >= periodoInicio && x.PeriodoFinal <= periodoFin.Value))).ToList();
            }

            return RepositoryFactory.GetAll<BloqueoDeProcesos>().
                 Where(x => x.BloqueoCalculoNominas && x.PeriodoInicial >= periodoInicio && (!x.PeriodoFinal.HasValue || x.PeriodoFinal >= periodoInicio)).ToList();
        }

        public IList<EmpresaLaboralListadoDto> GetEmpresasCentros(DateTime periodoInicial, DateTime? periodoFinal)
        {
            IList<EmpresaLaboralListadoDto> response = new List<EmpresaLaboralListadoDto>();
            // Projects companies and their centers into lightweight objects. ToList runs the query
            // before the in-memory sort by company code. Centers are ordered by their own code.
            var lstTmp = RepositoryFactory.GetAll<EmpresaLaboral>().Select(el => new
            {
                Id = el.Id,
                EmpresaCodigo = el.Empresa.Codigo,
                NombreEmpresa = el.Empresa.NombreEmpresa,
                NifCif = el.Empresa.NifCif,
                MainCentroCodigo = el.MainCentro.Codigo,
                MainCentroNombre = el.MainCentro.Nombre,
                MainCentroId = el.MainCentro.Id,
                MainCentroCCC = el.MainCentro.ConfiguracionSeguridadSocial,
                Centros = el.Centros.Select(c => new
                {
                    Codigo = c.Codigo,
                    Nombre = c.Nombre,
                    Id = c.Id,
                    ConfiguracionSeguridadSocial = c.ConfiguracionSeguridadSocial
                }).OrderBy(c => c.Codigo)
            }).ToList().OrderBy(x => x.EmpresaCodigo);

            // Locks are read once for the whole period and matched to each center in memory below.
            var bloqueos = GetBloqueos(periodoInicial, periodoFinal);
            foreach (var empresa in lstTmp)
            {
                var empresaTmp = new EmpresaLaboralListadoDto();
                empresaTmp.Id = empresa.Id;
                empresaTmp.CodigoEmpresa = empresa.EmpresaCodigo;
                empresaTmp.NombreEmpresa = empresa.NombreEmpresa;
                empresaTmp.NifCif = empresa.NifCif;
                empresaTmp.Centros = new System.Collections.ObjectModel.ObservableCollection<CentroListadoDto>();
                CentroListadoDto centroListadoTmp = null;
                // Locks are matched to the main center by Id; locks without a center never match.
                var lstBloqueos = bloqueos.Where(x => x.Centro != null && x.Centro.Id == empresa.MainCentroId).ToList();
                if (lstBloqueos != null && lstBloqueos.Count > 0)
                {
                    // One row per existing lock, carrying its Id and lock flag so that
                    // BloquearDesbloquear can later delete it.
                    foreach (var item in lstBloqueos)
                    {
                        var xaplazar = item;
                        centroListadoTmp = new CentroListadoDto();
                        centroListadoTmp.Id = empresa.MainCentroId;
                        centroListadoTmp.CodigoCentro = empresa.MainCentroCodigo;
                        centroListadoTmp.NombreCentro = empresa.MainCentroNombre;
                        centroListadoTmp.CodigoCuentaCotizacion = empresa.MainCentroCCC.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General);
                        centroListadoTmp.PeriodoInicial = xaplazar.PeriodoInicial;
                        centroListadoTmp.PeriodoFinal = xaplazar.PeriodoFinal;
                        centroListadoTmp.IsLockedCalculoNominas = xaplazar.BloqueoCalculoNominas;
                        centroListadoTmp.BloqueoId = xaplazar.Id;
                        empresaTmp.Centros.Add(centroListadoTmp);
                    }

                    // Checks whether a lock already covers the requested period. Its start must
                    // equal periodoInicial, and its end must fall in the same year and month as
                    // periodoFinal, or both ends must be equal, which includes both being null. A
                    // request for 1 to 31 Jan matches a lock from 1 Jan ending 15 Jan.
                    var bloqueoPorComprobar = lstBloqueos.Where(x => x.PeriodoInicial == periodoInicial && ((periodoFinal.HasValue && x.PeriodoFinal.HasValue && x.PeriodoFinal.Value.Year == periodoFinal.Value.Year && x.PeriodoFinal.Value.Month == periodoFinal.Value.Month) || periodoFinal == x.PeriodoFinal)).FirstOrDefault();
                    // With no matching lock, an extra row for the requested period is added, with
                    // BloqueoId left at its default and the flag unset, so the user can lock that
                    // period.
                    if (bloqueoPorComprobar == null)
                    {
                        centroListadoTmp = new CentroListadoDto();
                        centroListadoTmp.Id = empresa.MainCentroId;
                        centroListadoTmp.CodigoCentro = empresa.MainCentroCodigo;
                        centroListadoTmp.NombreCentro = empresa.MainCentroNombre;
                        centroListadoTmp.CodigoCuentaCotizacion = empresa.MainCentroCCC.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General);
                        centroListadoTmp.PeriodoInicial = periodoInicial;
                        centroListadoTmp.PeriodoFinal = periodoFinal;
                        empresaTmp.Centros.Add(centroListadoTmp);
                    }
                }
                else
                {
                    // A main center with no locks gets a single unlocked row for the requested
                    // period.
                    centroListadoTmp = new CentroListadoDto();
                    centroListadoTmp.Id = empresa.MainCentroId;
                    centroListadoTmp.CodigoCentro = empresa.MainCentroCodigo;
                    centroListadoTmp.NombreCentro = empresa.MainCentroNombre;
                    centroListadoTmp.CodigoCuentaCotizacion = empresa.MainCentroCCC.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General);
                    centroListadoTmp.PeriodoInicial = periodoInicial;
                    centroListadoTmp.PeriodoFinal = periodoFinal;
                    empresaTmp.Centros.Add(centroListadoTmp);
                }

                // Each secondary center follows the same three cases as the main center, using its
                // own code, name and account configuration.
                foreach (var centro in empresa.Centros)
                {
                    //bloqueos del centro
                    lstBloqueos = bloqueos.Where(x => x.Centro != null && x.Centro.Id == centro.Id).ToList();
                    if (lstBloqueos != null && lstBloqueos.Count > 0)
                    {
                        foreach (var item in lstBloqueos)
                        {
                            var xaplazar = item;

                            centroListadoTmp = new CentroListadoDto();
                            centroListadoTmp.Id = centro.Id;
                            centroListadoTmp.CodigoCentro = centro.Codigo;
                            centroListadoTmp.NombreCentro = centro.Nombre;
                            // The contribution account code shown is the one of the General type
                            // in the center's own social security configuration.
                            centroListadoTmp.CodigoCuentaCotizacion = centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General);
                            centroListadoTmp.PeriodoInicial = xaplazar.PeriodoInicial;
                            centroListadoTmp.PeriodoFinal = xaplazar.PeriodoFinal;
                            centroListadoTmp.IsLockedCalculoNominas = xaplazar.BloqueoCalculoNominas;
                            centroListadoTmp.BloqueoId = xaplazar.Id;
                            empresaTmp.Centros.Add(centroListadoTmp);
                        }

                        // Same period-match rule as for the main center: same start, and end in
                        // the same year and month or equal ends.
                        var bloqueoPorComprobar = lstBloqueos.Where(x => x.PeriodoInicial == periodoInicial && ((periodoFinal.HasValue && x.PeriodoFinal.HasValue && x.PeriodoFinal.Value.Year == periodoFinal.Value.Year && x.PeriodoFinal.Value.Month == periodoFinal.Value.Month) || periodoFinal == x.PeriodoFinal)).FirstOrDefault();
                        if (bloqueoPorComprobar == null)
                        {
                            centroListadoTmp = new CentroListadoDto();
                            centroListadoTmp.Id = centro.Id;
                            centroListadoTmp.CodigoCentro = centro.Codigo;
                            centroListadoTmp.NombreCentro = centro.Nombre;
                            centroListadoTmp.CodigoCuentaCotizacion = centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General);
                            centroListadoTmp.PeriodoInicial = periodoInicial;
                            centroListadoTmp.PeriodoFinal = periodoFinal;
                            empresaTmp.Centros.Add(centroListadoTmp);
                        }
                    }
                    else
                    {
                        centroListadoTmp = new CentroListadoDto();
                        centroListadoTmp.Id = centro.Id;
                        centroListadoTmp.CodigoCentro = centro.Codigo;
                        centroListadoTmp.NombreCentro = centro.Nombre;
                        centroListadoTmp.CodigoCuentaCotizacion = centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General);
                        centroListadoTmp.PeriodoInicial = periodoInicial;
                        centroListadoTmp.PeriodoFinal = periodoFinal;
                        empresaTmp.Centros.Add(centroListadoTmp);
                    }
                }

                if (empresaTmp.Centros.Count > 0)
                {
                    response.Add(empresaTmp);
                }
            }
            return response;
        }

        /// <summary>
        /// True when at least one payroll lock for this center covers the date: its start is on or
        /// before periodo and its end is open or on or after it. A lock from 1 Jan to 31 Jan covers
        /// 15 Jan but not 1 Feb.
        /// </summary>
        public bool EstaProcesoCalculoNominaBloqueado(int centroId, DateTime periodo)
        {
            return RepositoryFactory.GetAll<BloqueoDeProcesos>().
                Where(x => x.Centro != null && x.Centro.Id == centroId
                          && x.BloqueoCalculoNominas
                          && (x.PeriodoInicial <= periodo)
                          && (!x.PeriodoFinal.HasValue || (x.PeriodoFinal >= periodo))
                      ).Count() > 0;
        }

        /// <summary>
        /// Null or empty input does nothing. Each row is handled on its own in list order.
        /// </summary>
        public void BloquearDesbloquear(List<CentroListadoDto> centrosBloquearDesbloquear)
        {
            if (centrosBloquearDesbloquear != null && centrosBloquearDesbloquear.Count > 0)
            {
                foreach (var item in centrosBloquearDesbloquear)
                {
                    // A row for an existing lock whose flag was cleared removes that lock by Id.
                    if (item.BloqueoId > 0 && item.IsLockedCalculoNominas == false)
                    {
                        Delete(item.BloqueoId);
                    }
                    else if (item.BloqueoId == 0 && item.IsLockedCalculoNominas == true)
                    {
                        // A row with no lock Id and the flag set creates a lock for the center in
                        // item.Id over the row's period. Rows with both an Id and the flag set, or
                        // with neither, are left unchanged.
                        var centro = RepositoryFactory.GetById<Centro>(item.Id);
                        var bloqueo = BloqueoDeProcesosFactory.CreateBloqueoDeProcesos(centro, item.PeriodoInicial, item.PeriodoFinal);

                        InternalSaveOrUpdate(bloqueo, true);
                    }
                }
            }
        }
    }
}
