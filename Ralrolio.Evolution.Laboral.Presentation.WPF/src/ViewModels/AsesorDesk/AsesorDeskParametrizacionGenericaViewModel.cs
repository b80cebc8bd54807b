/*
 * Provides the edit screen for the shared generic advisor-desk parameterization, which the
 * companies list opens as a docked tab. It passes no current item to the edit base class, so when
 * the base class has left SelectedItem empty, the constructor loads the generic parameterization
 * from the service and shows that. Saving and editing are done by the base class.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Restrictions;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.AsesorDesk
{
    [EditPermissionRestriction("CrudAsesorDeskParametrizacionGenerica")]
    [AccessPermissionRestriction("AccesoAsesorDeskParametrizacionGenerica")]
    public class AsesorDeskParametrizacionGenericaViewModel : BaseEditViewModel<ParametrizacionAsesorDeskDto, ParametrizacionAsesorDeskDto>, IAsesorDeskParametrizacionGenericaViewModel, IAsesorDeskRestriction
    {
        private IParametrizacionAsesorDeskService ParametrizacionService { get; set; }

        public AsesorDeskParametrizacionGenericaViewModel(IParametrizacionAsesorDeskService asesorDeskParametrizacionService,
                                                                 IAsesorDeskService asesorDeskService,
                                                                 IEventAggregator eventAggregator)
            : base(asesorDeskParametrizacionService, eventAggregator, null)
        {
            // Must be assigned before the null check below, because loading the generic item goes
            // through this property.
            this.ParametrizacionService = asesorDeskParametrizacionService;

            // Loads from the service only when the base class has not already set an item, so one
            // it provides is kept.
            if (this.SelectedItem == null)
            {
                this.SelectedItem = ParametrizacionService.GetParametrizacionGenerica();
            }
        }
    }
}
