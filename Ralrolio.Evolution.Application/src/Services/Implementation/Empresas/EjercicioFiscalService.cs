/*
 * Application service for fiscal years (EjercicioFiscal) that builds on BaseService for storage
 * and projection to DTOs. EntityFromDto makes a new or loaded entity from a DTO and rebuilds the
 * owning Empresa's EjerciciosFiscales collection from the list the DTO carries.
 * TieneReferenciasAsociadas depends on that rebuilt collection. Delete takes the fiscal year out
 * of its company's collection before the base deletion runs. Validate hands off to
 * EjercicioFiscalValidation, and GetAllDistinctYear keeps one fiscal year for each starting year.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Empresas.EjerciciosFiscales;
using Ralrolio.Evolution.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Factories.Empresas;
using Ralrolio.Evolution.Domain.Validation;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales;

namespace Ralrolio.Evolution.Application.Services.Implementation.Empresas
{
    public class EjercicioFiscalService : BaseService<Domain.Entities.Empresas.EjerciciosFiscales.EjercicioFiscal, EjercicioFiscalDto>, IEjercicioFiscalService
    {
        // Lo creamos así controlamos inyección posterior, no se hace automáticamente, parece que le llega con un IRepositoryFactory, pero lo trata como tal, no como un RepositoryFactory.
        private IRepositoryFactoryWithTypeId<string> repositoryFactoryString;

        public EjercicioFiscalService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
            IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker, IRepositoryFactoryWithTypeId<string> repositoryFactoryString)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            this.RepositoryFactoryString = repositoryFactoryString;
        }

        private IRepositoryFactoryWithTypeId<string> RepositoryFactoryString
        {
            get
            {
                return repositoryFactoryString;
            }
            set
            {
                repositoryFactoryString = value;
            }
        }

        /// <summary>
        /// Projects a freshly created factory instance, so any defaults the factory sets show up in
        /// the new DTO.
        /// </summary>
        public override EjercicioFiscalDto NewDto()
        {
            return EjercicioFiscalFactory.CreateEjercicioFiscal().ProjectedAs<EjercicioFiscalDto>(TypeAdapter);
        }

        public override EjercicioFiscal EntityFromDto( EjercicioFiscalDto dto )
        {
            EjercicioFiscal entity;
            // IsNew chooses between a new factory instance and the stored entity loaded by dto.Id;
            // the DTO values are then copied over it with the flag set to false.
            if (dto.IsNew)
                entity = EjercicioFiscalFactory.CreateEjercicioFiscal();
            else
                entity = this.RepositoryFactory.GetById<EjercicioFiscal>(dto.Id); 
            entity = entity.CopyPropertyValuesFromDto<EjercicioFiscal, EjercicioFiscalDto>(dto, false);
            // The company is only loaded by dto.Empresa.Id when the entity has none, so
            // dto.Empresa must not be null.
            if (entity.Empresa == null)
                entity.Empresa = this.RepositoryFactory.GetById<Domain.Entities.Empresas.Empresa>(dto.Empresa.Id);
            
            // The company's collection is cleared and rebuilt from the DTO's list. An entry with
            // Id 0 stands for this entity, and other entries are reloaded by id and dropped when
            // not found. A list with ids 0, 5 and 9, where 9 no longer exists, ends up holding
            // this entity and fiscal year 5.
            entity.Empresa.EjerciciosFiscales.Clear();
            foreach (EjercicioFiscalDto efdto in dto.Empresa.EjerciciosFiscales )
            {
                if (efdto.Id == 0)
                    entity.Empresa.AddEjercicioFiscal(entity);
                else
                {
                    Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales.EjercicioFiscal ef = this.RepositoryFactory.GetById<Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales.EjercicioFiscal>(efdto.Id);
                    if (ef != null)
                        entity.Empresa.AddEjercicioFiscal(ef);
                }
            }

            return entity;
        }

        /// <summary>
        /// Copies the source's values into a new factory instance with the flag set to true and
        /// returns it as a DTO without saving anything.
        /// </summary>
        public override EjercicioFiscalDto Clone(int entityId)
        {
            var entitySource = RepositoryFactory.GetById<Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales.EjercicioFiscal>(entityId);
            var entity = Ralrolio.Evolution.Domain.Factories.Empresas.EjercicioFiscalFactory.CreateEjercicioFiscal();

            entity = entity.CopyPropertyValuesFromDto(entitySource, true);

            return entity.ProjectedAs<EjercicioFiscalDto>(TypeAdapter);
        }

        /// <summary>
        /// The id must exist, because entity.Empresa is read without a null check. Taking the
        /// fiscal year out of the company's collection first keeps the loaded company from still
        /// listing it after the base deletion.
        /// </summary>
        public override void Delete( int entityId )
        {
            Domain.Entities.Empresas.EjerciciosFiscales.EjercicioFiscal entity = RepositoryFactory.GetById<Domain.Entities.Empresas.EjerciciosFiscales.EjercicioFiscal>( entityId );
            if ( entity.Empresa != null )
                entity.Empresa.EjerciciosFiscales.Remove( entity );
            base.Delete( entityId );
        }

        protected override bool Validate(Domain.Entities.Empresas.EjerciciosFiscales.EjercicioFiscal entity)
        {
            InternalValidationResult result = new EjercicioFiscalValidation().Validate(entity);
            // A null validation result counts as invalid.
            return result != null && result.IsValid;
        }

        /// <summary>
        /// Calls EntityFromDto first, which rebuilds the company's collection from the DTO. It then
        /// reports whether any entry in that collection has the DTO's Id, so a new DTO with Id 0
        /// matches as soon as its list includes an Id 0 entry.
        /// </summary>
        public bool TieneReferenciasAsociadas( EjercicioFiscalDto dto )
        {
            EjercicioFiscal entity = EntityFromDto(dto);

            foreach (EjercicioFiscal ejercicioFiscal in entity.Empresa.EjerciciosFiscales)
                if (ejercicioFiscal.Id == dto.Id)
                    return true;

            return false;
        }

        public bool ExisteEjercicioFiscal(EmpresaDto empresa, EjercicioFiscalDto ejercicioFiscal)
        {
            // Loads the company by id and searches its EjerciciosFiscales collection in memory; it
            // is true only when a fiscal year with the given Id is found there.
            Ralrolio.Evolution.Domain.Entities.Empresas.Empresa empresaEntity = this.RepositoryFactory.GetById<Ralrolio.Evolution.Domain.Entities.Empresas.Empresa>(empresa.Id);
            EjercicioFiscal ejercicio = empresaEntity.EjerciciosFiscales.Where(x => x.Id == ejercicioFiscal.Id).FirstOrDefault();
            return (ejercicio != null);
        }

        // Recuperar todos los ejercicios fiscales y eliminar duplicado de años
        public IList<EjercicioFiscalDto> GetAllDistinctYear()
        {
            // Groups every fiscal year by the year of Desde1 and keeps the first of each group, so
            // three fiscal years where two start in the same year yield two DTOs; a null Desde1
            // makes .Value throw.
            return this.RepositoryFactory.GetAll<EjercicioFiscal>()
                                .GroupBy(x => x.Desde1.Value.Year)
                                .Select(y => y.FirstOrDefault())
                                .ProjectedAsCollection<EjercicioFiscal, EjercicioFiscalDto>(this.TypeAdapter);
        }
    }
}
