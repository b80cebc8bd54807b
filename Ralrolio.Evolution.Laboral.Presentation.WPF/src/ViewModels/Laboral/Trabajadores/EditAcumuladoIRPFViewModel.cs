/*
 * Loads one worker's IRPF accumulated data for a given year when the screen is built, and saves it
 * row by row through the accumulated-IRPF service.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    /// <summary>
    /// The IRPF accumulated amounts of one worker for the year chosen in ListAcumuladoIRPFViewModel,
    /// one row per record (ficha); saving stores every row.
    /// </summary>
    public class EditAcumuladoIRPFViewModel : BaseEditViewModel<TrabajadorDto, TrabajadorListDto>
    {
        public EditAcumuladoIRPFViewModel(ITrabajadorService service, IEventAggregator eventAggregator, TrabajadorDto currentItem, int selectedEjercicio,
            IAcumuladoIRPFService acumuladoIRPFService)
            : base(service, eventAggregator, currentItem)
        {
            AcumuladoIRPFService = acumuladoIRPFService;
            SelectedEjercicio = selectedEjercicio;
            // Read once, for the worker's Id and the chosen year. The rows are not reloaded
            // afterwards.
            DatosAcumulados = acumuladoIRPFService.GetDatosAcumuladoIRPF(currentItem.Id, selectedEjercicio);
        }

        public IAcumuladoIRPFService AcumuladoIRPFService { get; private set; }

        public int SelectedEjercicio { get; private set; }

        public IList<DatosAcumuladoIRPFDto> DatosAcumulados { get; private set; }

        public override bool Save()
        {
            // Each row is saved with its own call. The method returns true whenever the loop
            // completes.
            foreach (var datos in DatosAcumulados)
            {
                AcumuladoIRPFService.SaveDatosAcumuladoIRPF(datos);
            }
            return true;
        }
    }
}
