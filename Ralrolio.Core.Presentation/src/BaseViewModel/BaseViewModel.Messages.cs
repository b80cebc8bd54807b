using Ralrolio.Core.Presentation.Messages.Operations;

namespace Ralrolio.Core.Presentation.BaseViewModel
{
    public abstract partial class BaseViewModel<TDto, TListDto>
    {
        /// <summary>
        /// Deletes the message's DTO, or the selected item when the message asks for it, when the
        /// message is for this screen (or for any) and nobody handled it yet.
        /// </summary>
        public virtual void Handle(DeleteDtoMessage message) {
            if (message.Handled || (message.ScreenKey != null && message.ScreenKey != ScreenKey)) return;

            var dto = message.FromSelectedItem ? SelectedItem : message.Dto as Application.Dto.Base.BaseDto;
            if (!(dto is TDto) && !(dto is TListDto)) return;

            Delete(dto);
            message.Handled = true;
        }
    }
}
