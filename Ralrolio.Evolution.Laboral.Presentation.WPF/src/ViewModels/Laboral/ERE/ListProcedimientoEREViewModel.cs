/*
 * Lists ERE procedures in a master-detail screen: the ERE service is handed to the base list class
 * as its data source, and EditProcedimientoEREViewModel edits the selected item. Two attributes
 * name the permission keys for entering the screen and for editing in it. The class also
 * implements IEditPermissionRestriction, whose single flag is routed to the edit-disabled state
 * the base class already keeps.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.ERE;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.ERE;
using Caliburn.Micro;
using System.Linq.Expressions;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.ERE
{
    [EditPermissionRestriction("CrudProcedimientosERE")]
    [AccessPermissionRestriction("AccesoProcedimientosERE")]
    public class ListProcedimientoEREViewModel :
        BaseListMasterDetailViewModel<ProcedimientoEREDto, ProcedimientoEREDto, EditProcedimientoEREViewModel>, IProcedimientoEREViewModel, IEditPermissionRestriction
    {
        /// <summary>
        /// The ERE service, event aggregator and layout service go to the base constructor; only
        /// the window manager and authentication provider are kept here.
        /// </summary>
        public ListProcedimientoEREViewModel(IWindowManager windowManager, IEventAggregator eventAggregator, IRalrolioAuthenticationProvider ralrolioAuthenticationProvider, ILayoutService layoutService, IEREService ereService ) : base(ereService, eventAggregator, layoutService)
        {
            WindowManager = windowManager;
            RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
        }

        private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }
        private IWindowManager WindowManager { get; set; }

        /// <summary>
        /// Explicit implementation that reads and writes the base class property, so setting the
        /// flag through the interface changes the same edit-disabled state the base list uses.
        /// </summary>
        bool IEditPermissionRestriction.EditDisabledByPermissions
        {
            get { return base.EditDisabledByPermissions; }
            set { base.EditDisabledByPermissions = value; }
        }
    }
}
