using System.Collections.Generic;
using Caliburn.Micro;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// A calendar opened from ListCalendarioViewModel: code, year, description and its holidays,
    /// each of a holiday type.
    /// </summary>
    [EditPermissionRestriction("CrudCalendariosLaborales")]
    public class EditCalendarioViewModel : BaseEditViewModel<CalendarioDto>, IEditPermissionRestriction
    {
        private IList<TipoFestivoDto> tiposFestivo;

        public EditCalendarioViewModel(ICalendarioService service, IEventAggregator eventAggregator, CalendarioDto currentItem)
            : base(service, eventAggregator, currentItem)
        {
        }

        private ICalendarioService CalendarioService => (ICalendarioService)Service;

        public IList<TipoFestivoDto> TiposFestivo => tiposFestivo ?? (tiposFestivo = CalendarioService.GetTiposFestivo());

        /// <summary>
        /// A new holiday row of the grid starts from the service's new holiday.
        /// </summary>
        public FestivoDto NewFestivo()
        {
            return CalendarioService.NewFestivoDto();
        }
    }
}
