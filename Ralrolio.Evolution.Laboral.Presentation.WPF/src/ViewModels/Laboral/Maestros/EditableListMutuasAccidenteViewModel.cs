/*
 * Editable grid of MutuaAccidenteDto rows whose NewItem fills a newly started row from the DTO
 * bound to it, or from a default DTO made by the service, before the base class continues. It
 * accepts only TableView sources and rejects any other source with a translated ArgumentException.
 */
using System;
using DevExpress.Xpf.Grid;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Presentation.Helpers;




namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros {

	[AccessPermissionRestriction("AccesoMutuasAccidente")]
	[EditPermissionRestriction("CrudMutuasAccidente")]
	public class EditableListMutuasAccidenteViewModel : BaseLocatedEditableListViewModel<MutuaAccidenteDto>, IEditPermissionRestriction {

		public EditableListMutuasAccidenteViewModel(IMutuaAccidenteService service, Caliburn.Micro.IEventAggregator eventAggregator, ILayoutService layoutService, ILocationAssignator locationAssignator) : base(service, eventAggregator, layoutService, locationAssignator) {
		}


		public override void NewItem(InitNewRowEventArgs args) {

			var tableView = args.Source as TableView;
			if (tableView == null) {
				// The message text is looked up through the resource provider by the
				// TablaSoloTableview label, so it follows the current translation.
				throw new ArgumentException(ResourceProviderFactory.TranslateLabel("TablaSoloTableview"));
			}
			var dto = tableView.NewItemRowData.Row as MutuaAccidenteDto;

			// Null when the new-item row has no MutuaAccidenteDto bound, in which case the service
			// supplies a default DTO.
			if (dto == null) {
				dto = Service.NewDto();
			}

			// Six cells are set by field name, and each string must match a grid column name.
			tableView.Grid.SetCellValue(args.RowHandle, "Codigo", dto.Codigo);
			tableView.Grid.SetCellValue(args.RowHandle, "NIFCIF", dto.NIFCIF);
			tableView.Grid.SetCellValue(args.RowHandle, "Via", dto.Via);
			tableView.Grid.SetCellValue(args.RowHandle, "Domicilio", dto.Domicilio);
			tableView.Grid.SetCellValue(args.RowHandle, "CodigoPostal", dto.CodigoPostal);
			tableView.Grid.SetCellValue(args.RowHandle, "Telefono", dto.Telefono);

			base.NewItem(args);
		}
	}


}
