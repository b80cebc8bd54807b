/*
 * Lists atraso records in a master-detail screen, with EditAtrasoViewModel as the detail editor
 * and loading and saving left to the base class through IDatosAtrasoService. The attributes tie
 * opening and editing to named permissions, and the edit flag is also exposed through the
 * restriction interface.
 */
using System.Windows;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Nominas;
using Caliburn.Micro;
using DevExpress.Mvvm;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Nominas
{
    [AccessPermissionRestriction("AccesoAtrasos")]
    [EditPermissionRestriction("CrudAtrasos")]
    public class ListAtrasoViewModel : BaseListMasterDetailViewModel<DatosAtrasoDto, DatosAtrasoListDto, EditAtrasoViewModel>, IListAtrasoViewModel, IEditPermissionRestriction
    {
        public ListAtrasoViewModel(IDatosAtrasoService service, IEventAggregator eventAggregator, ILayoutService layoutService) : base(service, eventAggregator, layoutService)
        {

        }

        /// <summary>
        /// The empty override replaces the base handler, so changing the selected empresa makes
        /// this list do nothing.
        /// </summary>
        public override void Handle(SelectedEmpresaChanged message)
        {
            
        }

        #region Implementación de Interfaces - propiedades

        /// <summary>
        /// Both accessors forward to the inherited property, so setting the flag through the
        /// interface changes the same value the view model itself uses.
        /// </summary>
        bool IEditPermissionRestriction.EditDisabledByPermissions
        {
            get { return EditDisabledByPermissions; }
            set { EditDisabledByPermissions = value; }
        }

        #endregion

    }
}
