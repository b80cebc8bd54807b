/*
 * Editable grid of AgenciaINEMDto rows that pre-fills each new row: NewItem takes the DTO bound to
 * the grid's new-item row, or a fresh one from the service, copies its fields into the row's
 * cells, then hands over to the base class.
 */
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
	[AccessPermissionRestriction("AccesoAgenciasINEM")]
	[EditPermissionRestriction("CrudAgenciasINEM")]
	public class EditableListAgenciasINEMViewModel : BaseLocatedEditableListViewModel<AgenciaINEMDto>, IEditPermissionRestriction {


		public EditableListAgenciasINEMViewModel(IAgenciaINEMService service, Caliburn.Micro.IEventAggregator eventAggregator, ILayoutService layoutService, ILocationAssignator locationAssignator) : base(service, eventAggregator, layoutService, locationAssignator) {
		}

		/// <summary>
		/// Column names passed to SetCellValue are plain strings that must match the grid's field
		/// names, so renaming a DTO property needs a matching edit here.
		/// </summary>
		public override void NewItem(InitNewRowEventArgs args) {
			// Reads the object bound to the new-item row of the TableView that raised the event;
			// anything other than an AgenciaINEMDto gives null.
			var dto = (args.Source as DevExpress.Xpf.Grid.TableView).NewItemRowData.Row as AgenciaINEMDto;

			if (dto == null) {
				dto = Service.NewDto();
			}

			(args.Source as DevExpress.Xpf.Grid.TableView).Grid.SetCellValue(args.RowHandle, "Codigo", dto.Codigo);
			(args.Source as DevExpress.Xpf.Grid.TableView).Grid.SetCellValue(args.RowHandle, "OficinaEmpleo", dto.OficinaEmpleo);
			(args.Source as DevExpress.Xpf.Grid.TableView).Grid.SetCellValue(args.RowHandle, "Domicilio", dto.Domicilio);
			(args.Source as DevExpress.Xpf.Grid.TableView).Grid.SetCellValue(args.RowHandle, "CodigoPostal", dto.CodigoPostal);
			(args.Source as DevExpress.Xpf.Grid.TableView).Grid.SetCellValue(args.RowHandle, "Telefono", dto.Telefono);
			// Runs after the five cells are set, so the base handler sees the row already
			// populated.
			base.NewItem(args);
		}

	}


}
