using System.Linq;
using Ralrolio.Core.Domain.Specification;

namespace Ralrolio.Core.Domain
{
    /// <summary>
    /// The stored entities of one type, when the type is known only at run time.
    /// </summary>
    public interface IRepository : IUnitOfWorkRepository
    {
        IQueryable<object> GetAll();
    }

    /// <summary>
    /// The stored entities of one type.
    /// </summary>
    public interface IRepository<T> : IUnitOfWorkRepository where T : class
    {
        IQueryable<T> GetAll();

        IQueryable<T> GetAllMatching(ISpecification<T> specification);
    }
}
