namespace Ralrolio.Core.Domain
{
    /// <summary>
    /// The store behind the repositories.
    /// </summary>
    public interface IUnitOfWork
    {
        string GetConnectionString();
    }
}
