/*
 * Provides the master-detail list view model for FormatoNombreDocumentosDto records, with
 * EditFormatoNombreDocumentosViewModel as the detail editor. The service, event aggregator and
 * layout service go straight to the generic base class, which does the list work. This class adds
 * the access and edit permission attributes and exposes the base edit-disabled flag through
 * IEditPermissionRestriction.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using System.Windows;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Restricters;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    [AccessPermissionRestriction("AccesoFormatoNombreDocumentos")]
    [EditPermissionRestriction("CrudFormatoNombreDocumentos")]
    public class ListFormatoNombreDocumentosViewModel : BaseListMasterDetailViewModel<FormatoNombreDocumentosDto, EditFormatoNombreDocumentosViewModel>, IListFormatoNombreDocumentosViewModel, IEditPermissionRestriction
    {
        /// <summary>
        /// Holds the same service instance that the constructor also passes to the base class.
        /// </summary>
        private IFormatoNombreDocumentosService FormatoNombreDocumentos { get; set; }

        /// <summary>
        /// Explicit interface implementation: reads and writes go straight to the base property, so
        /// the interface and the base class share one flag.
        /// </summary>
        bool IEditPermissionRestriction.EditDisabledByPermissions
        {
            get { return base.EditDisabledByPermissions; }
            set
            {
                base.EditDisabledByPermissions = value;
            }
        }
        public ListFormatoNombreDocumentosViewModel(IFormatoNombreDocumentosService service, IEventAggregator eventAggregator, ILayoutService layoutService) : base(service, eventAggregator, layoutService)
        {
            this.FormatoNombreDocumentos = service;
        }
    }
}
