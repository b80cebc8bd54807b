/*
 * Inherits the ITransientDependency and IDbContextScoped markers and declares three calls: a bool
 * per ModuloEnum value, a parameterless string getter, and an EstadoModulo for a
 * codigoConvenioColectivo string.
 */
using Ralrolio.Evolution.Application.Services.Implementation.WebServices;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;

namespace Ralrolio.Evolution.Application.Services.Interfaces.WebServices
{
    public interface ILicenciaService : ITransientDependency, IDbContextScoped
    {
        bool HasActivatedModulo(ModuloEnum modulo);
        
        string GetUrlIberLey();

        EstadoModulo GetEstadoConvenio(string codigoConvenioColectivo);
    }
}
