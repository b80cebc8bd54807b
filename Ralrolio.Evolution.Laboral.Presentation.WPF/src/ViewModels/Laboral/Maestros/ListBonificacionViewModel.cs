/*
 * Lists bonificaciones in a master-detail view, with a filter that can hide expired entries. It
 * keeps an unfiltered master copy. Reading ItemsListFiltered rebuilds the visible list from that
 * copy and also writes the result into ItemsList. Setting IsFiltered, or assigning anything to
 * ItemsListFiltered, therefore re-runs that getter and raises change notifications. A
 * DtoUpdatedMessage reloads both lists from the service.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;
using Caliburn.Micro;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
  [AccessPermissionRestriction("AccesoBonificacionesSeguridadSocial")]
  [EditPermissionRestriction("CrudBonificacionesSeguridadSocial")]
  public class ListBonificacionViewModel : BaseListMasterDetailViewModel<BonificacionDto, EditBonificacionViewModel>, IListBonificacionViewModel
  {
    /// <summary>
    /// This is the list currently shown. It is replaced every time ItemsListFiltered is read.
    /// </summary>
    ObservableCollection<BonificacionDto> itemsList;
    bool isFiltered;
    /// <summary>
    /// This is the master copy the filter always reads from; ItemsList is never used as the source.
    /// </summary>
    ObservableCollection<BonificacionDto> itemsListNotFiltered;

    public ListBonificacionViewModel(IBonificacionService service, IEventAggregator eventAggregator, ILayoutService layoutService)
      : base(service, eventAggregator, layoutService)
    {
      BonificacionService = service;
      ItemsList = new ObservableCollection<BonificacionDto>(BonificacionService.GetAll());
      itemsListNotFiltered = new ObservableCollection<BonificacionDto>(ItemsList);
      // The filter starts on, so expired bonificaciones are hidden at first.
      isFiltered = true;
      // The assigned value is ignored. The setter re-reads the getter, which applies the filter
      // and replaces ItemsList.
      ItemsListFiltered = ItemsList;
    }

    private IBonificacionService BonificacionService { get; set; }

    
    public override ObservableCollection<BonificacionDto> ItemsList {
      get { return itemsList; }
      set {
        if (itemsList != value) {
          itemsList = value;
          NotifyOfPropertyChange("ItemsList");
        }
      }
    }

    public bool IsFiltered {
      get { return isFiltered; }
      set {
        isFiltered = value;
        // Null is assigned only to trigger the setter, which recomputes the list from the new flag
        // value.
        ItemsListFiltered = null;
      }
    }

    public ObservableCollection<BonificacionDto> ItemsListFiltered {
      get {
        ObservableCollection<BonificacionDto> auxList;
        if (IsFiltered) {
          // An entry is kept when VigenteHasta is empty or its EndOfDay value is not earlier than
          // now.
          auxList = new ObservableCollection<BonificacionDto>(itemsListNotFiltered.Where(c => !c.VigenteHasta.HasValue || (c.VigenteHasta.HasValue && c.VigenteHasta.Value.EndOfDay() >= DateTime.Now)).ToList());
        } else {
          auxList = new ObservableCollection<BonificacionDto>(itemsListNotFiltered);
        }
        // Reading this property has a side effect: ItemsList is replaced and notifies its
        // bindings.
        ItemsList = auxList;
        return auxList;
      }
      set {
        // The incoming value is discarded and the list is recomputed from itemsListNotFiltered.
        ItemsList = ItemsListFiltered;
        NotifyOfPropertyChange("ItemsListFiltered");
      }
    }

    /// <summary>
    /// A company change is ignored, so the list is not reloaded.
    /// </summary>
    public override void Handle(SelectedEmpresaChanged message)
    {
    }

    public override void Handle(DtoUpdatedMessage<BonificacionDto> message)
    {
      ItemsList = new ObservableCollection<BonificacionDto>(BonificacionService.GetAll());
      // The master copy must be refreshed before filtering, or the next line would filter stale
      // data.
      itemsListNotFiltered = new ObservableCollection<BonificacionDto>(ItemsList);
      ItemsListFiltered = ItemsList;
    }
  }
}
