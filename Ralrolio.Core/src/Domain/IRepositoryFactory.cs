namespace Ralrolio.Core.Domain
{
    /// <summary>
    /// Data access for the entities with an integer key.
    /// </summary>
    public interface IRepositoryFactory : IRepositoryFactoryWithTypeId<int>
    {
    }
}
