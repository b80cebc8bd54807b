/*
 * Handles item characteristics (CaracteristicaArticulo) between DTOs and stored entities. It lists
 * those of one company, lists the available characteristic types and application tables, and
 * supplies blank DTOs. EntityFromDto turns an incoming DTO into an entity: it starts from a fresh
 * factory instance or the stored record, copies the DTO values onto it, and reloads the company,
 * type and table by id. Clone only builds an unsaved DTO. Validate delegates to the domain
 * validator.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Factories.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos;

namespace Ralrolio.Evolution.Application.Services.Implementation.Facturacion.Articulos
{
    public class CaracteristicaArticuloService : BaseService<CaracteristicaArticulo, CaracteristicaArticuloDto>, ICaracteristicaArticuloService
    {
        public CaracteristicaArticuloService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {

        }

        public IList<CaracteristicaArticuloDto> GetAllCaracteristicaArticuloByEmpresa(EmpresaDto empresa)
        {
            // The predicate captures empresa and reads its Id when the specification is evaluated,
            // so empresa must not be null.
            DirectSpecification<CaracteristicaArticulo> specification =
                new DirectSpecification<CaracteristicaArticulo>(x => x.Empresa.Id == empresa.Id);
            IList<CaracteristicaArticulo> entities = RepositoryFactory.GetAllMatching(specification).ToList();

            return entities.ProjectedAsCollection<CaracteristicaArticulo, CaracteristicaArticuloDto>(TypeAdapter);
        }

        public IList<TipoCaracteristicaArticuloDto> GetTiposCaracteristicaArticulo()
        {
            return RepositoryFactory.GetAll<TipoCaracteristicaArticulo>().ProjectedAsCollection<TipoCaracteristicaArticulo, TipoCaracteristicaArticuloDto>();
        }

        public IList<TablaAplicacionArticuloDto> GetTablasAplicacionArticulo()
        {
            return RepositoryFactory.GetAll<TablaAplicacionArticulo>().ProjectedAsCollection<TablaAplicacionArticulo, TablaAplicacionArticuloDto>();
        }

        public override CaracteristicaArticuloDto NewDto()
        {
            return CaracteristicaArticuloFactory.CreateCaracteristicaArticulo().ProjectedAs<CaracteristicaArticuloDto>(TypeAdapter);
        }

        public override CaracteristicaArticulo EntityFromDto(CaracteristicaArticuloDto dto)
        {
            // A new DTO starts from a factory-built entity. Otherwise the stored entity is loaded
            // by Id, so the copied values land on the existing record rather than on a detached
            // one.
            var entity = dto.IsNew ? CaracteristicaArticuloFactory.CreateCaracteristicaArticulo() : RepositoryFactory.GetById<CaracteristicaArticulo>(dto.Id);

            entity = entity.CopyPropertyValuesFromDto(dto, false);
            // Each association is resolved by id from the repository instead of being taken from
            // the DTO's nested object. A null nested DTO clears the association, for example a DTO
            // with Tabla null leaves entity.Tabla null.
            entity.Empresa = dto.Empresa == null ? null : RepositoryFactory.GetById<Empresa>(dto.Empresa.Id);
            entity.Tipo = dto.Tipo == null ? null : RepositoryFactory.GetById<TipoCaracteristicaArticulo>(dto.Tipo.Id);
            entity.Tabla = dto.Tabla == null ? null : RepositoryFactory.GetById<TablaAplicacionArticulo>(dto.Tabla.Id);
                
            return entity;
        }

        public override CaracteristicaArticuloDto Clone(int entityId)
        {
            // The result starts as a projection of a fresh factory entity, so its Id and new-state
            // come from that entity and not from the source. Nothing is saved here.
            var entityClonedDto = CaracteristicaArticuloFactory.CreateCaracteristicaArticulo().ProjectedAs<CaracteristicaArticuloDto>(TypeAdapter);
            var entityToBeClonedDto = RepositoryFactory.GetById<CaracteristicaArticulo>(entityId).ProjectedAs<CaracteristicaArticuloDto>(TypeAdapter);

            // Only these eight fields are carried over. Tipo, Tabla and Empresa are assigned the
            // nested DTO references produced by projecting the source.
            entityClonedDto.Nombre = entityToBeClonedDto.Nombre;
            entityClonedDto.Descripcion = entityToBeClonedDto.Descripcion;
            entityClonedDto.Tipo = entityToBeClonedDto.Tipo;
            entityClonedDto.Tabla = entityToBeClonedDto.Tabla;
            entityClonedDto.LimiteMinimo = entityToBeClonedDto.LimiteMinimo;
            entityClonedDto.LimiteMaximo = entityToBeClonedDto.LimiteMaximo;
            entityClonedDto.Predeterminado = entityToBeClonedDto.Predeterminado;
            entityClonedDto.Empresa = entityToBeClonedDto.Empresa;
            return entityClonedDto;
        }

        protected override bool Validate(CaracteristicaArticulo entity)
        {
            var valResult = new CaracteristicaArticuloValidation().Validate(entity);
            // A null validation result is treated as invalid, the same as a failed one.
            return valResult != null && valResult.IsValid;
        }
    }
}
