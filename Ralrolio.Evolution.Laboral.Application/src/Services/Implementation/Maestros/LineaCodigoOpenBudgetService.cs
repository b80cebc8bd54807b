/*
 * Application service for LineaCodigosOpenBudget entities on top of the generic BaseService,
 * filling its three hooks: cloning a stored record into a new one, mapping a DTO onto a fresh or
 * stored entity, and producing an empty DTO. No code number is assigned here, so new and cloned
 * items carry only what the copy or the DTO's own defaults give them.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public class LineaCodigoOpenBudgetService : BaseService<LineaCodigosOpenBudget, LineaCodigosOpenBudgetDto>, ILineaCodigoOpenBudgetService
    {
        public LineaCodigoOpenBudgetService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker) : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        public override LineaCodigosOpenBudgetDto Clone(int entityId)
        {
            var nuevoValor = new LineaCodigosOpenBudget();
            var lineaCodigosOpenBudget = RepositoryFactory.GetById<LineaCodigosOpenBudget>(entityId);
            // When no record matches entityId, the copy is skipped and the projection of the blank
            // entity is returned, so an unknown id yields an empty DTO.
            if (lineaCodigosOpenBudget != null)
            {
                // The source entity is passed where a DTO is expected, with isNew set to true
                // since the target is a new entity.
                nuevoValor = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(nuevoValor, lineaCodigosOpenBudget, isNew: true);
               
            }

            return nuevoValor.ProjectedAs<LineaCodigosOpenBudgetDto>();

        }

        public override LineaCodigosOpenBudget EntityFromDto(LineaCodigosOpenBudgetDto dto)
        {
            LineaCodigosOpenBudget entityLineaCodigosOpenBudget;
            if (dto.IsNew)
            {
                entityLineaCodigosOpenBudget = new LineaCodigosOpenBudget();
            }
            else
            {
                // For edits, the stored entity is loaded so the DTO values are copied onto it; the
                // false flag marks the target as not new.
                entityLineaCodigosOpenBudget = RepositoryFactory.GetById<LineaCodigosOpenBudget>(dto.Id);
               
            }
            entityLineaCodigosOpenBudget = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entityLineaCodigosOpenBudget, dto, false);

            return entityLineaCodigosOpenBudget;
        }

        public override LineaCodigosOpenBudgetDto NewDto()
        {
            // No defaults are set, so every property starts at its type's initial value.
            return new LineaCodigosOpenBudgetDto();
           
        }

        
    }
}
