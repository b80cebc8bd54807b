/*
 * Adds a month, an action type, a regime filter and a worker list to the inherited screen, which
 * provides the senders, the chosen sender id and EjecutarSiltraApp. The constructor loads regimes
 * and action types, picks the first action type, and lists the workers with payslips in the
 * current month; changing Periodo lists them again. Save checks the sender, the ticked workers and
 * the sender's CRA folder. It then has the CRA service calculate and write the file and stores the
 * result, which Lineas shows filtered by Regimen without another service call. The SILTRA
 * application is launched only if the file exists on disk.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Ficheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using PresentationControls.InvokeHelper;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra
{
    /// <summary>
    /// Writes the CRA file (salary concepts) of the month's receipts of the ticked workers into the
    /// chosen sender's CRA folder, and lists the amounts it reported.
    /// </summary>
    [AccessPermissionRestriction("AccesoGeneracionFicherosCRA")]
    public class FicheroCRAViewModel : FicheroSiltraViewModel
    {
        private readonly IFicheroCRAService ficheroCRAService;
        private readonly IListadoService listadoService;
        /// <summary>
        /// Held as StartOfMonth of a date, which is the same normalisation the setter applies.
        /// </summary>
        private DateTime periodo = DateTime.Today.StartOfMonth();
        private ObservableCollection<TrabajadorListadoDto> trabajadores;
        private TipoActuacionDto tipoActuacion;
        private RegimenDto regimen;
        private ResultadoFicheroCRADto resultado;

        public FicheroCRAViewModel(IFicheroSiltraService service, IFicheroCRAService ficheroCRAService, IListadoService listadoService)
            : base(service)
        {
            this.ficheroCRAService = ficheroCRAService;
            this.listadoService = listadoService;
            this.DisplayName = Labels.DirectorioFicherosCra;
            // Regimes only filter the result lines. None is chosen at start, so every line shows.
            this.Regimenes = ficheroCRAService.GetRegimenes();
            this.TiposActuacion = ficheroCRAService.GetTiposActuacion();
            this.TipoActuacion = this.TiposActuacion.FirstOrDefault();
            this.ActualizarLista();
        }

        public IList<RegimenDto> Regimenes { get; private set; }

        public IList<TipoActuacionDto> TiposActuacion { get; private set; }

        public TipoActuacionDto TipoActuacion
        {
            get { return this.tipoActuacion; }
            set
            {
                this.tipoActuacion = value;
                this.NotifyOfPropertyChange(() => this.TipoActuacion);
            }
        }

        /// <summary>Shows only the result lines of this regime; none chosen shows them all.</summary>
        public RegimenDto Regimen
        {
            get { return this.regimen; }
            set
            {
                this.regimen = value;
                this.NotifyOfPropertyChange(() => this.Regimen);
                // Lineas is computed from the stored result, so a regime change needs only this
                // notification.
                this.NotifyOfPropertyChange(() => this.Lineas);
            }
        }

        public DateTime Periodo
        {
            get { return this.periodo; }
            set
            {
                // Every date is normalised with StartOfMonth before it is stored. ActualizarLista
                // and CalculateFicheroCRA receive this normalised value.
                this.periodo = value.StartOfMonth();
                this.NotifyOfPropertyChange(() => this.Periodo);
                RunWithLoading(() => this.ActualizarLista());
            }
        }

        public ObservableCollection<TrabajadorListadoDto> Trabajadores
        {
            get { return this.trabajadores; }
            set
            {
                this.trabajadores = value;
                this.NotifyOfPropertyChange(() => this.Trabajadores);
            }
        }

        public IList<LineaResultadoFicheroCRADto> Lineas
        {
            get
            {
                if (this.resultado == null)
                    return new List<LineaResultadoFicheroCRADto>();
                // Error lines pass whatever regime is chosen, so errors stay visible. Other lines
                // pass only when their Regimen equals the chosen regime's CodigoSeguridadSocial.
                return this.resultado.Lineas.Where(l => this.Regimen == null || l.EsError || l.Regimen == this.Regimen.CodigoSeguridadSocial).ToList();
            }
        }

        protected override void ActualizarLista()
        {
            // Called from the base constructor before this one has set the services.
            if (this.listadoService != null)
            {
                // Workers are looked up across all centres of every company with payslips in the
                // month, from Periodo to its EndOfMonth.
                var centros = this.listadoService.GetEmpresasCentrosConNominas(this.Periodo).SelectMany(e => e.Centros).ToList();
                this.Trabajadores = new ObservableCollection<TrabajadorListadoDto>(this.listadoService.GetTrabajadoresConNominas(centros, this.Periodo, this.Periodo.EndOfMonth()));
            }
        }

        public override void Save()
        {
            // The sender is found in the inherited list by the chosen id. A missing list or no
            // match shows AutorizadoError.
            var autorizado = this.AutorizadosSistemaRed?.FirstOrDefault(a => a.Id == this.AutorizadoSistemaRedId);
            if (autorizado == null)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.AutorizadoError);
                return;
            }

            // A null worker list counts as no ticked workers.
            var seleccionados = (this.Trabajadores ?? new ObservableCollection<TrabajadorListadoDto>()).Where(t => t.IsSelected).ToList();
            if (seleccionados.Count == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.NoSeleccionadoNingunTrabajador);
                return;
            }

            // Safe() is applied to the folder before the existence check. A missing folder stops
            // the save, and the message shows the DirectorioFicherosCra label.
            if (!Directory.Exists(autorizado.DirectorioFicherosCra.Safe()))
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.DirectorioFicherosCra);
                return;
            }

            RunWithLoading(() =>
            {
                // The WinSuit version is read from the sender's SILTRA installation folder and
                // passed to the calculation.
                string version = new WinSuitHelper().GetWinSuitVersion(autorizado.DirectorioInstalacionSiltra);
                // Replaces any earlier result, so Lineas now shows this run's lines.
                this.resultado = this.ficheroCRAService.CalculateFicheroCRA(seleccionados, this.Periodo, this.TipoActuacion, version, autorizado);
            });
            this.NotifyOfPropertyChange(() => this.Lineas);

            string path = this.resultado.Fichero.Ruta;
            // Success is judged by whether a file exists at the path the result reports.
            if (File.Exists(path))
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, string.Format(Labels.FicheroGeneradoEn, Path.GetFileName(path), Path.GetDirectoryName(path)));
                // Launches the SILTRA application only after the file was found.
                this.EjecutarSiltraApp();
            }
            else
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.FicheroNoCreado);
            }
        }
    }
}
