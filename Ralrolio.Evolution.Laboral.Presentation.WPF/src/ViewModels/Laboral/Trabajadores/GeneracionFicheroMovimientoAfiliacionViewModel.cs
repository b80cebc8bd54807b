/*
 * Lists a month's affiliation movements for the chosen authorised sender and writes the selected
 * ones into an AFI file in that sender's AFI folder. The period stays at month start, and any
 * change to it reloads the list. Save checks in order that the sender is found, that some movement
 * is ticked and that the folder exists, showing a message and stopping at the first failure. The
 * file is built with the version read from the sender's SILTRA install folder. When it exists, its
 * name and folder are shown and EjecutarSiltraApp is called.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra;
using PresentationControls.InvokeHelper;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    /// <summary>
    /// Writes the AFI file of a month's affiliation movements of the chosen sender's centres into
    /// the sender's AFI folder.
    /// </summary>
    [AccessPermissionRestriction("AccesoGeneracionMovimientosAFI")]
    public class GeneracionFicheroMovimientoAfiliacionViewModel : FicheroSiltraViewModel
    {
        private readonly IMovimientoAfiliacionService movimientoAfiliacionService;
        /// <summary>
        /// Starts as today's date passed through StartOfMonth, the same step the setter applies to
        /// every later value.
        /// </summary>
        private DateTime periodo = DateTime.Today.StartOfMonth();
        private ObservableCollection<AFIListDto> movimientos;

        public GeneracionFicheroMovimientoAfiliacionViewModel(IFicheroSiltraService service, IMovimientoAfiliacionService movimientoAfiliacionService)
            : base(service)
        {
            this.movimientoAfiliacionService = movimientoAfiliacionService;
            this.DisplayName = Labels.DirectorioFicherosAfi;
            this.ActualizarLista();
        }

        public DateTime Periodo
        {
            get { return this.periodo; }
            set
            {
                this.periodo = value.StartOfMonth();
                this.NotifyOfPropertyChange(() => this.Periodo);
                // Reloads the movements of the new month inside RunWithLoading.
                RunWithLoading(() => this.ActualizarLista());
            }
        }

        public ObservableCollection<AFIListDto> Movimientos
        {
            get { return this.movimientos; }
            set
            {
                this.movimientos = value;
                this.NotifyOfPropertyChange(() => this.Movimientos);
            }
        }

        protected override void ActualizarLista()
        {
            // Called from the base constructor before this one has set the service.
            if (this.movimientoAfiliacionService != null && this.AutorizadoSistemaRedId != null)
            {
                // When no sender is chosen the previous list is kept rather than cleared.
                this.Movimientos = new ObservableCollection<AFIListDto>(this.movimientoAfiliacionService.GetMovimientosAfiliacion(this.Periodo, this.AutorizadoSistemaRedId.Value));
            }
        }

        public override void Save()
        {
            // Looks up the chosen sender among those loaded. A missing list or no match ends Save
            // with an error message.
            var autorizado = this.AutorizadosSistemaRed?.FirstOrDefault(a => a.Id == this.AutorizadoSistemaRedId);
            if (autorizado == null)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.AutorizadoError);
                return;
            }

            // A null list counts as empty, and only the movements of rows ticked in the grid go
            // into the file.
            var seleccionados = (this.Movimientos ?? new ObservableCollection<AFIListDto>()).Where(m => m.IsSelected).Select(m => m.Movimiento).ToList();
            if (seleccionados.Count == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.NoSeleccionadoNingunTrabajador);
                return;
            }

            if (!Directory.Exists(autorizado.DirectorioFicherosAfi.Safe()))
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.DirectorioFicherosAfi);
                return;
            }

            // Starts empty so that, when no file is produced, File.Exists below is false and no
            // result message is shown.
            string path = string.Empty;
            RunWithLoading(() =>
            {
                string version = new WinSuitHelper().GetWinSuitVersion(autorizado.DirectorioInstalacionSiltra);
                path = new MovimientoAfiliacionHelper(this.movimientoAfiliacionService).CrearFicheroMovimientoAfiliacion(seleccionados, version, autorizado);
                // Refreshes the movement list for the same period after the file is written.
                this.ActualizarLista();
            });

            if (File.Exists(path))
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, string.Format(Labels.FicheroGeneradoEn, Path.GetFileName(path), Path.GetDirectoryName(path)));
                this.EjecutarSiltraApp();
            }
        }
    }
}
