using System.Linq;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Error;
using Ralrolio.Core.Presentation.Helpers;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral
{
    /// <summary>
    /// Base of the screens whose rows are edited in place in a grid: every changed or new row is
    /// saved through the service, and unsaved rows are asked about before the tab closes.
    /// </summary>
    public abstract class BaseEditableListViewModel<TDto> : BaseListViewModel<TDto, TDto>
        where TDto : BaseDto, new()
    {
        protected BaseEditableListViewModel(IBaseService<TDto> service, IEventAggregator eventAggregator, ILayoutService layoutService)
            : base(service, eventAggregator, layoutService)
        {
        }

        /// <summary>
        /// The rows are loaded through GetItems so that they are tracked from the start.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            GetItems();
        }

        /// <summary>
        /// The rows are tracked so that their edits mark the screen dirty and reach the listeners.
        /// </summary>
        protected override void ItemsListChanged()
        {
            if (ItemsList != null)
            {
                EnableItemsChangeTracking(ItemsList);
            }
            NotifyOfPropertyChange(() => IsDirty);
        }

        public override bool IsDirty => ItemsList != null && ItemsList.Any(x => x.IsNew || x.HasChanges);

        /// <summary>
        /// The toolbar's New adds a row with the service's defaults, saved with the others.
        /// </summary>
        public override void New()
        {
            var dto = Service.NewDto();
            ItemsList.Add(dto);
            SelectedItem = dto;
            NotifyOfPropertyChange(() => IsDirty);
        }

        /// <summary>
        /// Fills a new grid row; the new row makes the list dirty.
        /// </summary>
        public virtual void NewItem(InitNewRowEventArgs args)
        {
            NotifyOfPropertyChange(() => IsDirty);
        }

        /// <summary>
        /// Saves the new and changed rows, stopping at the first that the service refuses, and then
        /// loads the rows again.
        /// </summary>
        public override bool Save()
        {
            foreach (var dto in ItemsList.Where(x => x.IsNew || x.HasChanges).ToList())
            {
                try
                {
                    Service.SaveOrUpdate(dto);
                }
                catch (DuplicateException e)
                {
                    ErrorHandler.HandleError(BuildDuplicateExceptionMessage(e), e, true);
                    return false;
                }
                catch (ValidationException e)
                {
                    ErrorHandler.HandleError(string.Format(System.Globalization.CultureInfo.CurrentCulture, SaveValidationErrorMessage, e.Message),
                        ResourceProviderFactory.TranslateLabel("Advertencia"), e, true);
                    return false;
                }
            }
            GetItems();
            return true;
        }

        protected override void Delete(BaseDto dto, bool security = false)
        {
            base.Delete(dto, security);
            if (SelectedItemDeleted)
            {
                GetItems();
            }
        }

        public override bool CanCloseTab(bool fromMainWindow = false)
        {
            return !IsDirty || DisplayMessagesHelper.ShowMessageConfirmation(UnsavedChangesMessage);
        }
    }
}
