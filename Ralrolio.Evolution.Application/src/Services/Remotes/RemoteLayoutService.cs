/*
 * Manages saved grid layouts by forwarding each call through the inherited Invoke to an
 * ILayoutService. Together, userId, gridName and screenKey pick the set of layouts that creation,
 * lookup and listing work on. GetLayoutByDomainSignature narrows that set by name.
 * MarkLayoutAsActive takes only a numeric id.
 */
using Ralrolio.Core.Application.Dto.SaveLayout;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Entities.SaveLayouts;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.WCF.Client;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Application.Services.Remotes
{
    public class RemoteLayoutService : RemoteBaseService<Layout, LayoutDto, ILayoutService>, ILayoutService
    {
        public RemoteLayoutService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        public LayoutDto CreateDefaultLayout(int userId, string gridName, string screenKey)
        {
            return this.Invoke<ILayoutService, LayoutDto>(p => p.CreateDefaultLayout(userId, gridName, screenKey));
        }

        /// <summary>
        /// Unlike CreateDefaultLayout, the caller supplies the layout's name and its XML content,
        /// and both are passed on unchanged.
        /// </summary>
        public LayoutDto CreateOriginalLayout(int userId, string gridName, string screenKey, string layoutName, string layoutXml)
        {
            return this.Invoke<ILayoutService, LayoutDto>(p => p.CreateOriginalLayout(userId, gridName, screenKey, layoutName, layoutXml));
        }

        public LayoutDto GetActiveLayout(int userId, string gridName, string screenKey)
        {
            return this.Invoke<ILayoutService, LayoutDto>(p => p.GetActiveLayout(userId, gridName, screenKey));
        }

        public LayoutDto GetLayoutByDomainSignature(int userId, string gridName, string screenKey, string name)
        {
            return this.Invoke<ILayoutService, LayoutDto>(p => p.GetLayoutByDomainSignature(userId, gridName, screenKey, name));
        }

        public IList<LayoutDto> GetLayouts(int userId, string gridName, string screenKey)
        {
            return this.Invoke<ILayoutService, IList<LayoutDto>>(p => p.GetLayouts(userId, gridName, screenKey));
        }

        /// <summary>
        /// Uses the void Invoke overload, so no layout comes back. A caller can read the current
        /// one with GetActiveLayout.
        /// </summary>
        public void MarkLayoutAsActive(int id)
        {
            this.Invoke<ILayoutService>(p => p.MarkLayoutAsActive(id));
        }
    }
}
