using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;

namespace Ralrolio.Core.Presentation.BaseViewModel.List
{
    /// <summary>
    /// Loads the rows from the service when they are first read, and again after ItemsList is set
    /// to null.
    /// </summary>
    public class ListViewModelProvider<TDto, TListDto> : IListViewModelProvider<TListDto>
        where TDto : BaseDto, new() where TListDto : BaseDto, new()
    {
        private ObservableCollection<TListDto> itemsList;

        public ListViewModelProvider(IBaseService<TDto, TListDto> service) {
            Service = service;
        }

        protected IBaseService<TDto, TListDto> Service { get; private set; }

        public ObservableCollection<TListDto> ItemsList {
            get {
                if (itemsList == null) GetItems();
                return itemsList;
            }
            set => itemsList = value;
        }

        public virtual void GetItems() {
            ItemsList = new ObservableCollection<TListDto>(Service.GetAll());
        }
    }
}
