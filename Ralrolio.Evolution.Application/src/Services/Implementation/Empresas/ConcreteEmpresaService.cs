/*
 * Provides a generic service base for entities that extend a shared Empresa record, finding each
 * concrete company entity from the id of its base Empresa. GetEmpresa(baseEmpresaId) goes through
 * InternalGetConcreteEmpresa, which loads the base Empresa with its CentrosDeCoste and TiposDiario
 * and looks up the TEntity linked to it. If there is none, it builds one with EntityConstructor,
 * assigns the base company and saves it, so a read can write a new row. The two-argument
 * GetEmpresa falls back to that path when its own id finds nothing. CloneEmpresa copies an Empresa
 * and its fiscal address into new factory-built instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Factories.Empresas;

namespace Ralrolio.Evolution.Application.Services.Implementation.Empresas
{
    public abstract class ConcreteEmpresaService<TEntity, TDto, TListDto> : BaseService<TEntity, TDto, TListDto>, IConcreteEmpresaService<TEntity, TDto>
        where TEntity : Ralrolio.Core.Domain.Entities.Entity, Domain.Entities.Empresas.IEntityWithEmpresa
        where TDto : BaseDto, Dto.Empresas.IDtoWithEmpresa, new()
        where TListDto : BaseDto, new()
    {
        #region Properties

        /// <summary>
        /// Derived services say how to build an empty TEntity; InternalGetConcreteEmpresa calls
        /// this only when a base company has no concrete counterpart yet.
        /// </summary>
        protected abstract Func<TEntity> EntityConstructor { get; }

        #endregion

        #region Constructors

        protected ConcreteEmpresaService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker) : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker) { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Tries the concrete entity's own id first, loading RelatedProperties; on a miss it
        /// resolves through the base company id, which may create and save a new entity, and turns
        /// that DTO back into an entity.
        /// </summary>
        public virtual TEntity GetEmpresa(int id, int baseEmpresaId)
        {
            var result = RepositoryFactory.GetById<TEntity>(id, RelatedProperties.ToArray());

            if (result != null)
            {
                return result;
            }

            return EntityFromDto(GetEmpresa(baseEmpresaId));
        }

        public TDto GetEmpresa(int baseEmpresaId)
        {
            var result = InternalGetConcreteEmpresa(baseEmpresaId);

            // Returns null when the base Empresa does not exist or could not be loaded.
            return result != null ? result.ProjectedAs<TDto>(TypeAdapter) : null;
        }

        public int GetConcreteEmpresaId(int baseEmpresaId)
        {
            var result = RepositoryFactory
                .GetAllMatching<TEntity>(new DirectSpecification<TEntity>(x => x.Empresa.Id == baseEmpresaId))
                .Select(x => x.Id)
                .FirstOrDefault();

            // FirstOrDefault gives 0 for an int when no entity points at the base company, so 0
            // becomes -1 for not found; no match gives -1, and a match with id 7 gives 7.
            return result == 0 ? -1 : result;
        }

        #endregion

        #region Private Methods

        private TEntity InternalGetConcreteEmpresa(int baseEmpresaId)
        {
            // Verificamos si la empresa base está guardada
            if (RepositoryFactory.ExistsById<Empresa>(baseEmpresaId))
            {
                TEntity empresaConcreta = null;

                // Recuperamos la empresa base con su cartera de centros de coste y tipos de diario
                var empresaBase = RepositoryFactory.GetById<Empresa>(baseEmpresaId, new List<System.Linq.Expressions.Expression<Func<Empresa, object>>>{ x=> x.CentrosDeCoste, x => x.TiposDiario}.ToArray());

                if (empresaBase != null)
                {
                    // Recuperamos la empresa concreta en función de la empresa base
                    empresaConcreta = RepositoryFactory.GetSingleMatching<TEntity>(new DirectSpecification<TEntity>(x => x.Empresa.Id == baseEmpresaId));
                    if (empresaConcreta == null)
                    {
                        // Si no existe la empresa concreta la creamos
                        empresaConcreta = EntityConstructor();
                        empresaConcreta.AssignEmpresa(empresaBase);
                        // The result of InternalSaveOrUpdate replaces the local reference, so the
                        // caller gets the saved instance rather than the unsaved one.
                        empresaConcreta = InternalSaveOrUpdate(empresaConcreta);
                    }
                }

                return empresaConcreta;
            }

            return null;
        }

        /// <summary>
        /// Throws ArgumentNullException on null input. Scalar values are copied into a new
        /// factory-created Empresa, and the fiscal address gets its own new Domicilio instead of
        /// sharing the source's.
        /// </summary>
        protected static Domain.Entities.Empresas.Empresa CloneEmpresa(Domain.Entities.Empresas.Empresa empresa)
        {
            if (empresa == null) { throw new ArgumentNullException("empresa"); }

            Evolution.Domain.Entities.Empresas.Empresa entidad = EmpresaFactory.CreateEmpresa();
            entidad = entidad.CopyPropertyValuesFromDto<Evolution.Domain.Entities.Empresas.Empresa, Evolution.Domain.Entities.Empresas.Empresa>(empresa, true);

            if (empresa.DomicilioFiscal != null)
            {
                var domicilio = DomicilioFactory.CreateDomicilio();
                domicilio = domicilio.CopyPropertyValuesFromDto<Evolution.Domain.Entities.Empresas.Domicilio, Evolution.Domain.Entities.Empresas.Domicilio>(empresa.DomicilioFiscal, true);

                if (empresa.DomicilioFiscal.Provincia != null)
                {
                    // Provincia, Pais and TipoEntidad are attached as the same objects the source
                    // uses, not copied.
                    domicilio.WithProvincia(empresa.DomicilioFiscal.Provincia);
                }
                if (empresa.DomicilioFiscal.Pais != null)
                {
                    domicilio.AssignPais(empresa.DomicilioFiscal.Pais);
                }
                entidad.DomicilioFiscal = domicilio;
            }
			if (empresa.TipoEntidad != null)
            {
				entidad.TipoEntidad = empresa.TipoEntidad;
            }
            
            return entidad;
        }

        public EmpresaDto GetEmpresaComun(int id)
        {
            // Reads through GetAll and filters by id, giving null when no Empresa has that id.
            Evolution.Domain.Entities.Empresas.Empresa result = RepositoryFactory.GetAll<Evolution.Domain.Entities.Empresas.Empresa>().Where(e => e.Id == id).FirstOrDefault();

            return result == null ? null : result.ProjectedAs<EmpresaDto>(TypeAdapter);
        }

        #endregion

    }
}
