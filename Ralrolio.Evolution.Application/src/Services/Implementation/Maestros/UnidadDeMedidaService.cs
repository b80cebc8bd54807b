/*
 * Manages units of measure that belong to a company (Empresa), plugging into BaseService through
 * its entity/DTO hooks. GetAllUnidadDeMedidaByEmpresa returns a company's units, and the first
 * time a company has none it seeds them from the units that have no company. EntityFromDto and
 * Clone always load the Empresa from the repository by id, so the entity points at a loaded
 * company rather than one mapped from the DTO. Validate uses UnidadDeMedidaValidator, and a null
 * result counts as invalid.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Facturacion.Application.Dto.Articulos;
using Ralrolio.Evolution.Facturacion.Domain.Validation.Articulos;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Application.Services.Implementation.Maestros
{
    public class UnidadDeMedidaService : BaseService<UnidadDeMedida, UnidadDeMedidaDto>, IUnidadDeMedidaService
    {
        public UnidadDeMedidaService(IRepositoryFactory repositoryFactory,
           ITypeAdapter typeAdapter,
           IAuthorizationManager authorizationManager,
           IEntityDuplicateChecker duplicateChecker)
           : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {

        }

        public IList<UnidadDeMedidaDto> GetAllUnidadDeMedidaByEmpresa(EmpresaDto empresa)
        {
            // The lambda reads empresa.Id, so empresa must not be null; units whose Empresa is
            // null never match this filter.
            var specification = new DirectSpecification<UnidadDeMedida>(x => x.Empresa.Id == empresa.Id);
            var unidadDeMedidaList = RepositoryFactory.GetAllMatching(specification).ToList();

            // When the company has no units, each company-less unit is copied as a new unit with
            // the same Codigo and Nombre, linked to the company, and saved. For example, 3
            // company-less units and an empty company give 3 saves and a list of 3. Later calls
            // find those units and skip this branch. With no company-less units, the result is an
            // empty list.
            if (unidadDeMedidaList.Count == 0)
            {
                var empresaEntity = RepositoryFactory.GetById<Empresa>(empresa.Id);
                specification = new DirectSpecification<UnidadDeMedida>(x => x.Empresa == null);
                var unidadDeMedidasPdnte = RepositoryFactory.GetAllMatching(specification).ToList();
                foreach (var unidad in unidadDeMedidasPdnte)
                {
                    UnidadDeMedida unidad_ = UnidadDeMedidaFactory.CreateUnidadDeMedida();
                    unidad_.Codigo = unidad.Codigo;
                    unidad_.Nombre = unidad.Nombre;
                    unidad_.Empresa = empresaEntity;
                    RepositoryFactory.SaveOrUpdate(unidad_);
                }
                // The list is queried again so that the result holds the saved copies rather than
                // the company-less originals.
                specification = new DirectSpecification<UnidadDeMedida>(x => x.Empresa.Id == empresa.Id);
                unidadDeMedidaList = RepositoryFactory.GetAllMatching(specification).ToList();
            }

            return unidadDeMedidaList.ProjectedAsCollection<UnidadDeMedida, UnidadDeMedidaDto>(TypeAdapter);
        }

       

        /// <summary>
        /// Copies the stored unit with cloning: true and gives the copy the same company, loaded
        /// from the repository. It then saves the copy and returns it as a DTO. The source unit
        /// must have an Empresa, because a null one makes the Id access throw.
        /// </summary>
        public override UnidadDeMedidaDto Clone(int entityId)
        {
            UnidadDeMedida unidadDeMedidaEntity = RepositoryFactory.GetById<UnidadDeMedida>(entityId);

            var clonRebu = UnidadDeMedidaFactory.CreateUnidadDeMedida();
            clonRebu = clonRebu.CopyPropertyValuesFromDto(unidadDeMedidaEntity, cloning: true);
            clonRebu.Empresa = RepositoryFactory.GetById<Empresa>(unidadDeMedidaEntity.Empresa.Id);
            RepositoryFactory.SaveOrUpdate(clonRebu);
            return clonRebu.ProjectedAs<UnidadDeMedidaDto>(TypeAdapter);

        }

        public override UnidadDeMedida EntityFromDto(UnidadDeMedidaDto dto)
        {
            UnidadDeMedida unidadDeMedidaEntity;

            // A new DTO starts from a fresh factory entity; otherwise the stored entity is loaded
            // and its properties are overwritten from the DTO.
            if (dto.IsNew)
                unidadDeMedidaEntity = UnidadDeMedidaFactory.CreateUnidadDeMedida();
            else
                unidadDeMedidaEntity = RepositoryFactory.GetById<UnidadDeMedida>(dto.Id);

            unidadDeMedidaEntity = unidadDeMedidaEntity.CopyPropertyValuesFromDto(dto);
            // dto.Empresa must not be null; only its Id is used.
            unidadDeMedidaEntity.Empresa = RepositoryFactory.GetById<Empresa>(dto.Empresa.Id);

            return unidadDeMedidaEntity;
        }

        public override UnidadDeMedidaDto NewDto()
        {
            UnidadDeMedidaDto unidadDeMedidaDto = UnidadDeMedidaFactory.CreateUnidadDeMedida().ProjectedAs<UnidadDeMedidaDto>(TypeAdapter);
            return unidadDeMedidaDto;
        }
        protected override bool Validate(UnidadDeMedida entity)
        {
            var result = new UnidadDeMedidaValidator().Validate(entity);
            return result != null && result.IsValid;
        }
    }
}
