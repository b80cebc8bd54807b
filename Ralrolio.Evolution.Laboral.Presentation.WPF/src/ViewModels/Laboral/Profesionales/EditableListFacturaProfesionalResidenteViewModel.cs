/*
 * Specializes BaseEditableListFacturaProfesionalViewModel without adding state or members of its
 * own: the constructor forwards all eight injected services unchanged, adds a fixed true as the
 * last base argument, and then builds the import data option items.
 */
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using Caliburn.Micro;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Core.Application.Interfaces;
using DevExpress.Xpf.Printing;
using Ralrolio.Evolution.Presentation.Helpers;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Profesionales
{
    public class EditableListFacturaProfesionalResidenteViewModel : BaseEditableListFacturaProfesionalViewModel
    {
        /// <summary>
        /// The literal true is the only value this subclass chooses itself; every other argument is
        /// passed straight through in the order the base constructor takes.
        /// </summary>
        public EditableListFacturaProfesionalResidenteViewModel(IFacturaProfesionalService service, IEmpresaLaboralService empresaLaboralService, IEventAggregator eventAggregator, ILayoutService layoutService, IRalrolioAuthenticationProvider ralrolioAuthenticationProvider, IRalrolioUserService ralrolioUserService, ITrabajadorService trabajadorService, IPreferenciaService preferenciaService) : base(service, empresaLaboralService, eventAggregator, layoutService, ralrolioAuthenticationProvider, ralrolioUserService, trabajadorService, preferenciaService, true)
        {
            // Runs after the base constructor has finished, so anything the base set up from the
            // forwarded services is already in place when the options are built.
            InitializeImportDataOptionItems();
        }
    }
}
