using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Core.Presentation.ViewModels.Interfaces.Controls
{
    /// <summary>
    /// The dialog that lets the user choose one item of a list.
    /// </summary>
    public interface IListDialogViewModel<TDto> where TDto : BaseDto, new()
    {
    }
}
