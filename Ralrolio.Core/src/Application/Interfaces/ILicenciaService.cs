using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;

namespace Ralrolio.Core.Application.Interfaces
{
    /// <summary>
    /// What the product licence allows, as the licence web service answers for the given licence.
    /// </summary>
    public interface ILicenciaService : ITransientDependency, IDbContextScoped
    {
        bool HasActivatedModulo(ModuloEnum modulo, string licencia);

        string GetUrlIberLey(string licencia);

        bool HasActivatedLicencia(string licencia);

        /// <summary>
        /// Status of the collective agreement identified by the given code.
        /// </summary>
        EstadoModulo GetEstadoConvenio(string codigoConvenioColectivo, string licencia);
    }
}
