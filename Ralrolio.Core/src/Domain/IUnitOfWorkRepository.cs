namespace Ralrolio.Core.Domain
{
    /// <summary>
    /// A repository that hands out the unit of work it works on.
    /// </summary>
    public interface IUnitOfWorkRepository
    {
        IUnitOfWork UnitOfWork { get; }
    }
}
