using System.Collections.ObjectModel;
using Caliburn.Micro;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// The detail of an occupation opened from ListOcupacionViewModel: its code, description and
    /// yearly IMS/IT percentages.
    /// </summary>
    [EditPermissionRestriction("CrudTablaOcupaciones")]
    public class EditOcupacionViewModel : BaseEditViewModel<OcupacionDto, OcupacionListDto>, IEditPermissionRestriction
    {
        public EditOcupacionViewModel(IOcupacionService service, IEventAggregator eventAggregator, OcupacionDto currentItem)
            : base(service, eventAggregator, currentItem)
        {
        }

        /// <summary>
        /// Adds a year of percentages, built by the service, to the occupation.
        /// </summary>
        public void NuevoPorcentaje()
        {
            if (SelectedItem.PorcentajesOcupacion == null)
            {
                SelectedItem.PorcentajesOcupacion = new ObservableCollection<PorcentajeOcupacionDto>();
            }
            SelectedItem.PorcentajesOcupacion.Add(((IOcupacionService)Service).CreatePorcentajeOcupacionDto());
        }
    }
}
