/*
 * Supplies the Poblacion-specific steps that the generic BaseService needs, plus a query for towns
 * by province. Entities and DTOs are created through PoblacionFactory. A DTO is mapped onto either
 * a new entity or the stored one, and Clone hands back an unsaved copy. Validate accepts every
 * entity.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Application.Services.Implementation.Maestros
{
    public class PoblacionService :
        BaseService<Poblacion, PoblacionDto>,
        IPoblacionService
    {

        public PoblacionService(IRepositoryFactory repositoryFactory, 
            ITypeAdapter typeAdapter, 
            Ralrolio.Core.Application.Authorization.Interfaces.IAuthorizationManager authorizationManager, 
            IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// This clone copies values as a new record (isNew), so it does not keep the source's Id,
        /// and is not saved.
        /// </summary>
        public override PoblacionDto Clone(int entityId)
        {
            // The source is only read. Its values land on a new factory instance, and that
            // instance is what gets projected.
            var retrievedEntity = this.RepositoryFactory.GetById<Poblacion>(entityId);
            Poblacion poblacion = PoblacionFactory.CreatePoblacion();
            poblacion = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Poblacion, Poblacion>(poblacion, retrievedEntity, isNew: true);
            return poblacion.ProjectedAs<PoblacionDto>(this.TypeAdapter);
        }

        public override Poblacion EntityFromDto(PoblacionDto dto)
        {
            Poblacion poblacion;

            // A new DTO gets a factory entity. Otherwise the stored town with dto.Id is loaded, so
            // the DTO's values overwrite it.
            if (dto.IsNew)
            {
                poblacion = PoblacionFactory.CreatePoblacion();
            }
            else
            {
                poblacion = this.RepositoryFactory.GetById<Poblacion>(dto.Id);
            }

            poblacion = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Poblacion, PoblacionDto>(poblacion, dto);
            return poblacion;
        }

        public override PoblacionDto NewDto()
        {
            var p = PoblacionFactory.CreatePoblacion();
            return p.ProjectedAs<PoblacionDto>(this.TypeAdapter);
        }

        protected override bool Validate(Domain.Entities.Maestros.Poblacion entity)
        {
            return true;
        }

        #region
        public IList<PoblacionDto> GetAllByProvincia(ProvinciaDto Provincia)
        {
            IList<PoblacionDto> result;
            // A null province means no filter, so every town is returned.
            if (Provincia == null)
                result = this.RepositoryFactory.GetAll<Poblacion>().ProjectedAsCollection<PoblacionDto>();
            else
            {
                // Only towns whose Provincia.Id equals the argument's Id match. For example, a
                // ProvinciaDto with Id 7 yields only towns in province 7, and an Id that no town
                // has yields an empty list.
                DirectSpecification<Poblacion> duplicatedSpecification = new DirectSpecification<Poblacion>(x => x.Provincia.Id == Provincia.Id);
                result = this.RepositoryFactory.GetAllMatching<Poblacion>(duplicatedSpecification).ProjectedAsCollection<PoblacionDto>();
            }
            return result;
        }
        #endregion
    }
}
