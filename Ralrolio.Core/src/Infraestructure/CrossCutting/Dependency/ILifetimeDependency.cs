namespace Ralrolio.Core.Infraestructure.CrossCutting.Dependency
{
    /// <summary>
    /// Marks a class that the container registers against its interfaces, one instance for the
    /// container's lifetime unless it is also an <see cref="ITransientDependency"/>.
    /// </summary>
    public interface ILifetimeDependency
    {
    }
}
