/*
 * Edits a CNO classification together with a grid of its codes. The constructor refetches an
 * existing item from the service when it arrives without its groups loaded. NewItem fills each new
 * grid row's Codigo and Descripcion.
 */
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Caliburn.Micro;
using System.Windows;
using DevExpress.Xpf.Grid;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Core.Application.Dto;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
  [EditPermissionRestriction("CrudCodigosCNO")]
  public class EditClasificacionCNOViewModel : BaseEditWithListViewModel<ClasificacionCNODto>
  {
    public EditClasificacionCNOViewModel(IClasificacionCNOService service, IEventAggregator eventAggregator, ClasificacionCNODto currentItem)
      : base(service, eventAggregator, currentItem)
    {
      // Only existing items whose GruposCNO is null are reloaded. New items, and items that
      // already carry their groups, keep the instance passed in.
      if (currentItem != null && !currentItem.IsNew && currentItem.GruposCNO == null)
      {
        SelectedItem = service.GetById(currentItem.Id);
      }
    }

    public override void NewItem(InitNewRowEventArgs args)
    {
      var view = args.Source as TableView;
      if (view == null)
      {
        return;
      }
      var dto = view.NewItemRowData.Row as CodigoCNODto;
      if (dto == null)
      {
        // When the new row holds no CodigoCNODto, a factory-made code projected to the DTO
        // supplies the default values.
        dto = CodigoCNOFactory.CreateCodigoCNO().ProjectedAs<CodigoCNODto>();
      }
      view.Grid.SetCellValue(args.RowHandle, "Codigo", dto.Codigo);
      view.Grid.SetCellValue(args.RowHandle, "Descripcion", dto.Descripcion);
      // The event is marked handled only after both cells are set.
      args.Handled = true;
    }
  }
}
