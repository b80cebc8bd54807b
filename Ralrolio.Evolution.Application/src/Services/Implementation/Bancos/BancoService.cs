/*
 * Adapts Banco entities to and from BancoDto for the generic BaseService, supplying the steps it
 * cannot know: how to build, clone, rebuild from a DTO and validate a Banco, and which permission
 * names guard it. Every new Banco comes from BancoFactory, and existing ones are loaded by Id
 * through RepositoryFactory. The TypeAdapter turns entities into DTOs.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Services.Interfaces.Bancos;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Factories.Bancos;

namespace Ralrolio.Evolution.Application.Services.Implementation.Bancos
{
    public class BancoService : BaseService<Banco, BancoDto>, IBancoService
    {
        public BancoService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// Builds a fresh Banco and copies the stored one's values onto it, then returns the copy
        /// as a DTO without saving it.
        /// </summary>
        public override BancoDto Clone(int entityId)
        {
            Banco r1 = this.RepositoryFactory.GetById<Banco>(entityId);
            Banco r2 = BancoFactory.CreateBanco();
            // The replicator's return value replaces r2, so the returned instance is the one that
            // gets projected.
            r2 = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Banco, Banco>(r2, r1, true);
            return r2.ProjectedAs<BancoDto>(this.TypeAdapter);
        }

        public override Banco EntityFromDto(BancoDto dto)
        {
            Banco r1;
            // New DTOs start from a factory instance; others start from the stored entity found by
            // dto.Id.
            if (dto.IsNew) {
                r1 = BancoFactory.CreateBanco();
            } else
                r1 = this.RepositoryFactory.GetById<Banco>(dto.Id);

            r1 = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Banco, BancoDto>(r1, dto, false);

            return r1;
        }

        public override BancoDto NewDto()
        {
            Banco r1 = BancoFactory.CreateBanco();
            return r1.ProjectedAs<BancoDto>(this.TypeAdapter);
        }   
     
        protected override bool Validate(Banco entity)
        {
            // Only the IsValid flag of the entity's own validation result is kept, and error
            // details are dropped.
            return entity.Validate().IsValid;
        }

        /// <summary>
        /// Name of the permission for create, update and delete operations, which the base service
        /// reads through this override.
        /// </summary>
        protected override string CrudPermission
        {
            get
            {
                return ("CrudBancos");
            }
        }

        protected override string ReadPermission
        {
            get
            {
                return ("AccesoBancos");
            }
        }      
    }
}
