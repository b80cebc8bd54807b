using Caliburn.Micro;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// Base of the editors of a rate group for one regime: the group is saved through the regime's
    /// service, and the editor is shown inside the rate group header.
    /// </summary>
    public abstract class BaseEditGrupoTarifaViewModel<T> : BaseEditViewModel<T>
        where T : GrupoTarifaDto, new()
    {
        protected BaseEditGrupoTarifaViewModel(IGruposTarifaService<T> service, IEventAggregator eventAggregator, T currentItem, EditGrupoTarifaHeaderViewModel parentView)
            : base(service, eventAggregator, currentItem)
        {
            ParentView = parentView;
        }

        /// <summary>
        /// The header that holds this editor.
        /// </summary>
        public EditGrupoTarifaHeaderViewModel ParentView { get; }
    }
}
