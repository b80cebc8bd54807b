using System.Collections.Generic;
using Caliburn.Micro;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// A CNAE code table opened from ListCodigoCNAEViewModel: year, month, name, and its activity
    /// lines (read with GetLineasCodigoCnae), each with its accident-insurance rates by year.
    /// </summary>
    [EditPermissionRestriction("CrudCodigosCNAE")]
    public class EditCodigoCNAEViewModel : BaseEditViewModel<CodigoCNAEDto>, IEditPermissionRestriction
    {
        public EditCodigoCNAEViewModel(ICodigoCNAEService service, IEventAggregator eventAggregator, CodigoCNAEDto currentItem)
            : base(service, eventAggregator, ConLineas(service, currentItem))
        {
        }

        /// <summary>
        /// A new line of the lines grid, with an empty list of rates to fill.
        /// </summary>
        public LineaCodigoCNAEDto NewLinea()
        {
            return new LineaCodigoCNAEDto { PorcentajesCNAE = new List<PorcentajeCNAEDto>() };
        }

        private static CodigoCNAEDto ConLineas(ICodigoCNAEService service, CodigoCNAEDto dto)
        {
            if (dto != null)
                service.GetLineasCodigoCnae(dto);
            return dto;
        }
    }
}
