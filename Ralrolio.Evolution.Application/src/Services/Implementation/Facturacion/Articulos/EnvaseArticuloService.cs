/*
 * Converts EnvaseArticulo DTOs to entities and back, on top of BaseService, by overriding its
 * NewDto, Clone, EntityFromDto and Validate hooks, and adds company-filtered lists of
 * EnvaseArticulo and Articulo. EntityFromDto is where most work happens: it loads or creates the
 * parent, reattaches its Empresa by Id, copies values, then rebuilds the Articulos child
 * collection so it mirrors the DTO list. Each PaqueteArticulo child is loaded or created in turn,
 * and its Articulo reference is reloaded from the repository rather than taken from the DTO.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Application.Authorization.Interfaces;

using Ralrolio.Evolution.Domain.Entities.Facturacion;
using Ralrolio.Evolution.Domain.Factories.Facturacion;
using Ralrolio.Evolution.Application.Dto.Facturacion;
using Ralrolio.Evolution.Application.Services.Interfaces.Facturacion;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Factories.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos;
namespace Ralrolio.Evolution.Application.Services.Implementation.Facturacion.Articulos
{
    public class EnvaseArticuloService : BaseService<EnvaseArticulo, EnvaseArticuloDto>, IEnvaseArticuloService
    {
        IRepositoryFactoryWithTypeId<string> repositoryFactoryString;
        /// <summary>
        /// Four dependencies go to BaseService; the string-keyed repository factory is kept here
        /// through the private property.
        /// </summary>
        public EnvaseArticuloService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker, IRepositoryFactoryWithTypeId<string> repositoryFactoryString)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            this.RepositoryFactoryString = repositoryFactoryString;
        }
        public IList<EnvaseArticuloDto> GetAllEnvaseArticuloByEmpresa(Ralrolio.Evolution.Application.Dto.Empresas.EmpresaDto Empresa)
        {
            // Matches on the company Id only, so any EmpresaDto carrying the same Id yields the
            // same list, projected to EnvaseArticuloDto.
            var specification = new DirectSpecification<EnvaseArticulo>(x => x.Empresa.Id == Empresa.Id);
            return RepositoryFactory.GetAllMatching(specification).ProjectedAsCollection<EnvaseArticuloDto>();
        }
        public IList<ArticuloListDto> GetAllArticuloByEmpresa(EmpresaDto Empresa)
        {
            // Same company filter, but over Articulo and projected to ArticuloListDto.
            var specification = new DirectSpecification<Articulo>(x => x.Empresa.Id == Empresa.Id);
            return RepositoryFactory.GetAllMatching(specification).ProjectedAsCollection<ArticuloListDto>();
        }

        IRepositoryFactoryWithTypeId<string> RepositoryFactoryString
        {
            get { return repositoryFactoryString; }
            set { repositoryFactoryString = value; }
        }

        public override EnvaseArticuloDto Clone(Int32 entityId)
        {
            var entity = RepositoryFactory.GetById<EnvaseArticulo>(entityId);
            var clone = EnvaseArticuloFactory.CreateEnvaseArticulo();
            // Copies from a loaded entity onto a fresh factory instance, passing true for the
            // except flag where the DTO copies below pass false.
            clone = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<EnvaseArticulo, EnvaseArticulo>(clone, entity, /*except*/ true);
            // Nothing is saved here, so the returned DTO describes an unsaved copy.
            return clone.ProjectedAs<EnvaseArticuloDto>(TypeAdapter);
        }

        public override EnvaseArticulo EntityFromDto(EnvaseArticuloDto dto)
        {
            EnvaseArticulo entity;
         
            // A new DTO gets a factory-built entity; otherwise the stored entity is loaded by Id
            // so the copied values land on it.
            if (dto.IsNew)
                entity = EnvaseArticuloFactory.CreateEnvaseArticulo();
            else
                entity = RepositoryFactory.GetById<EnvaseArticulo>(dto.Id);

            // The company is resolved by Id before the value copy; dto.Empresa must not be null or
            // this line throws.
            entity.Empresa = RepositoryFactory.GetById<Empresa>(dto.Empresa.Id);

            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<EnvaseArticulo, EnvaseArticuloDto>(entity, dto,
                /*except*/ false);

            // Clearing and re-adding makes the collection hold exactly the DTO's children in DTO
            // order; children absent from dto.Articulos drop out, and an empty list leaves none.
            entity.Articulos.Clear();

            foreach (var detalle in dto.Articulos)
            {
                PaqueteArticulo entityDetalle = null;
                // Each child follows the same new-or-load rule as the parent.
                if (detalle.IsNew)
                    entityDetalle = PaqueteArticuloFactory.CreatePaqueteArticulo();
                else
                    entityDetalle = RepositoryFactory.GetById<PaqueteArticulo>(detalle.Id);
                entityDetalle = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<PaqueteArticulo, PaqueteArticuloDto>(entityDetalle, detalle,
                                /*except*/ false);
                // The Articulo reference is set after the value copy, so it ends up as the
                // repository entity for that Id; a null DTO reference clears it.
                if (detalle.Articulo != null)
                    entityDetalle.Articulo = RepositoryFactory.GetById<Articulo>(detalle.Articulo.Id);
                else
                    entityDetalle.Articulo = null;

                entity.Articulos.Add(entityDetalle);
            }

            return entity;
        }

        public override EnvaseArticuloDto NewDto()
        {
            return EnvaseArticuloFactory.CreateEnvaseArticulo().ProjectedAs<EnvaseArticuloDto>(TypeAdapter);
        }
        public PaqueteArticuloDto NewPaqueteArticulo()
        {
            // Gives a blank child DTO for callers to append to an EnvaseArticuloDto's Articulos
            // list.
            return PaqueteArticuloFactory.CreatePaqueteArticulo().ProjectedAs<PaqueteArticuloDto>(TypeAdapter);
        }
        protected override bool Validate(EnvaseArticulo entity)
        {
            EnvaseArticuloValidator validator = new EnvaseArticuloValidator();
            var vr = validator.Validate(entity);
            // A null result from the validator counts as invalid.
            return (vr == null) ? false : vr.IsValid;
        }
        
    }
}
