using Caliburn.Micro;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Presentation.Criteria;
using Ralrolio.Evolution.Presentation.Helpers;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// Editable list of rows that carry an address: typing a row's postal code assigns its province
    /// and narrows the province lookup.
    /// </summary>
    public abstract class BaseLocatedEditableListViewModel<TDto> : BaseEditableListViewModel<TDto>
        where TDto : BaseLocatedDto, new()
    {
        protected BaseLocatedEditableListViewModel(IBaseService<TDto> service, IEventAggregator eventAggregator, ILayoutService layoutService, ILocationAssignator locationAssignator)
            : base(service, eventAggregator, layoutService)
        {
            AddPropertyToListen(() => SelectedItem.CodigoPostal, locationAssignator.AssignProvincia);
            AddCriteriaBuilder(new ProvinciaCriteriaBuilder());
        }
    }
}
