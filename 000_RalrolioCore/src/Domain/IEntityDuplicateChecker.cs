namespace Ralrolio.Core.Domain
{
    public interface IEntityDuplicateChecker { }
}
