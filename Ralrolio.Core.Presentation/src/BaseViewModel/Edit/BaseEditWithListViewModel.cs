/*
 * Base classes for edit screens whose item holds lists edited in grids. They add only
 * constructors, which pass the service, the event aggregator and the edited item to
 * BaseEditViewModel. The one-type form uses the same DTO type for both the item and its list rows,
 * and passes its single-type service on unchanged.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Caliburn.Micro;

namespace Ralrolio.Core.Presentation.BaseViewModel.Edit
{
    /// <summary>
    /// Base of the edit screens whose item holds lists edited in grids.
    /// </summary>
    public abstract class BaseEditWithListViewModel<TDto, TListDto> : BaseEditViewModel<TDto, TListDto>
        where TDto : BaseDto, new() where TListDto : BaseDto, new()
    {
        protected BaseEditWithListViewModel(IBaseService<TDto, TListDto> service, IEventAggregator eventAggregator, TDto currentItem)
            : base(service, eventAggregator, currentItem) {
        }
    }

    public abstract class BaseEditWithListViewModel<TDto> : BaseEditWithListViewModel<TDto, TDto>
        where TDto : BaseDto, new()
    {
        protected BaseEditWithListViewModel(IBaseService<TDto> service, IEventAggregator eventAggregator, TDto currentItem)
            : base(service, eventAggregator, currentItem) {
        }
    }
}
