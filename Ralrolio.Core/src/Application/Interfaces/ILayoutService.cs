using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.SaveLayout;

namespace Ralrolio.Core.Application.Interfaces
{
    /// <summary>
    /// The grid layouts a user saves, addressed by user id, grid name and screen key.
    /// </summary>
    public interface ILayoutService : IBaseService<LayoutDto>
    {
        IList<LayoutDto> GetLayouts(int userId, string gridName, string screenKey);

        /// <summary>
        /// The active layout of the key, or a new (unsaved) default one when none is active.
        /// </summary>
        LayoutDto GetActiveLayout(int userId, string gridName, string screenKey);

        LayoutDto CreateDefaultLayout(int userId, string gridName, string screenKey);

        /// <summary>
        /// Stores the grid's own layout as an original (undeletable) one.
        /// </summary>
        LayoutDto CreateOriginalLayout(int userId, string gridName, string screenKey, string layoutName, string layoutXml);

        /// <summary>
        /// The layout of the key with that name, or null.
        /// </summary>
        LayoutDto GetLayoutByDomainSignature(int userId, string gridName, string screenKey, string name);

        /// <summary>
        /// Makes the layout the only active one of its key.
        /// </summary>
        void MarkLayoutAsActive(int id);
    }
}
