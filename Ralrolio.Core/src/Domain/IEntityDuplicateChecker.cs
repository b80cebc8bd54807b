using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Core.Domain
{
    /// <summary>
    /// Tells whether another stored entity has the same domain signature.
    /// </summary>
    public interface IEntityDuplicateChecker
    {
        bool DoesDuplicateExist<TEntity>(TEntity entity) where TEntity : Entity;
    }
}
