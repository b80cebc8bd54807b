/*
 * Opens a company for editing through the base edit view model, and reads that company's IRPF
 * accumulated data for one centre and year once, in the constructor.
 */
using Caliburn.Micro;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    /// <summary>
    /// The IRPF accumulated amounts of a company's centre for the year, opened from
    /// ListAcumuladoIRPFEmpresaViewModel.
    /// </summary>
    public class EditAcumuladoIRPFEmpresaViewModel : BaseEditViewModel<EmpresaLaboralDto, EmpresaLaboralListDto>
    {
        public EditAcumuladoIRPFEmpresaViewModel(IEmpresaLaboralService service, IEventAggregator eventAggregator, EmpresaLaboralDto currentItemSimply,
            int currentCentroId, int selectedEjercicio, IAcumuladoIRPFService acumuladoIRPFService)
            : base(service, eventAggregator, currentItemSimply)
        {
            CentroId = currentCentroId;
            SelectedEjercicio = selectedEjercicio;
            // The data is read only here, from the passed company's Id, centre and year; since
            // those have private setters and nothing reloads, it stays as first read.
            DatosAcumulados = acumuladoIRPFService.GetDatosAcumuladoIRPFFromEmpresaLaboral(currentItemSimply.Id, currentCentroId, selectedEjercicio);
        }

        public int CentroId { get; private set; }

        public int SelectedEjercicio { get; private set; }

        public DatosAcumuladoIRPFDto DatosAcumulados { get; private set; }
    }
}
