using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Presentation.WPF.ViewModels;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    /// <summary>
    /// The time-clock incidents of a file (company code; worker NIF; date; incident code; quantity,
    /// after a header line): each translated by its external code into the worker's salary concept,
    /// day-and-hour or sick-leave incident, those not found shown as errors; the ticked ones saved as
    /// variations of the workers' last records.
    /// </summary>
    [AccessPermissionRestriction("AccesoClockInImportacionIncidenciasDiasYHoras")]
    [EditPermissionRestriction("CrudClockInImportacionIncidenciasDiasYHoras")]
    public class ClockInImportacionIncidenciasDiasYHorasViewModel : ToolbarEmptyViewModel
    {
        private ObservableCollection<IncidenciaImportacionDto> incidencias;

        public ClockInImportacionIncidenciasDiasYHorasViewModel(ITrabajadorService trabajadorService)
        {
            TrabajadorService = trabajadorService;
            DisplayName = Labels.ClockInImportacionIncidenciasDiasYHoras;
        }

        private ITrabajadorService TrabajadorService { get; set; }

        public ObservableCollection<IncidenciaImportacionDto> Incidencias
        {
            get { return incidencias; }
            set { incidencias = value; NotifyOfPropertyChange(() => Incidencias); }
        }

        public void LeerFichero()
        {
            string ruta = GetPathsFilesOpenFileDialog("Archivos de texto (*.txt, *.csv)|*.txt;*.csv").Keys.FirstOrDefault();
            if (ruta == null)
                return;
            List<string> lineas = File.ReadAllLines(ruta).ToList();
            Incidencias = new ObservableCollection<IncidenciaImportacionDto>(RunWithLoading(() => TrabajadorService.GetDataFileImportacionIncidencias(ref lineas)));
        }

        public override void Save()
        {
            var seleccionadas = Incidencias == null ? new List<IncidenciaImportacionDto>() : Incidencias.Where(x => x.IsSelected && !x.IsError).ToList();
            if (seleccionadas.Count == 0)
                return;
            RunWithLoading(() => TrabajadorService.ImportFileImportacionIncidencias(seleccionadas));
            Incidencias = new ObservableCollection<IncidenciaImportacionDto>(Incidencias.Except(seleccionadas));
        }
    }
}
