using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Messages.Operations;
using Caliburn.Micro;

namespace Ralrolio.Core.Presentation.BaseViewModel.List
{
    /// <summary>
    /// Base of the screens that list DTOs: the rows come from ListViewModel and are reloaded when
    /// DTOs of the type are saved.
    /// </summary>
    public abstract class BaseListViewModel<TDto, TListDto> : BaseViewModel<TDto, TListDto>,
        IHandle<DtoUpdatedMessage<TDto>>, IHandle<DuplicateDtoMessage>
        where TDto : BaseDto, new() where TListDto : BaseDto, new()
    {
        private IListViewModelProvider<TListDto> listViewModel;
        private TListDto selectedListItem;

        protected BaseListViewModel(IBaseService<TDto, TListDto> service, IEventAggregator eventAggregator, ILayoutService layoutService)
            : base(service, eventAggregator, layoutService) {
        }

        protected virtual IListViewModelProvider<TListDto> ListViewModel =>
            listViewModel ?? (listViewModel = new ListViewModelProvider<TDto, TListDto>(Service));

        /// <summary>
        /// The rows, kept by ListViewModel.
        /// </summary>
        public virtual ObservableCollection<TListDto> ItemsList {
            get => ListViewModel.ItemsList;
            set {
                ListViewModel.ItemsList = value;
                NotifyOfPropertyChange(() => ItemsList);
                ItemsListChanged();
            }
        }

        /// <summary>
        /// The row selected in the list.
        /// </summary>
        public new TListDto SelectedItem {
            get => selectedListItem;
            set {
                if (Equals(selectedListItem, value)) return;
                selectedListItem = value;
                NotifyOfPropertyChange(() => SelectedItem);
            }
        }

        protected virtual void ItemsListChanged() {
        }

        /// <summary>
        /// Opens the selected row.
        /// </summary>
        public virtual void Edit() {
        }

        /// <summary>
        /// Loads the rows again.
        /// </summary>
        public virtual void GetItems() {
            ListViewModel.GetItems();
            ItemsList = ListViewModel.ItemsList;
        }

        public virtual void Handle(DtoUpdatedMessage<TDto> message) {
            GetItems();
        }

        public virtual void Handle(DuplicateDtoMessage message) {
        }
    }
}
