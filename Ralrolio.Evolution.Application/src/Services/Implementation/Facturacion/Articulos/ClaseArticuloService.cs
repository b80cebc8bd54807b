/*
 * Handles item classes (ClaseArticulo) between DTOs and stored entities, scoped by company. It
 * checks whether any Articulo still points to a class, lists the classes of one company and
 * supplies blank DTOs. EntityFromDto builds an entity from a DTO and reloads the company by id.
 * Clone copies an existing class into a new entity and saves it immediately, returning the stored
 * copy as a DTO.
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
using Ralrolio.Evolution.Domain.Entities.Facturacion;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Factories.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos;
using System;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Application.Services.Implementation.Facturacion.Articulos
{
    public class ClaseArticuloService : BaseService<ClaseArticulo, ClaseArticuloDto>, IClaseArticuloService
    {
        private IRepositoryFactoryWithTypeId<string> RepositoryFactoryString { get; set; }

        public ClaseArticuloService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker, IRepositoryFactoryWithTypeId<string> repositoryFactoryString)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            RepositoryFactoryString = repositoryFactoryString;
        }

        public bool TieneReferenciasAsociadas(ClaseArticuloDto dto)
        {
            // This returns true when at least one Articulo has a ClaseArticulo whose Id equals
            // dto.Id. Only the DTO's Id is used.
            return RepositoryFactory.GetAll<Domain.Entities.Facturacion.Articulo>().Where(c => c.ClaseArticulo.Id == dto.Id).Count() > 0;
        }

        public override ClaseArticuloDto Clone(int entityId)
        {
                    //Obtengo una clase con ese id
            var claseAClonar = RepositoryFactory.GetById<ClaseArticulo>(entityId);
            // The copy starts from a factory-built entity, so it gets its own identity instead of
            // reusing the source's.
            var nuevaClase = ClaseArticuloFactory.CreateClaseArticulo();

                    nuevaClase = nuevaClase.CopyPropertyValuesFromDto(claseAClonar, true);
                    // The company is fetched again by the source's company id rather than copied
                    // from the source. The source must therefore have a non-null Empresa.
                    nuevaClase.Empresa = RepositoryFactory.GetById<Empresa>(claseAClonar.Empresa.Id);

            // The clone is persisted before projection, so the returned DTO reflects the saved
            // entity.
            RepositoryFactory.SaveOrUpdate(nuevaClase);

            return nuevaClase.ProjectedAs<ClaseArticuloDto>(TypeAdapter);
        }
        public override ClaseArticulo EntityFromDto(ClaseArticuloDto dto)
        {
            // For a new DTO this uses a factory-built entity, and otherwise the stored one loaded
            // by Id.
            var entity = dto.IsNew ? ClaseArticuloFactory.CreateClaseArticulo() : RepositoryFactory.GetById<ClaseArticulo>(dto.Id);

            entity = entity.CopyPropertyValuesFromDto(dto, false);
            // Unlike the other references, Empresa is not null-checked, so dto.Empresa must be
            // set.
            entity.Empresa = RepositoryFactory.GetById<Empresa>(dto.Empresa.Id);

            return entity;
        }

        public override ClaseArticuloDto NewDto()
        {
            return ClaseArticuloFactory.CreateClaseArticulo().ProjectedAs<ClaseArticuloDto>(TypeAdapter);
        }
        public IList<ClaseArticuloDto> GetAllClaseArticuloByEmpresa(EmpresaDto empresa)
        {
            // The predicate reads empresa.Id when it is evaluated, so a null empresa is not
            // accepted.
            DirectSpecification<ClaseArticulo> specification =
                new DirectSpecification<ClaseArticulo>(x => x.Empresa.Id == empresa.Id);
            IList<ClaseArticulo> entities = RepositoryFactory.GetAllMatching(specification).ToList();

            return entities.ProjectedAsCollection<ClaseArticulo, ClaseArticuloDto>(TypeAdapter);
        }

        protected override bool Validate(ClaseArticulo entity)
        {
            var valResult = new ClaseArticuloValidator().Validate(entity);
            // A null validator result counts as invalid.
            return valResult != null && valResult.IsValid;
        }
    }

}
