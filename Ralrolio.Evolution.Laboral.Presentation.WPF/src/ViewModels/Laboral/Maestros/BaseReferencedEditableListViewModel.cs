using Caliburn.Micro;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Helpers;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// Editable list of a master whose service refuses to delete a row that workers or other
    /// records use: on the user's word the screen undoes those uses and deletes it.
    /// </summary>
    public abstract class BaseReferencedEditableListViewModel<TDto> : BaseEditableListViewModel<TDto>
        where TDto : BaseDto, new()
    {
        protected BaseReferencedEditableListViewModel(IBaseService<TDto> service, IEventAggregator eventAggregator, ILayoutService layoutService)
            : base(service, eventAggregator, layoutService)
        {
        }

        protected override void Delete(BaseDto dto, bool security = false)
        {
            try
            {
                base.Delete(dto, security);
            }
            catch (ReferenceConstraintException e)
            {
                var pregunta = string.IsNullOrEmpty(e.Message) ? ResourceProviderFactory.TranslateLabel("DeseaEliminarElementosSeleccionados") : e.Message;
                if (!DisplayMessagesHelper.ShowMessageConfirmation(pregunta))
                    return;
                DeleteWithReferences((TDto)dto);
                GetItems();
            }
        }

        /// <summary>
        /// Undoes the row's uses, then deletes it.
        /// </summary>
        protected abstract void DeleteWithReferences(TDto dto);
    }
}
