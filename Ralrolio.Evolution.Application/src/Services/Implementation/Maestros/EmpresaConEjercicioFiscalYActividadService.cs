/*
 * Maps a company's activities, bank accounts and premises between their persisted aggregate and a
 * single transfer object, and serves the lookup lists and blank items a form needs to edit them.
 * Reading finds the aggregate by company Id, or falls back to a factory-made empty one, and
 * projects each child collection into dto form. Saving goes the other way: it reuses or creates
 * the aggregate, attaches the loaded company, and rebuilds each child collection from the dto.
 * Each child is either created by its factory or loaded by Id, has its plain values copied from
 * the dto, and then has each reference re-read from the repository by Id. All data access goes
 * through the inherited RepositoryFactory and all projection through the inherited TypeAdapter.
 */
namespace Ralrolio.Evolution.Application.Services.Implementation.Maestros
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Ralrolio.Core.Application;
    using Ralrolio.Core.Application.Authorization.Interfaces;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Core.Domain.Specification;
    using Ralrolio.Evolution.Application.Dto.Bancos;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Evolution.Application.Dto.Empresas.Actividades;
    using Ralrolio.Evolution.Application.Dto.Empresas.EjerciciosFiscales;
    using Ralrolio.Evolution.Application.Dto.Maestros;
    using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
    using Ralrolio.Evolution.Application.Services.Interfaces.Empresas;
    using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
    using Ralrolio.Evolution.Domain.Entities.Bancos;
    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Domain.Entities.Empresas.Actividades;
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Domain.Factories.Bancos;
    using Ralrolio.Evolution.Domain.Factories.Empresas;
    #endregion

    /// <summary>
    /// Generic base for company-scoped services; the type parameters only flow to the inherited
    /// service, while every member declared here works on the fixed
    /// EmpresaConEjercicioFiscalYActividad aggregate.
    /// </summary>
    public abstract class EmpresaConEjercicioFiscalYActividadService<TEntity, TDto, TListDto>
        : ConcreteEmpresaService<TEntity, TDto, TListDto>, IEmpresaConEjercicioFiscalYActividadService<TEntity, TDto, TListDto>
        where TEntity : Entity, IEntityWithEmpresa
        where TDto : BaseDto, IDtoWithEmpresa, new()
        where TListDto : BaseDto, new()
    {
        #region CrossCutting & Overrides

        /// <summary>
        /// Adds no state of its own; the repository factory, adapter, authorization manager and
        /// duplicate checker are all kept by the base service.
        /// </summary>
        protected EmpresaConEjercicioFiscalYActividadService(
            IRepositoryFactory repositoryFactory,
            ITypeAdapter typeAdapter,
            IAuthorizationManager authorizationManager,
            IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }
        #endregion

        #region New Methods
        /// <summary>
        /// Projects a factory-made entity instead of building the dto directly, so a client gets
        /// the same defaults that the domain factory sets.
        /// </summary>
        public DomicilioDto NewDomicilio()
        {
            var entity = DomicilioFactory.CreateDomicilio();
            return entity.ProjectedAs<DomicilioDto>(TypeAdapter);
        }

        /// <summary>
        /// Reports true as soon as one CuentaContableEmpresa row belongs to the given company;
        /// FirstOrDefault stops at the first match, so the count of rows is never needed.
        /// </summary>
        public bool TieneSubcuentas(EmpresaDto empresa)
        {
            {
                // An Id of 0 returns false straight away without running any query.
                if (empresa.Id != 0)
                {
                    var result = RepositoryFactory.GetAll<Ralrolio.Evolution.Domain.Entities.Maestros.CuentaContableEmpresa>().Where(c => c.Empresa.Id == empresa.Id).FirstOrDefault();
                    if (result != null)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Any exception during building or saving is caught and turned into false, so callers get
        /// only a success flag and no detail about what failed.
        /// </summary>
        public bool SaveEmpresaConEjercicioFiscalYActividad(EmpresaConEjercicioFiscalYActividadDto dto)
        {
            try
            {
                // The company entity is loaded by the dto's Empresa.Id and attached to the
                // aggregate; a null dto or null Empresa throws here, inside the try, and the
                // method returns false.
                var entity = this.GetEmpresaConEjercicioFiscalYActividadFromDto(dto, dto.Empresa, this.RepositoryFactory.GetById<Empresa>(dto.Empresa.Id));
                this.RepositoryFactory.SaveOrUpdate<EmpresaConEjercicioFiscalYActividad>(entity);
                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// Always returns a dto with three non-null collections, which are empty when no aggregate
        /// exists for the company or when a collection on the entity is null.
        /// </summary>
        public EmpresaConEjercicioFiscalYActividadDto GetEmpresaConEjercicioFiscalYActividadDto(EmpresaDto dto)
        {
            // Falling back to the factory means a company with no saved aggregate still gets a
            // usable, empty result rather than null.
            var entity = this.GetEmpresaConEjercicioFiscalYActividad(dto);
            if (entity == null)
                entity = EmpresaConEjercicioFiscalYActividadFactory.CreateEmpresaConEjercicioFiscalYActividad();

            var result = new EmpresaConEjercicioFiscalYActividadDto();
            // The caller's company dto is placed on the result as is; the aggregate's own Empresa
            // reference is not projected.
            result.Empresa = dto;

            result.Actividades = new ObservableCollection<ActividadDto>();
            if (entity.Actividades != null)
            {
                foreach (var actividad in entity.Actividades)
                    result.Actividades.Add(actividad.ProjectedAs<ActividadDto>(TypeAdapter));
            }

            result.CuentasBanco = new ObservableCollection<CuentaBancoDto>();
            if (entity.CuentasBanco != null)
            {
                foreach (var cuentaBanco in entity.CuentasBanco)
                    result.CuentasBanco.Add(cuentaBanco.ProjectedAs<CuentaBancoDto>(TypeAdapter));
            }

            result.Locales = new ObservableCollection<LocalDto>();
            if (entity.Locales != null)
            {
                foreach (var local in entity.Locales)
                    result.Locales.Add(local.ProjectedAs<LocalDto>(TypeAdapter));
            }
            return result;
        }

        /// <summary>
        /// Returns the first aggregate whose Empresa.Id equals the dto's Id, or null when none
        /// matches; only the Id of the company dto is read.
        /// </summary>
        public EmpresaConEjercicioFiscalYActividad GetEmpresaConEjercicioFiscalYActividad(EmpresaDto empresa)
        {
            var criteria = new DirectSpecification<EmpresaConEjercicioFiscalYActividad>(
                x => x.Empresa.Id == empresa.Id);

            return this.RepositoryFactory.GetAllMatching<EmpresaConEjercicioFiscalYActividad>(criteria).FirstOrDefault();
        }
        #endregion

        /// <summary>
        /// Like NewDomicilio, each New method below projects a fresh factory entity, so the blank
        /// item a form adds carries the domain defaults and not bare dto defaults.
        /// </summary>
        public ActividadDto NewActividadDto()
        {
            var entity = ActividadFactory.CreateActividad();
            return entity.ProjectedAs<ActividadDto>(TypeAdapter);
        }
        public PeriodoDto NewPeriodoActividadDto()
        {
            var entity = ActividadFactory.CreatePeriodo();
            return entity.ProjectedAs<PeriodoDto>(TypeAdapter);
        }
        public CuentaBancoDto NewCuentaBancoDto()
        {
            var entity = CuentaBancoFactory.CreateCuentaBanco();
            return entity.ProjectedAs<CuentaBancoDto>(TypeAdapter);
        }
        public EjercicioFiscalDto NewEjercicioFiscalDto()
        {
            EjercicioFiscalDto result = EjercicioFiscalFactory.CreateEjercicioFiscal().ProjectedAs<EjercicioFiscalDto>(TypeAdapter);
            return result;
        }
        public LocalDto NewLocalDto()
        {
            var entity = LocalFactory.CreateLocal();
            return entity.ProjectedAs<LocalDto>(TypeAdapter);
        }
        /// <summary>
        /// The Get methods below each read an entire lookup table and project every row, with no
        /// filtering or ordering applied here.
        /// </summary>
        public IList<TipoEntidadDto> GetTiposEntidad()
        {
            var tiposEntidad = this.RepositoryFactory.GetAll<Ralrolio.Evolution.Domain.Entities.Empresas.TipoEntidad>();
            return tiposEntidad.ProjectedAsCollection<Ralrolio.Evolution.Domain.Entities.Empresas.TipoEntidad, TipoEntidadDto>();
        }
        public IList<ERARDto> GetERARs()
        {
            var list = this.RepositoryFactory.GetAll<ERAR>();
            return list.ProjectedAsCollection<ERAR, ERARDto>();
        }
        public IList<TipoViaDto> GetTiposVia()
        {
            var list = this.RepositoryFactory.GetAll<TipoVia>();
            return list.ProjectedAsCollection<TipoVia, TipoViaDto>();
        }
        public IList<ProvinciaDto> GetProvincias()
        {
            var list = this.RepositoryFactory.GetAll<Provincia>();
            return list.ProjectedAsCollection<Provincia, ProvinciaDto>();
        }
        public IList<CalificacionNumeroDto> GetCalificacionesNumero()
        {
            var list = this.RepositoryFactory.GetAll<CalificacionNumero>();
            return list.ProjectedAsCollection<CalificacionNumero, CalificacionNumeroDto>();
        }
        public IList<BancoDto> GetBancos()
        {
            var list = this.RepositoryFactory.GetAll<Banco>();
            return list.ProjectedAsCollection<Banco, BancoDto>();
        }
        public IList<TipoActividadDto> GetTiposActividad()
        {
            var list = this.RepositoryFactory.GetAll<TipoActividad>();
            return list.ProjectedAsCollection<TipoActividad, TipoActividadDto>();
        }
        public IList<IRPFDto> GetIRPFs()
        {
            var list = this.RepositoryFactory.GetAll<IRPF>();
            return list.ProjectedAsCollection<IRPF, IRPFDto>();
        }
        public IList<LineaCodigoCNAEDto> GetCodigosCNAE()
        {
            var list = this.RepositoryFactory.GetAll<LineaCodigoCNAE>();
            return list.ProjectedAsCollection<LineaCodigoCNAE, LineaCodigoCNAEDto>();
        }
        public IList<TipoIVADto> GetTiposIVA()
        {
            var list = this.RepositoryFactory.GetAll<TipoIVA>();
            return list.ProjectedAsCollection<TipoIVA, TipoIVADto>();
        }
        public IList<TipoIGICDto> GetTiposIGIC()
        {
            var list = this.RepositoryFactory.GetAll<TipoIGIC>();
            return list.ProjectedAsCollection<TipoIGIC, TipoIGICDto>();
        }
        public IList<EpigrafeDto> GetEpigrafes()
        {
            var list = this.RepositoryFactory.GetAll<Epigrafe>();
            return list.ProjectedAsCollection<Epigrafe, EpigrafeDto>();
        }
        public IList<SituacionCatastralDto> GetSituacionesCatastrales()
        {
            var list = this.RepositoryFactory.GetAll<SituacionCatastral>();
            // Unlike the other lookup methods, this projection is given the service's TypeAdapter
            // explicitly.
            return list.ProjectedAsCollection<SituacionCatastral, SituacionCatastralDto>(TypeAdapter);
        }
        public IList<TipoNumeroDto> GetTiposNumero()
        {
            var list = this.RepositoryFactory.GetAll<TipoNumero>();
            return list.ProjectedAsCollection<TipoNumero, TipoNumeroDto>();
        }
        public IList<LocalDto> GetLocales()
        {
            var list = this.RepositoryFactory.GetAll<Local>();
            return list.ProjectedAsCollection<Local, LocalDto>();
        }
        #region Customs

        /// <summary>
        /// A null aggregate dto returns null and nothing is loaded. Otherwise the stored aggregate
        /// for the company is reused when one exists, so that saving updates it instead of creating
        /// a second one for the same company.
        /// </summary>
        public EmpresaConEjercicioFiscalYActividad GetEmpresaConEjercicioFiscalYActividadFromDto(
            EmpresaConEjercicioFiscalYActividadDto empresaConEjercicioFiscalYActividadDto,
            EmpresaDto empresaDto,
            Empresa empresa)
        {
            EmpresaConEjercicioFiscalYActividad result = null;

            if (empresaConEjercicioFiscalYActividadDto != null)
            {
                result = this.GetEmpresaConEjercicioFiscalYActividad(empresaDto);
                if (ReferenceEquals(result, null))
                    result = EmpresaConEjercicioFiscalYActividadFactory.CreateEmpresaConEjercicioFiscalYActividad();

                // The company is attached before the children are filled; the three Fill steps
                // each only touch their own collection, so their order among themselves does not
                // matter.
                result.AssignEmpresa(empresa);
                this.FillActividades(result, empresaConEjercicioFiscalYActividadDto);
                this.FillBancos(result, empresaConEjercicioFiscalYActividadDto);
                this.FillLocales(result, empresaConEjercicioFiscalYActividadDto);
            }

            return result;
        }
        /// <summary>
        /// A null or empty Actividades list leaves the entity's existing activities untouched, so
        /// clearing every activity cannot be done by sending an empty list.
        /// </summary>
        private void FillActividades(EmpresaConEjercicioFiscalYActividad entity, EmpresaConEjercicioFiscalYActividadDto dto)
        {
            if (dto != null
                && dto.Actividades != null
                && dto.Actividades.Count > 0)
            {
                var actividadesAdd = new List<Actividad>();

                // Every activity is converted before the entity's collection is cleared, so if a
                // lookup or conversion throws, the entity still holds its previous activities.
                foreach (var actividad in dto.Actividades)
                    actividadesAdd.Add(this.GetActividadFromActividadDto(actividad));

                if (entity.Actividades != null)
                    entity.Actividades.Clear();

                foreach (var actividadAdd in actividadesAdd)
                    entity.AddActividad(actividadAdd);
            }
        }

        /// <summary>
        /// New activities come from the factory, existing ones are loaded by Id; after the copy of
        /// plain values, each reference is re-read by the Id in the dto, and a null reference in
        /// the dto clears it on the entity.
        /// </summary>
        private Actividad GetActividadFromActividadDto(ActividadDto actividadDto)
        {
            Actividad result;
            if (actividadDto.IsNew)
                result = ActividadFactory.CreateActividad();
            else
                result = RepositoryFactory.GetById<Actividad>(actividadDto.Id);

            // The result of the copy is assigned back, so whatever entity the replicator returns
            // is the one that gets the references and periods below.
            result = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(result, actividadDto);

            result.TipoActividad = actividadDto.TipoActividad == null
                ? null
                : this.RepositoryFactory.GetById<TipoActividad>(actividadDto.TipoActividad.Id);

            result.Epigrafe = actividadDto.Epigrafe == null
                ? null
                : this.RepositoryFactory.GetById<Epigrafe>(actividadDto.Epigrafe.Id);

            result.TipoIVA = actividadDto.TipoIVA == null
                ? null
                : this.RepositoryFactory.GetById<TipoIVA>(actividadDto.TipoIVA.Id);

            result.TipoIGIC = actividadDto.TipoIGIC == null
                ? null
                : this.RepositoryFactory.GetById<TipoIGIC>(actividadDto.TipoIGIC.Id);

            result.CNAE = actividadDto.CNAE == null
                ? null
                : this.RepositoryFactory.GetById<LineaCodigoCNAE>(actividadDto.CNAE.Id);

            // Periods are merged after all other values are set, using the dto's list as the full
            // desired set.
            this.FillPeriodosActividad(result, actividadDto);

            return result;
        }

        /// <summary>
        /// Merges two ways. Example: stored periods A and B, dto holds B and C; C is built from its
        /// dates and added when ExistPeriodo does not find it, then A is removed because the dto
        /// lacks it, while B is kept.
        /// </summary>
        private void FillPeriodosActividad(Actividad result, ActividadDto actividadDto)
        {
            if (actividadDto.PeriodosActividadDiscontinua != null)
            {
                foreach (var p in actividadDto.PeriodosActividadDiscontinua)
                {
                    var periodo = EntityPeriodoFromDto(p);
                    // Each dto period becomes a fresh entity carrying only its dates, so
                    // ExistPeriodo decides whether it matches one already stored.
                    if (!result.ExistPeriodo(periodo))
                        result.AddPeriodos(periodo);
                }
            }
            if (result.PeriodosActividadDiscontinua != null)
            {
                // Existing periods are copied into a separate list first so RemovePeriodo can run
                // without changing the collection being enumerated.
                var removeItems = new List<Periodo>();
                foreach (var periodo in result.PeriodosActividadDiscontinua)
                {
                    removeItems.Add(periodo);
                }

                foreach (var removeItem in removeItems)
                {
                    // Each stored period, including any just added, is projected back to a
                    // PeriodoDto and kept only if the activity dto reports it as present.
                    if (
                        !actividadDto.ExistPeriodo(removeItem.ProjectedAs<PeriodoDto>(TypeAdapter)))
                        result.RemovePeriodo(removeItem);
                }
            }
        }

        /// <summary>
        /// Copies only FechaAlta and FechaBaja; any Id in the dto is ignored, so the result is
        /// always a new entity.
        /// </summary>
        private static Periodo EntityPeriodoFromDto(PeriodoDto dto)
        {
            var result = ActividadFactory.CreatePeriodo();
            result.FechaAlta = dto.FechaAlta;
            result.FechaBaja = dto.FechaBaja;
            return result;
        }

        /// <summary>
        /// Same pattern as FillActividades: a null or empty CuentasBanco list leaves the stored
        /// accounts as they are, and all conversions finish before the collection is cleared.
        /// </summary>
        private void FillBancos(EmpresaConEjercicioFiscalYActividad entity, EmpresaConEjercicioFiscalYActividadDto dto)
        {
            if (dto != null
                && dto.CuentasBanco != null
                && dto.CuentasBanco.Count > 0)
            {
                var cuentasBancoAdd = new List<CuentaBanco>();

                foreach (var cuentaDto in dto.CuentasBanco)
                    cuentasBancoAdd.Add(GetCuentaBancoFromCuentaBancoDto(cuentaDto));

                if (entity.CuentasBanco != null)
                    entity.CuentasBanco.Clear();

                foreach (var cuentaBancoAdd in cuentasBancoAdd)
                    entity.AddCuentaBanco(cuentaBancoAdd);
            }
        }
        /// <summary>
        /// New accounts come from the factory, existing ones are loaded by Id, and then the dto's
        /// plain values are copied onto them.
        /// </summary>
        private CuentaBanco GetCuentaBancoFromCuentaBancoDto(CuentaBancoDto cuentaDto)
        {
            CuentaBanco result;
            if (cuentaDto.IsNew)
            {
                result = CuentaBancoFactory.CreateCuentaBanco();
            }
            else
            {
                result = this.GetCuentaBanco(cuentaDto.Id);
            }

            result = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(result, cuentaDto);

            // The bank link changes only through WithoutBanco and WithBanco. A dto without a bank
            // clears an existing link, a dto with a bank sets the one loaded by its Id, and when
            // both are null nothing is called.
            if (cuentaDto.Banco == null
                && result.Banco != null)
            {
                result.WithoutBanco();
            }
            else if (cuentaDto.Banco != null)
            {
                result.WithBanco(this.RepositoryFactory.GetById<Banco>(cuentaDto.Banco.Id));
            }

            //Asignanos also las propiedades que no tienen replicación
            result.DocumentoMandato = cuentaDto.DocumentoMandato == null
                ? null
                : this.RepositoryFactory.GetById<Core.Domain.Entities.File>(cuentaDto.DocumentoMandato.Id);

            // TipoCuenta is assigned directly from the dto, with no repository lookup.
            result.TipoCuenta = cuentaDto.TipoCuenta;

            return result;
        }
        private CuentaBanco GetCuentaBanco(int id)
        {
            return RepositoryFactory.GetById<CuentaBanco>(id);
        }

        /// <summary>
        /// Same rebuild rule as the other Fill methods: premises are replaced only when the dto
        /// carries at least one, and a null or empty list keeps the stored premises.
        /// </summary>
        private void FillLocales(EmpresaConEjercicioFiscalYActividad entity, EmpresaConEjercicioFiscalYActividadDto dto)
        {
            if (dto != null
                && dto.Locales != null
                && dto.Locales.Count > 0)
            {
                var localesAdd = new List<Local>();

                foreach (var local in dto.Locales)
                    localesAdd.Add(this.GetLocalFromLocalDto(local));

                if (entity.Locales != null)
                    entity.Locales.Clear();

                foreach (var localAdd in localesAdd)
                    entity.AddLocal(localAdd);

            }
        }

        /// <summary>
        /// Existing premises are loaded by Id and new ones come from the factory. Each reference
        /// (situation, street type, number type, number qualifier, province) is re-read by the
        /// dto's Id, or set to null when the dto has none.
        /// </summary>
        private Local GetLocalFromLocalDto(LocalDto localDto)
        {
            Local result;
            if (localDto.IsNew)
            {
                result = LocalFactory.CreateLocal();
            }
            else
            {
                result = this.GetLocal(localDto.Id);
            }

            result = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(result, localDto);

            //Asignanos también las propiedades que no tienen replicación
            result.Situacion = localDto.Situacion == null
                ? null
                : this.RepositoryFactory.GetById<SituacionCatastral>(localDto.Situacion.Id);

            result.Via = localDto.Via == null
                ? null
                : this.RepositoryFactory.GetById<TipoVia>(localDto.Via.Id);

            result.TipoNumero = localDto.TipoNumero == null
                ? null
                : this.RepositoryFactory.GetById<TipoNumero>(localDto.TipoNumero.Id);

            result.CalificacionNumero = localDto.CalificacionNumero == null
                ? null
                : this.RepositoryFactory.GetById<CalificacionNumero>(localDto.CalificacionNumero.Id);

            result.Provincia = localDto.Provincia == null
                ? null
                : this.RepositoryFactory.GetById<Provincia>(localDto.Provincia.Id);

            return result;
        }
        private Local GetLocal(int id)
        {
            return RepositoryFactory.GetById<Local>(id);
        }
        #endregion
    }
}
