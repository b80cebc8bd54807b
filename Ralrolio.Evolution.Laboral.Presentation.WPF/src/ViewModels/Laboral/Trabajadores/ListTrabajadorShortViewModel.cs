using Caliburn.Micro;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    /// <summary>
    /// The short worker maintenance: the worker list of the chosen company and centre, opening the
    /// worker's edit screen, through the same services as the full list (its view holds fewer filters).
    /// </summary>
    public class ListTrabajadorShortViewModel : ListTrabajadorViewModel
    {
        public ListTrabajadorShortViewModel(IWindowManager windowManager,
            IEventAggregator eventAggregator,
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider,
            ILayoutService layoutService,
            IEmpresaService empresaService,
            IEmpresaLaboralService serviceEmpresa,
            ITrabajadorService service)
            : base(windowManager, eventAggregator, ralrolioAuthenticationProvider, layoutService, empresaService, serviceEmpresa, service)
        {
        }
    }
}
