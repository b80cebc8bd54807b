/*
 * Answers licence questions by forwarding each call, with its licence string, to an
 * ILicenciaService through Invoke. The questions are the state of a collective agreement, whether
 * a licence or module is activated, and a URL for the licence. It is not built on
 * RemoteBaseService and names no entity or DTO types. It lists its dependency and scope marker
 * interfaces itself.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Application.Services.Remotes
{
    public class RemoteLicenciaService : InvokationService, ILicenciaService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        public RemoteLicenciaService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        public EstadoModulo GetEstadoConvenio(string codigoConvenioColectivo, string licencia)
        {
            return this.Invoke<ILicenciaService, EstadoModulo>(p => p.GetEstadoConvenio(codigoConvenioColectivo, licencia));
        }

        public string GetUrlIberLey(string licencia)
        {
            return this.Invoke<ILicenciaService, string>(p => p.GetUrlIberLey(licencia));
        }

        public bool HasActivatedLicencia(string licencia)
        {
            return this.Invoke<ILicenciaService, bool>(p => p.HasActivatedLicencia(licencia));
        }

        /// <summary>
        /// Both the module enum value and the licence string are passed through. The bool is
        /// whatever the target service returns.
        /// </summary>
        public bool HasActivatedModulo(ModuloEnum modulo, string licencia)
        {
            return this.Invoke<ILicenciaService, bool>(p => p.HasActivatedModulo(modulo, licencia));
        }
    }
}
