/*
 * Converts EstadoArticulo DTOs to entities and back on top of BaseService, overriding its NewDto,
 * Clone, EntityFromDto and Validate hooks. It also answers whether any Articulo points at a given
 * EstadoArticulo, which callers can check before changing or removing one. Unlike the value-only
 * mapping in EntityFromDto, Clone writes its copy to the repository before returning it.
 */
using System;
using System.Linq;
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



using Ralrolio.Evolution.Domain.Factories.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos;

namespace Ralrolio.Evolution.Application.Services.Implementation.Facturacion.Articulos
{
    public class EstadoArticuloService : BaseService<EstadoArticulo, EstadoArticuloDto>, IEstadoArticuloService
    {

        public EstadoArticuloService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {

        }
        public bool TieneReferenciasAsociadas(EstadoArticuloDto dto)
        {
            try
            {
                // Only Articulos with a non-null Estado are compared, so those without one never
                // count as references.
                var parcelas = RepositoryFactory.GetAll<Articulo>(c => c.Estado != null && c.Estado.Id == dto.Id);
                var r = parcelas.Count();
                // One matching Articulo is enough to return true.
                return r > 0;
            }
            catch
            {
                // Any exception during the query is swallowed and reported as no references.
                return false;
            }
        }
        public override EstadoArticuloDto Clone(Int32 entityId)
        {
            var entity = RepositoryFactory.GetById<EstadoArticulo>(entityId);
            var clone = EstadoArticuloFactory.CreateEstadoArticulo();
            // Values come from the loaded entity onto a fresh factory instance, with the except
            // flag set to true.
            clone = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<EstadoArticulo, EstadoArticulo>(clone, entity, /*except*/ true);
            // The copy is saved before projection, so the returned DTO describes a stored entity.
            RepositoryFactory.SaveOrUpdate(clone);
            return clone.ProjectedAs<EstadoArticuloDto>(TypeAdapter);
        }

        public override EstadoArticulo EntityFromDto(EstadoArticuloDto dto)
        {
            EstadoArticulo entity;

            // A new DTO gets a factory-built entity; otherwise the stored one is loaded by Id and
            // updated in place.
            if (dto.IsNew)
                entity = EstadoArticuloFactory.CreateEstadoArticulo();
            else
                entity = RepositoryFactory.GetById<EstadoArticulo>(dto.Id);


            // Only a value copy is done; no related entities are reloaded here.
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<EstadoArticulo, EstadoArticuloDto>(entity, dto,
                /*except*/ false);       


            return entity;
        }

        public override EstadoArticuloDto NewDto()
        {
            return EstadoArticuloFactory.CreateEstadoArticulo().ProjectedAs<EstadoArticuloDto>(TypeAdapter);
        }

        protected override bool Validate(EstadoArticulo entity)
        {
            EstadoArticuloValidator validator = new EstadoArticuloValidator();
            var vr = validator.Validate(entity);
            // A null validation result is treated as invalid.
            return (vr == null) ? false : vr.IsValid;
        }
    }
}
