/*
 * Manages Familia2 records for the base service: it turns DTOs into entities tied to their
 * Empresa, duplicates stored records, builds blank DTOs for a chosen Empresa, validates entities
 * and lists records per Empresa. Whenever an entity is built, the Empresa is loaded by id from the
 * repository and attached to it, so the entity refers to the stored Empresa rather than to the
 * DTO's copy. The parameterless NewDto throws, so callers must pass the selected Empresa.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Facturacion;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Factories.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos;

namespace Ralrolio.Evolution.Application.Services.Implementation.Facturacion.Articulos
{
    public class Familia2Service : BaseService<Familia2, Familia2Dto>, IFamilia2Service
    {
        private IRepositoryFactoryWithTypeId<string> repositoryFactoryString;

        public Familia2Service(
            IRepositoryFactory repositoryFactory,
            ITypeAdapter typeAdapter,
            IAuthorizationManager authorizationManager,
            IEntityDuplicateChecker duplicateChecker,
            IRepositoryFactoryWithTypeId<string> repositoryFactoryString)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            RepositoryFactoryString = repositoryFactoryString;
        }

        private IRepositoryFactoryWithTypeId<string> RepositoryFactoryString
        {
            get { return repositoryFactoryString; }
            set { repositoryFactoryString = value; }
        }

        /// <summary>
        /// Returns true when at least one Articulo in the repository has this DTO's id as its
        /// Familia2 id; all articles are scanned, not just those of one Empresa.
        /// </summary>
        public bool TieneReferenciasAsociadas(Familia2Dto dto)
        {
            return RepositoryFactory.GetAll<Articulo>().Where(a => a.Familia2.Id == dto.Id).Count() > 0;
        }

        /// <summary>
        /// Duplicates a stored Familia2: the factory builds a fresh entity for the source's
        /// Empresa, the source's property values are copied onto it, the Empresa is read again by
        /// id, and the copy is saved before being projected to a DTO.
        /// </summary>
        public override Familia2Dto Clone(int entityId)
        {
            Familia2 source = RepositoryFactory.GetById<Familia2>(entityId);
            Familia2 entity = Familia2Factory.CreateFamilia2(source.Empresa);
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Familia2, Familia2>(entity, source, true);
            entity.Empresa = RepositoryFactory.GetById<Empresa>(source.Empresa.Id);
            RepositoryFactory.SaveOrUpdate(entity);
            return entity.ProjectedAs<Familia2Dto>(TypeAdapter);
        }

        /// <summary>
        /// An IsNew DTO gets a factory-built entity, while any other DTO loads the stored entity
        /// with the same id, which is then overwritten. The Empresa is assigned before the values
        /// are copied from the DTO.
        /// </summary>
        public override Familia2 EntityFromDto(Familia2Dto dto)
        {
            Familia2 entity;
            Empresa empresa = RepositoryFactory.GetById<Empresa>(dto.Empresa.Id);

            if (dto.IsNew)
                entity = Familia2Factory.CreateFamilia2(empresa);
            else
                entity = RepositoryFactory.GetById<Familia2>(dto.Id);

            entity.Empresa = empresa;
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Familia2, Familia2Dto>(entity, dto, false);
            return entity;
        }

        public override Familia2Dto NewDto()
        {
            // The factory needs an Empresa, so this overload refuses and sends callers to
            // NewDto(EmpresaDto).
            throw new InvalidOperationException("Should call to NewDto(EmpresaDto selectedEmpresa)");
        }

        public Familia2Dto NewDto(EmpresaDto selectedEmpresa)
        {
            Empresa empresa = RepositoryFactory.GetById<Empresa>(selectedEmpresa.Id);
            return Familia2Factory.CreateFamilia2(empresa).ProjectedAs<Familia2Dto>(TypeAdapter);
        }

        protected override bool Validate(Familia2 entity)
        {
            // An entity counts as valid only when the validator returns a result and that result
            // reports IsValid; a null result counts as invalid.
            var validator = new Familia2Validator().Validate(entity);
            return validator != null && validator.IsValid;
        }

        public IList<Familia2Dto> GetAllFamilias2ByEmpresa(EmpresaDto Empresa)
        {
            // Records are matched on the Empresa id alone, so only the Id of the passed DTO needs
            // to be set.
            ISpecification<Familia2> specEmpresa = new DirectSpecification<Familia2>(x => x.Empresa.Id == Empresa.Id);

            IList<Familia2Dto> _list = RepositoryFactory.GetAllMatching(specEmpresa).ProjectedAsCollection<Familia2, Familia2Dto>(TypeAdapter);
            return _list;
        }
    }
}
