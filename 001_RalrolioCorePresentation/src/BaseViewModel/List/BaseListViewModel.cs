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
        private ObservableCollection<TListDto> itemsList;
        private IListViewModelProvider<TListDto> listViewModel;
        private TListDto selectedListItem;

        protected BaseListViewModel(IBaseService<TDto, TListDto> service, IEventAggregator eventAggregator, ILayoutService layoutService)
            : base(service, eventAggregator, layoutService) {
        }

        protected virtual IListViewModelProvider<TListDto> ListViewModel =>
            listViewModel ?? (listViewModel = new ListViewModelProvider<TDto, TListDto>(Service));

        public ObservableCollection<TListDto> ItemsList {
            get => itemsList ?? (itemsList = ListViewModel.ItemsList);
            set {
                itemsList = value;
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

        public virtual void Handle(DtoUpdatedMessage<TDto> message) {
            ListViewModel.ItemsList = null;
            ItemsList = ListViewModel.ItemsList;
        }

        public virtual void Handle(DuplicateDtoMessage message) {
        }
    }
}
