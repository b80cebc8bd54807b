/*
 * Adds the bases-specific filters and the worker list to the inherited request-file screen, which
 * provides the sender id, the period, Empresas, EmpresasFiltradas and SolicitudRecepcionRNT.
 * ActualizarLista asks the bases service for companies, workers and per-state counts in one call,
 * then loads the workers' CCC codes. Changing Liquidacion or Regimen refills the lists, while
 * IndicadorRectificacion only reaches the generated file. SelectAllPulsado keeps worker ticks and
 * counts in step with company ticks. Save generates the file through FicheroSiltraHelper,
 * refreshes the lists, and opens a result dialog.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra.FicherosSolicitud;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra
{
    /// <summary>
    /// Writes the contribution-bases file of the period's pending segments of the ticked companies
    /// and workers of the chosen sender into its SILTRA request folder, and shows the result.
    /// </summary>
    [AccessPermissionRestriction("AccesoGeneracionFicherosBases")]
    public class FicheroBasesViewModel : FicheroSolicitudViewModel<EmpresaBasesDto>
    {
        private readonly IFicheroBasesService service;
        /// <summary>
        /// Starts at L00yL13. Assigning the field skips the setter, so no list refresh happens
        /// here.
        /// </summary>
        private TipoLiquidacionFiltroEnum liquidacion = TipoLiquidacionFiltroEnum.L00yL13;
        private RegimenEnum? regimen;
        private bool indicadorRectificacion;
        private ObservableCollection<TrabajadorBasesDto> trabajadores;
        private Dictionary<EstadoTramo, int> contador;

        public FicheroBasesViewModel(IFicheroBasesService service)
            : base(service)
        {
            this.service = service;
            this.DisplayName = Labels.GeneracionFicheroBases;
            this.FechaInicio = System.DateTime.Today;
            this.FechaFin = System.DateTime.Today;
        }

        public TipoLiquidacionFiltroEnum Liquidacion
        {
            get { return this.liquidacion; }
            set
            {
                this.liquidacion = value;
                this.NotifyOfPropertyChange(() => this.Liquidacion);
                // Replaces Empresas, Trabajadores and Contador with fresh results from the
                // service.
                RunWithLoading(() => this.ActualizarLista());
            }
        }

        /// <summary>Lists only the centres of this regime; none lists them all.</summary>
        public RegimenEnum? Regimen
        {
            get { return this.regimen; }
            set
            {
                this.regimen = value;
                this.NotifyOfPropertyChange(() => this.Regimen);
                RunWithLoading(() => this.ActualizarLista());
            }
        }

        public bool IndicadorRectificacion
        {
            get { return this.indicadorRectificacion; }
            set
            {
                // Not used by the list query; it is only passed to GenerarFicheroBases in Save.
                this.indicadorRectificacion = value;
                this.NotifyOfPropertyChange(() => this.IndicadorRectificacion);
            }
        }

        public ObservableCollection<TrabajadorBasesDto> Trabajadores
        {
            get { return this.trabajadores; }
            set
            {
                this.trabajadores = value;
                this.NotifyOfPropertyChange(() => this.Trabajadores);
            }
        }

        /// <summary>The workers per segment state of the listed (or, once ticked, the ticked) companies.</summary>
        public Dictionary<EstadoTramo, int> Contador
        {
            get { return this.contador; }
            set
            {
                this.contador = value;
                this.NotifyOfPropertyChange(() => this.Contador);
            }
        }

        protected override void ActualizarLista()
        {
            // Called from the base constructors before this one has set the service.
            if (this.service != null && this.AutorizadoSistemaRedId != null)
            {
                ObservableCollection<EmpresaBasesDto> empresas;
                ObservableCollection<TrabajadorBasesDto> trabajadores;
                Dictionary<EstadoTramo, int> contador;
                // The five literal flags are fixed for this screen and passed by position. The
                // three out parameters return companies, workers and counts together.
                this.service.ObtenerEmpresasyTrabajadores(this.AutorizadoSistemaRedId.Value, this.FechaInicio, this.FechaFin, this.Liquidacion, this.Regimen,
                    false, true, false, false, false, out empresas, out trabajadores, out contador);
                // The workers' CCC codes are loaded for the same period before the collection is
                // published to the view.
                this.service.LoadCCCTrabajadores(trabajadores, this.FechaInicio, this.FechaFin);
                // A null result becomes an empty collection, so the grids and SelectAllPulsado can
                // always enumerate it.
                this.Empresas = empresas ?? new ObservableCollection<EmpresaBasesDto>();
                // The filtered list starts as the whole list, and Save writes the file from
                // EmpresasFiltradas.
                this.EmpresasFiltradas = this.Empresas;
                this.Trabajadores = trabajadores ?? new ObservableCollection<TrabajadorBasesDto>();
                this.Contador = contador;
            }
        }

        public override void SelectAllPulsado()
        {
            // The ticked companies' workers are ticked with them, and the count follows them.
            foreach (var trabajador in this.Trabajadores ?? new ObservableCollection<TrabajadorBasesDto>())
            {
                // A worker is ticked exactly when its company is ticked, overriding any tick made
                // by hand. With company 1 ticked and company 2 not, worker A of company 1 is
                // ticked and worker B of company 2 is unticked.
                trabajador.Seleccionado = this.Empresas.Any(e => e.Id == trabajador.IdEmpresa && e.Seleccionado);
            }

            // The service recounts for the ticked companies only. With no sender, 0 is passed as
            // the id.
            this.Contador = this.service.GetContador(this.Empresas.Where(e => e.Seleccionado).Select(e => e.Id).ToList(), this.AutorizadoSistemaRedId ?? 0,
                this.FechaInicio, this.FechaFin, this.Liquidacion, this.Regimen);
        }

        public override void Save()
        {
            // With no sender or no ticked company, nothing is written and no message is shown.
            if (this.AutorizadoSistemaRedId == null || !this.HayEmpresasSeleccionadas())
            {
                return;
            }

            string filePath = null;
            RunWithLoading(() =>
            {
                var helper = new FicheroSiltraHelper(this.service);
                filePath = helper.GenerarFicheroBases(this.AutorizadoSistemaRedId.Value, this.FechaInicio, this.FechaFin, this.Liquidacion, this.IndicadorRectificacion,
                    this.SolicitudRecepcionRNT, false, null, this.EmpresasFiltradas, this.Trabajadores, null, false);
                // The lists are refreshed inside the same loading block after generation, so they
                // show the segments as the service now reports them.
                this.ActualizarLista();
            });

            // A null path from the helper means no file was created.
            if (filePath == null)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.FicheroNoCreado);
                return;
            }

            // The modal result dialog gets the service, the message with the path appended, the
            // path itself and the sender id.
            ContainerBootstrapper.Resolve<IWindowManager>().ShowDialog(
                new ResultadoFicheroBasesViewModel(this.service, Labels.SeHaCreadoFichero + filePath, filePath, this.AutorizadoSistemaRedId));
        }
    }
}
