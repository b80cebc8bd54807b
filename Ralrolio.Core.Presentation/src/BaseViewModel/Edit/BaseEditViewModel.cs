using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Error;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;

namespace Ralrolio.Core.Presentation.BaseViewModel.Edit
{
    /// <summary>
    /// Base of the screens that edit one DTO: it tracks its changes, saves it through the service
    /// and asks before unsaved changes are lost.
    /// </summary>
    public abstract class BaseEditViewModel<TDto, TListDto> : BaseViewModel<TDto, TListDto>
        where TDto : BaseDto, new() where TListDto : BaseDto, new()
    {
        protected BaseEditViewModel(IBaseService<TDto, TListDto> service, IEventAggregator eventAggregator, TDto currentItem)
            : base(service, eventAggregator) {
            SelectedItem = currentItem;
        }

        protected override void OnSelectedItemChanged() {
            if (SelectedItem != null) EnableSelectedItemChangeTracking();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Checks, validates and saves SelectedItem; the saved DTO replaces it and the lists of
        /// its type are told. A DTO its rules refuse is not saved: their message is shown.
        /// </summary>
        public override bool Save() {
            if (SelectedItem == null) return false;
            if (!CheckBeforeSave()) {
                if (!SelectedItem.IsValid) DisplayMessagesHelper.ShowMessageBox("Error", SelectedItem.Error, System.Windows.MessageBoxImage.Exclamation);
                return false;
            }
            if (!Validate()) return false;
            try {
                SelectedItem = Service.SaveOrUpdate(SelectedItem);
            }
            catch (DuplicateException e) {
                ErrorHandler.HandleError(BuildDuplicateExceptionMessage(e), e, true);
                return false;
            }
            catch (ValidationException e) {
                ErrorHandler.HandleError(string.Format(System.Globalization.CultureInfo.CurrentCulture, SaveValidationErrorMessage, e.Message),
                    ResourceProviderFactory.TranslateLabel("Advertencia"), e, true);
                return false;
            }
            EventAggregator.PublishOnUIThread(new DtoUpdatedMessage<TDto> { UpdatedDto = SelectedItem });
            return true;
        }

        /// <summary>
        /// Last check before a save: the rules of SelectedItem and of the DTOs it validates with it;
        /// false stops it (Save then shows SelectedItem.Error).
        /// </summary>
        protected virtual bool CheckBeforeSave() {
            return SelectedItem.IsValid;
        }

        /// <summary>
        /// True when the user agrees to lose the unsaved changes.
        /// </summary>
        public bool AskCancelChanges() {
            return DisplayMessagesHelper.ShowMessageConfirmation(UnsavedChangesMessage);
        }

        public override bool CanCloseTab(bool fromMainWindow = false) {
            return !IsDirty || AskCancelChanges();
        }

        /// <summary>
        /// Fills a new row of a grid of the edited item; the new row makes the item dirty.
        /// </summary>
        public virtual void NewItem(InitNewRowEventArgs args) {
            NotifyOfPropertyChange(() => IsDirty);
        }

        /// <summary>
        /// Moves to the next record, where the screen has an order of records.
        /// </summary>
        public virtual void Next() {
        }

        public virtual void Previous() {
        }
    }

    /// <summary>
    /// A variant for screens whose list rows and detail use the same DTO type.
    /// </summary>
    public abstract class BaseEditViewModel<TDto> : BaseEditViewModel<TDto, TDto>
        where TDto : BaseDto, new()
    {
        protected BaseEditViewModel(IBaseService<TDto> service, IEventAggregator eventAggregator, TDto currentItem)
            : base(service, eventAggregator, currentItem) {
        }
    }
}
