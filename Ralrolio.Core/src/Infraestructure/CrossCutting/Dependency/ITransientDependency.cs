namespace Ralrolio.Core.Infraestructure.CrossCutting.Dependency
{
    /// <summary>
    /// Marks a class that the container registers against its interfaces, a new instance for
    /// each resolve.
    /// </summary>
    public interface ITransientDependency
    {
    }
}
