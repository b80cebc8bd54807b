/*
 * Manages saved grid layouts, each keyed by user, grid name and screen key, and turns entities
 * into DTOs through the shared type adapter. Reads go through repository specifications on that
 * key, with the layout name or the active flag added where needed. Writes go through the base
 * SaveOrUpdate with DTOs. Activation switches off the current active layout of the same key before
 * switching on the new one. When no active layout exists, a default layout is built in memory.
 */
namespace Ralrolio.Evolution.Application.Services
{
    #region

    using Core.Application;
    using Core.Application.Authorization.Interfaces;
    using Core.Application.Dto;
    using Core.Application.Dto.SaveLayout;
    using Core.Application.Interfaces;
    using Core.Domain;
    using Core.Domain.Entities.Factory;
    using Core.Domain.Entities.SaveLayouts;
    using Core.Infraestructure.CrossCutting.Dependency;
    using Core.Infraestructure.CrossCutting.Scope;
    using Domain.Specifications;
    using System.Collections.Generic;

    #endregion

    public class LayoutService : BaseService<Layout, LayoutDto>, ILayoutService, ITransientDependency, IDbContextScoped
    {
        public LayoutService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager,
            IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// The copy takes only the source's Name via the factory, and the result is returned as a
        /// DTO without being saved.
        /// </summary>
        public override LayoutDto Clone(int entityId)
        {
            var entity = RepositoryFactory.GetById<Layout>(entityId);

            var clone = LayoutFactory.CreateLayout(entity.Name);
            return clone.ProjectedAs<LayoutDto>(TypeAdapter);
        }

        public override Layout EntityFromDto(LayoutDto dto)
        {
            Layout entity;

            // New DTOs start from a blank factory entity. Existing ones are found by their logical
            // key plus name rather than by id, so a DTO whose name changed will not match its
            // stored row.
            if (dto.IsNew)
            {
                entity = LayoutFactory.CreateLayout();
            }
            else
            {
                entity =
                    RepositoryFactory.GetSingleMatching(LayoutSpecification.LayoutByLogicalKeyAndName(dto.UserId, dto.Grid, dto.Screen, dto.Name));
            }

            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto, false);
            return entity;
        }

        public override LayoutDto NewDto()
        {
            return LayoutFactory.CreateLayout().ProjectedAs<LayoutDto>(TypeAdapter);
        }

        public IList<LayoutDto> GetLayouts(int userId, string gridName, string screenKey)
        {
            // Returns every layout for the user, grid and screen, whatever its name or active
            // state.
            return RepositoryFactory.GetAllMatching(LayoutSpecification.LayoutByLogicalKey(userId, gridName, screenKey)).ProjectedAsCollection<Layout, LayoutDto>(TypeAdapter);
        }

        public LayoutDto GetActiveLayout(int userId, string gridName, string screenKey)
        {
            var result = InternalGetActiveLayout(userId, gridName, screenKey);

            if (result == null) // Return default layout if no active layout was found
            {
                // The fallback is created with the same key, named "Default" and flagged active,
                // original and default, but it is not saved here.
                result = InternalCreateDefaultLayout(userId, gridName, screenKey);
            }

            return result.ProjectedAs<LayoutDto>(TypeAdapter);
        }

        public LayoutDto CreateDefaultLayout(int userId, string gridName, string screenKey)
        {
            // Also unsaved; callers must persist the returned DTO themselves if it should be
            // stored.
            return InternalCreateDefaultLayout(userId, gridName, screenKey).ProjectedAs<LayoutDto>(TypeAdapter);
        }

        public LayoutDto CreateOriginalLayout(int userId, string gridName, string screenKey, string layoutName, string layoutXml)
        {
            var layout = LayoutFactory.CreateLayout(userId, gridName, screenKey, layoutName);
            layout.IsOriginalLayout = true;
            layout.StreamLayout = layoutXml;
            layout.IsOriginalLayout = true;
            // Original layouts cannot later be removed through Delete.
            return SaveOrUpdate(layout.ProjectedAs<LayoutDto>(TypeAdapter));
        }

        private Layout InternalCreateDefaultLayout(int userId, string gridName, string screenKey)
        {
            var layout = LayoutFactory.CreateLayout(userId, gridName, screenKey, "Default");
            layout.IsActive = true;
            layout.IsOriginalLayout = true;
            layout.IsDefault = true;
            return layout;
        }

        private Layout InternalGetActiveLayout(int userId, string gridName, string screenKey)
        {
            return RepositoryFactory.GetSingleMatching(LayoutSpecification.LayoutByLogicalKeyAndActive(userId, gridName, screenKey));
        }

        public LayoutDto GetLayoutByDomainSignature(int userId, string gridName, string screenKey, string name)
        {
            var result = RepositoryFactory.GetSingleMatching(LayoutSpecification.LayoutByLogicalKeyAndName(userId, gridName, screenKey, name));
            // Gives null rather than throwing when no layout has that user, grid, screen and name.
            if (result == null)
                return null;

            return result.ProjectedAs<LayoutDto>(TypeAdapter);
        }

        public void MarkLayoutAsActive(int id)
        {
            var layout = RepositoryFactory.GetById<Layout>(id);

            // Returning early avoids needless saves when the layout is already active.
            if (layout.IsActive)
            {
                return;
            }

            var activeLayout = InternalGetActiveLayout(layout.UserId, layout.Grid, layout.Screen);

            // The previous active layout is saved as inactive before the target is saved as
            // active, which leaves at most one active layout per key. The id check skips this step
            // when the lookup finds the target itself.
            if (activeLayout != null && activeLayout.Id != id)
            {
                activeLayout.IsActive = false;
                SaveOrUpdate(activeLayout.ProjectedAs<LayoutDto>(TypeAdapter));
            }

            layout.IsActive = true;
            SaveOrUpdate(layout.ProjectedAs<LayoutDto>(TypeAdapter));
        }

        public override void Delete(int entityId)
        {
            var layout = GetById(entityId);
            // A missing layout (null) is not rejected here and is passed on to the base delete.
            if (layout != null && layout.IsOriginalLayout)
            {
                throw new System.InvalidOperationException($"Cannot delete the layout {layout} because is an original layout");
            }
            base.Delete(entityId);
        }

        protected override bool Validate(Layout entity)
        {
            return true;
        }

    }
}
