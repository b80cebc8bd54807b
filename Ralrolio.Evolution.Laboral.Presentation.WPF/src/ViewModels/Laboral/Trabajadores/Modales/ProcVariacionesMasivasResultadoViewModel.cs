/*
 * Applies the same set of variations to each worker in a list and shows, in a grid, the warnings
 * the service returns for each worker. Construction stores the workers, the variations, the
 * conductor and the close action, then starts a background task that calls the service once per
 * worker. While it runs, Texto shows the worker in progress and the grid panel is hidden. Each
 * reply is split into lines, and each line becomes its own row carrying the worker's identity. A
 * worker from a selected row can be opened through PantallaTrabajadorHelper.
 */
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Error;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Modales;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Modales
{    
    #region Contracts

    #endregion

    #region ViewModel

    public class ProcVariacionesMasivasResultadoViewModel : DXDockingScreen, IProcVariacionesMasivasResultadoViewModel
    {
        private TrabajadorListadoDto selectedTrabajador;
        private string texto;
        private Visibility generalPanelVisibility;
        private Visibility textoVisibility;
        private bool loadingIndicatorVisible;

        #region Properties

        public TrabajadorListadoDto SelectedTrabajador
        {
            get { return selectedTrabajador; }
            set
            {
                selectedTrabajador = value;
                NotifyOfPropertyChange(() => SelectedTrabajador);
            }
        }
        /// <summary>
        /// One row per warning line. Assigning a new collection raises no notice by itself, so the
        /// run notifies explicitly once the collection is filled.
        /// </summary>
        public ObservableCollection<TrabajadorListadoDto> Resultado { get; set; }

        private IList<TrabajadorListadoDto> Trabajadores { get; set; }
        private ITrabajadorService TrabajadorService { get; set; }
        /// <summary>
        /// The same variation list is passed to the service for every worker.
        /// </summary>
        private ObservableCollection<VariacionBaseDto> Variaciones { get; set; }

        #endregion

        #region Constructors
        public ProcVariacionesMasivasResultadoViewModel(ITrabajadorService trabajadorService, IList<TrabajadorListadoDto> trabajadores, ObservableCollection<VariacionBaseDto> variaciones,
            DevExpressConductorOneActive<IScreen> conductor, Action<IScreen> closeAction)            
            : base()
        {         
            DisplayName = Labels.Resultado;
            // Raised while Resultado is still null; the filled collection is announced at the end
            // of the run.
            NotifyOfPropertyChange(() => Resultado);
            Trabajadores = trabajadores;
            TrabajadorService = trabajadorService;
            Variaciones = variaciones;
            MyConductor = conductor;
            MyCloseAction = closeAction;

            // Starts the run after every field it reads has been set.
            GuardarVariaciones();
        }        
        
        private DevExpressConductorOneActive<IScreen> MyConductor { get; set; }
        public bool Parametro05 { get; set; }
        private Action<IScreen> MyCloseAction { get; set; }

        public string Texto
        {
            get { return texto; }
            set
            {
                texto = value;
                NotifyOfPropertyChange(() => Texto);
            }
        }

        public Visibility GeneralPanelVisibility
        {
            get
            {
                return generalPanelVisibility;
            }
            set
            {
                generalPanelVisibility = value;
                // Also assigns TextoVisibility so that it raises its change notice; the progress
                // text shows only while this panel is hidden or collapsed.
                TextoVisibility = value;
                NotifyOfPropertyChange(() => GeneralPanelVisibility);
            }
        }
        public Visibility TextoVisibility
        {
            // Derived from the panel: Hidden or Collapsed gives Visible, and Visible gives
            // Collapsed.
            get { return generalPanelVisibility == System.Windows.Visibility.Collapsed || generalPanelVisibility == System.Windows.Visibility.Hidden ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
            set
            {
                textoVisibility = value;
                NotifyOfPropertyChange(() => TextoVisibility);
            }
        }

        // -------------------------------- PropertiesViewModel ------------------------------------------
        public bool LoadingIndicatorVisible
        {
            get { return loadingIndicatorVisible; }
            set
            {
                loadingIndicatorVisible = value;
                NotifyOfPropertyChange(() => LoadingIndicatorVisible);
            }
        }
        #endregion

        #region Private methods
        private void GuardarVariaciones()
        {
            // Not awaited, so the constructor returns while the variations are still being
            // generated. A failure stops the run: the error is logged and shown, and Texto keeps
            // the worker the run stopped at.
            Task.Run(() => RunGuardarVariaciones()).ContinueWith(t =>
            {
                // Only the indicator is reset. The panel stays hidden, so the last progress text
                // stays on screen.
                LoadingIndicatorVisible = false;
                ErrorHandler.HandleError(t.Exception.GetBaseException().Message, t.Exception.GetBaseException(), true);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }
        private void RunGuardarVariaciones()
        {
            // The indicator is turned on and the grid hidden before the loop, so the progress text
            // is what the user sees while workers are processed.
            LoadingIndicatorVisible = true;
            GeneralPanelVisibility = Visibility.Hidden;

            // A fresh collection is filled before the view is told about it after the loop.
            Resultado = new ObservableCollection<TrabajadorListadoDto>();

            foreach (TrabajadorListadoDto trabajador in Trabajadores)
            {
                Texto = string.Format("{0} {1} - {2} {3}", trabajador.CodigoEmpresa, trabajador.NombreEmpresa, trabajador.CodigoTrabajador, trabajador.NombreTrabajador);

                // Runs synchronously per worker. Splitting on '\n' turns the reply into lines, so
                // "A\nB" gives two rows and an empty reply gives one row with an empty Aviso.
                string[] avisos = TrabajadorService.GenerarVariacion(trabajador.Id, Variaciones, 0).Split('\n');
                foreach (var aviso in avisos)
                {
                    // Each row copies the worker's identity, so any of that worker's rows can be
                    // used to open the worker.
                    TrabajadorListadoDto trabajadorDto = new TrabajadorListadoDto();
                    trabajadorDto.Id = trabajador.Id;
                    trabajadorDto.CodigoEmpresa = trabajador.CodigoEmpresa;
                    trabajadorDto.NombreEmpresa = trabajador.NombreEmpresa;
                    trabajadorDto.CodigoTrabajador = trabajador.CodigoTrabajador;
                    trabajadorDto.NombreTrabajador = trabajador.NombreTrabajador;
                    trabajadorDto.Aviso = aviso;
                    Resultado.Add(trabajadorDto);
                }
            }

            // Publishes the filled collection, then shows the grid again, which also hides the
            // progress text.
            NotifyOfPropertyChange(() => Resultado);
            LoadingIndicatorVisible = false;
            GeneralPanelVisibility = Visibility.Visible;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Passes the current selection, which may be null, to the helper along with the service.
        /// </summary>
        public void OpenTrabajador()
        {
            PantallaTrabajadorHelper helper = new PantallaTrabajadorHelper(MyConductor, MyCloseAction);
            helper.OpenTrabajador(TrabajadorService, SelectedTrabajador);
        }
        #endregion                
    }

    #endregion
}
