/*
 * Occupation list built on the master-detail base, with EditOcupacionViewModel as the detail
 * editor. It derives four column header texts from the loaded items. A listener registered in the
 * constructor raises change notifications for those headers whenever ItemsList changes, so bound
 * headers refresh.
 */
using System.Globalization;
using System.Linq;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;





namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros {
	[AccessPermissionRestriction("AccesoTablaOcupaciones")]
	[EditPermissionRestriction("CrudTablaOcupaciones")]
	public class ListOcupacionViewModel : BaseListMasterDetailViewModel<OcupacionDto, OcupacionListDto, EditOcupacionViewModel>, IListOcupacionViewModel, IEditPermissionRestriction {

		public ListOcupacionViewModel(IOcupacionService service, Caliburn.Micro.IEventAggregator eventAggregator, ILayoutService layoutService) : base(service, eventAggregator, layoutService) {
			// Without this listener, the header properties would keep showing values computed from
			// the previous list.
			AddPropertyToListen(() => ItemsList, ItemsListChanged);
		}


		private void ItemsListChanged(object o) {
			NotifyOfPropertyChange(() => IMSUltimoEjercicio);
			NotifyOfPropertyChange(() => IMSPenultimoEjercicio);
			NotifyOfPropertyChange(() => ITUltimoEjercicio);
			NotifyOfPropertyChange(() => ITPenultimoEjercicio);
		}


		/// <summary>
		/// Each header takes the largest year in the current list, formatted with the current
		/// culture; for example, items with AnyoUltimoEjercicio 4 and 9 give "IMS 9". The IT
		/// headers reuse the same two year fields as the IMS ones.
		/// </summary>
		public string IMSUltimoEjercicio => string.Format(CultureInfo.CurrentCulture, "IMS {0}", ItemsList.Max(x => x.AnyoUltimoEjercicio));
		public string IMSPenultimoEjercicio => string.Format(CultureInfo.CurrentCulture, "IMS {0}", ItemsList.Max(x => x.AnyoPenultimoEjercicio));
		public string ITUltimoEjercicio => string.Format(CultureInfo.CurrentCulture, "IT {0}", ItemsList.Max(x => x.AnyoUltimoEjercicio));
		public string ITPenultimoEjercicio => string.Format(CultureInfo.CurrentCulture, "IT {0}", ItemsList.Max(x => x.AnyoPenultimoEjercicio));

		/// <summary>
		/// Empty override, so a SelectedEmpresaChanged message causes no action here.
		/// </summary>
		public override void Handle(SelectedEmpresaChanged message) { }
	}


}
