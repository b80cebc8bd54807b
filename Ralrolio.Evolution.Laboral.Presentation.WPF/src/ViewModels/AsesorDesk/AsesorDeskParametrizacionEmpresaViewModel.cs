/*
 * Provides the edit screen for one company's advisor-desk parameterization, wrapping a single
 * ParametrizacionAsesorDeskDto in the shared edit base class. The companies list screen resolves
 * it from the container, passing the service, the event aggregator and the item to edit as named
 * constructor overrides, and then shows it as a modal dialog. Loading, editing and saving of that
 * item are left to the base class.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.AsesorDesk
{
    [EditPermissionRestriction("CrudAsesorDeskParametrizacionEmpresas")]
    [AccessPermissionRestriction("AccesoAsesorDeskParametrizacionEmpresas")]
    public class AsesorDeskParametrizacionEmpresaViewModel : BaseEditViewModel<ParametrizacionAsesorDeskDto, ParametrizacionAsesorDeskDto>, IAsesorDeskParametrizacionGenericaViewModel
    {
        /// <summary>
        /// Holds the same service instance that is passed to the base constructor, so the two
        /// always refer to one service.
        /// </summary>
        private IParametrizacionAsesorDeskService ParametrizacionService { get; set; }

        public AsesorDeskParametrizacionEmpresaViewModel(IParametrizacionAsesorDeskService asesorDeskParametrizacionService,
                                                                 IEventAggregator eventAggregator,
                                                                 ParametrizacionAsesorDeskDto currentItem)
            : base(asesorDeskParametrizacionService, eventAggregator, currentItem)
        {
            this.ParametrizacionService = asesorDeskParametrizacionService;
        }

        /// <summary>
        /// The getter always returns the fixed label, so a caption assigned through the setter is
        /// stored in the base class but is never read back here.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return Labels.ParametrizacionEmpresa;
            }
            set
            {
                base.DisplayName = value;
            }
        }
    }
}
