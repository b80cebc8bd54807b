using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Modelos
{
    /// <summary>
    /// Servicio de los modelos oficiales (TC4/5 de artistas y toreros).
    /// </summary>
    public interface IModeloService : ITransientDependency, IDbContextScoped
    {
    }
}
