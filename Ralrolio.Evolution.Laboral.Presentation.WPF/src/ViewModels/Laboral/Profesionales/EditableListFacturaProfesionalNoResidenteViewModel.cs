/*
 * Configures the shared editable list of professional invoices for the non-resident case. It adds
 * no members of its own: it hands every injected service straight to the base class and fixes one
 * extra constructor argument.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Caliburn.Micro;


namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Profesionales
{
    /// <summary>
    /// All list behaviour is inherited, so changes to loading, editing or saving belong in the base
    /// class.
    /// </summary>
    public class EditableListFacturaProfesionalNoResidenteViewModel : BaseEditableListFacturaProfesionalViewModel
    {
        #region CONSTRUCTORES

        /// <summary>
        /// The services are passed in the same order they are received, followed by a hard-coded
        /// false as the base's final argument.
        /// </summary>
        public EditableListFacturaProfesionalNoResidenteViewModel(IFacturaProfesionalService service, IEmpresaLaboralService empresaLaboralService, IEventAggregator eventAggregator, ILayoutService layoutService,
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider, IRalrolioUserService ralrolioUserService, ITrabajadorService trabajadorService, IPreferenciaService preferenciaService) :
            base(service, empresaLaboralService, eventAggregator, layoutService,
            ralrolioAuthenticationProvider, ralrolioUserService, trabajadorService, preferenciaService, false)
        { }

        #endregion
    }
}
