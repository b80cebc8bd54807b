using Ralrolio.Core.Domain;

namespace Ralrolio.Core.Infraestructure.Data.Repositories
{
    /// <summary>
    /// Entity Framework data access for the entities with an integer key.
    /// </summary>
    public class RepositoryFactory : RepositoryFactoryWithTypeId<int>, IRepositoryFactory
    {
        public RepositoryFactory(EFUnitWork unitOfWork)
            : base(unitOfWork)
        {
        }
    }
}
