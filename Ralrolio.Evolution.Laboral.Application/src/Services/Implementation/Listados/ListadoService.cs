/*
 * Provides listing operations for labour companies, taking payroll, worker, declaration and
 * authorization services through its constructor and a repository factory and type adapter through
 * Unity property injection. A payroll cost calculation helper is built lazily and kept for the
 * instance's life. The company check reads records through the injected repository factory.
 */
using System.Linq;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Unity;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Fields

        private CalculoImportesCostesNominaHelper calculoImportesCostesNominaHelper;

        #endregion

        #region Constructors

        public ListadoService(IDeclaracionService declaracionService,
            INominasService nominasService,
            ITrabajadorService trabajadorService,
            IAuthorizationManager authorizationManager)
        {
            NominasService = nominasService;
            TrabajadorService = trabajadorService;
            DeclaracionService = declaracionService;
            AuthorizationManager = authorizationManager;
        }

        #endregion

        #region Services

        /// <summary>
        /// Unity sets these properties after the constructor runs, so they are still null inside
        /// the constructor and must not be used there.
        /// </summary>
        [Dependency]
        public IRepositoryFactory RepositoryFactory { get; set; }

        [Dependency]
        public ITypeAdapter TypeAdapter { get; set; }

        IAuthorizationManager AuthorizationManager { get; set; }

        private INominasService NominasService { get; set; }

        private ITrabajadorService TrabajadorService { get; set; }

        private IDeclaracionService DeclaracionService { get; set; }

        private CalculoImportesCostesNominaHelper CalculoImportesCostesNominaHelper
        {
            get
            {
                // The null-coalescing assignment builds the helper on the first read only, and
                // later reads return that same instance.
                return calculoImportesCostesNominaHelper ?? (calculoImportesCostesNominaHelper = new CalculoImportesCostesNominaHelper());
            }
        }

        #endregion

        public bool ExisteEmpresa(int idEmpresa)
        {
            // Matches on the linked company's Id, not the labour record's own key, and returns
            // false when no record matches.
            return RepositoryFactory.GetAll<EmpresaLaboral>().Any(el => el.Empresa.Id == idEmpresa);
        }
	}
}
