/*
 * Provides an in-grid editable list of tax administration offices, guarded by separate access and
 * edit permissions. When the grid starts a new row, the handler takes the row's own
 * AdministracionHaciendaDto or a default from the service. It copies that DTO's contact and
 * address fields into the row by column name, then lets the base list handle the rest.
 */
using System.Windows;
using Caliburn.Micro;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Presentation.Helpers;

using DevExpress.Xpf.Grid;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    [EditPermissionRestriction("CrudAdministracionesHacienda")]
    [AccessPermissionRestriction("AccesoAdministracionesHacienda")]
    public class EditableListAdministracionesHaciendaViewModel : BaseLocatedEditableListViewModel<AdministracionHaciendaDto>, IEditPermissionRestriction
    {
        /// <summary>
        /// All behaviour beyond new-row initialization comes from the base located editable list,
        /// which receives the layout service and location assignator.
        /// </summary>
        public EditableListAdministracionesHaciendaViewModel(IAdministracionHaciendaService service, IEventAggregator eventAggregator, ILayoutService layoutService, ILocationAssignator locationAssignator)
            : base(service, eventAggregator, layoutService, locationAssignator)
        {
        }

        public override void NewItem(InitNewRowEventArgs args)
        {
            var tableView = args.Source as TableView;
            var newItem = tableView.NewItemRowData.Row as AdministracionHaciendaDto;
            // Falls back to the service's default DTO when the grid has no typed row object yet.
            // The result is cast with as, so it relies on NewDto returning this type.
            if (newItem == null)
            {
                newItem = Service.NewDto() as AdministracionHaciendaDto;
            }
            ((args.Source as TableView).Grid).SetCellValue(args.RowHandle, "Codigo", newItem.Codigo);
            ((args.Source as TableView).Grid).SetCellValue(args.RowHandle, "Administracion", newItem.Administracion);
            ((args.Source as TableView).Grid).SetCellValue(args.RowHandle, "Via", newItem.Via);
            ((args.Source as TableView).Grid).SetCellValue(args.RowHandle, "Domicilio", newItem.Domicilio);
            ((args.Source as TableView).Grid).SetCellValue(args.RowHandle, "CodigoPostal", newItem.CodigoPostal);
            ((args.Source as TableView).Grid).SetCellValue(args.RowHandle, "Telefono", newItem.Telefono);
            ((args.Source as TableView).Grid).SetCellValue(args.RowHandle, "Fax", newItem.Fax);

            // Called after the cell values are set, so the base handler sees a row that is already
            // populated.
            base.NewItem(args);
        }

        bool IEditPermissionRestriction.EditDisabledByPermissions { get => base.EditDisabledByPermissions; set => base.EditDisabledByPermissions = value; }
    }
}
