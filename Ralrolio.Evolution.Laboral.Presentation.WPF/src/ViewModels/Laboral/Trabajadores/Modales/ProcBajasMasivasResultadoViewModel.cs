/*
 * Records a termination for each worker in a list and shows, in a grid, the warnings the service
 * returns for each one. The constructor stores the workers, the termination data and date, the
 * conductor and the close action, and then starts the work on a background task. While the task
 * runs, the grid panel is hidden and Texto names the worker being processed. Each service reply is
 * split into lines, giving one grid row per line. From a selected row, OpenTrabajador opens that
 * worker's edit screen in the conductor, reusing an edit screen that is already open.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Error;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Modales;
using Caliburn.Micro;
using Unity;
using Unity.Resolution;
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

    public class ProcBajasMasivasResultadoViewModel : DXDockingScreen, IProcBajasMasivasResultadoViewModel
    {
        private TrabajadorListadoDto selectedTrabajador;
        private string texto;
        private Visibility generalPanelVisibility;
        private Visibility textoVisibility;
        private bool loadingIndicatorVisible;

        #region Properties

        /// <summary>
        /// Row picked in the result grid; OpenTrabajador reads its Id.
        /// </summary>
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
        /// One row per warning line. As an auto-property, assigning a new collection raises no
        /// change notice, so the view learns of a new collection only through the explicit
        /// NotifyOfPropertyChange calls.
        /// </summary>
        public ObservableCollection<TrabajadorListadoDto> Resultado { get; set; }

        IList<TrabajadorListadoDto> Trabajadores { get; set; }

        ITrabajadorService TrabajadorService { get; set; }

        #endregion

        #region Constructors
        public ProcBajasMasivasResultadoViewModel(ITrabajadorService trabajadorService, IList<TrabajadorListadoDto> trabajadores, DatosBajaDto datosBaja, DateTime fechaBaja, 
            DevExpressConductorOneActive<IScreen> conductor, Action<IScreen> closeAction, bool parametro05)
            : base()
        {         
            DisplayName = Labels.Resultado;
            // Raised before the run starts, while Resultado is still null.
            NotifyOfPropertyChange(() => Resultado);
            Trabajadores = trabajadores;
            TrabajadorService = trabajadorService;
            FechaBaja = fechaBaja;
            Baja = datosBaja;
            MyConductor = conductor;
            MyCloseAction = closeAction;
            Parametro05 = parametro05;

            // Starts the background run last, because the task reads Trabajadores, FechaBaja and
            // Baja, which must already be set.
            GuardarBajas();
        }
        
        private DevExpressConductorOneActive<IScreen> MyConductor { get; set; }
        public bool Parametro05 { get; set; }
        private Action<IScreen> MyCloseAction { get; set; }
        private DatosBajaDto Baja { get; set; }
        private DateTime FechaBaja { get; set; }
        public string Texto
        {
            get { return texto; }
            set
            {
                texto = value;
                NotifyOfPropertyChange(() => Texto);
            }
        }

        /// <summary>
        /// Setting the panel also assigns TextoVisibility, so that property raises its own change
        /// notice and the progress text stays in step with the panel.
        /// </summary>
        public Visibility GeneralPanelVisibility
        {
            get
            {
                return generalPanelVisibility;
            }
            set
            {
                generalPanelVisibility = value;
                TextoVisibility = value;
                NotifyOfPropertyChange(() => GeneralPanelVisibility);
            }
        }
        public Visibility TextoVisibility
        {
            // Computed from the panel, not from textoVisibility. A Hidden or Collapsed panel gives
            // Visible and a Visible panel gives Collapsed, so exactly one of grid and progress
            // text is shown.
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
        private void GuardarBajas()
        {
            // The task is not awaited. The constructor returns while the terminations are still
            // being written. A failure stops the run: the error is logged and shown, and Texto
            // keeps the worker the run stopped at.
            Task.Run(() => RunGuardarBajas()).ContinueWith(t =>
            {
                LoadingIndicatorVisible = false;
                // t.Exception is an AggregateException; GetBaseException unwraps it to the
                // exception the run threw. The panel is left hidden, so the progress text stays on
                // screen.
                ErrorHandler.HandleError(t.Exception.GetBaseException().Message, t.Exception.GetBaseException(), true);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }
        private void RunGuardarBajas()
        {
            // The indicator is turned on and the panel hidden before the loop, so the progress
            // text is what the user sees while workers are processed.
            LoadingIndicatorVisible = true;
            GeneralPanelVisibility = Visibility.Hidden;

            // A fresh collection on each run. Rows are added to it before the view is told about
            // it by the notify after the loop.
            Resultado = new ObservableCollection<TrabajadorListadoDto>();

            foreach (TrabajadorListadoDto trabajador in Trabajadores)
            {
                Texto = string.Format("{0} {1} - {2} {3}", trabajador.CodigoEmpresa, trabajador.NombreEmpresa, trabajador.CodigoTrabajador, trabajador.NombreTrabajador);

                // The service call is synchronous, so workers are handled one after another.
                // Splitting on '\n' turns the reply into lines: "A\nB" gives two rows for this
                // worker, and an empty reply gives one row with an empty Aviso.
                string[] avisos = TrabajadorService.ModificarBaja(trabajador.Id, FechaBaja, Baja).Split('\n');
                foreach (var aviso in avisos)
                {
                    // Each row copies the worker's identity fields, so OpenTrabajador can find the
                    // worker by Id from any of that worker's rows.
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

            // Publishes the filled collection to the view, then shows the grid again, which also
            // hides the progress text.
            NotifyOfPropertyChange(() => Resultado);
            LoadingIndicatorVisible = false;
            GeneralPanelVisibility = Visibility.Visible;
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Does nothing without a selection. Otherwise it loads the full worker by the row's Id and
        /// either switches an open edit screen to that worker or opens a new edit screen.
        /// </summary>
        public void OpenTrabajador()
        {
            if (SelectedTrabajador == null)
                return;         

            TrabajadorDto trabDto = TrabajadorService.GetById(SelectedTrabajador.Id);

            // Looks up an edit screen already open in the conductor under this key.
            var scr = MyConductor.GetScreenByKey("EditTrabajadorViewModel");
            if (scr != null)
            {
                ChangeSelectedItem(scr, trabDto);
            }
            else
            {
                OpenEditViewModel(trabDto);
            }            
        }
        private void ChangeSelectedItem(IScreen dxScreen, TrabajadorDto detailDto)
        {
            // The screen under that key must be an EditTrabajadorViewModel; any other type throws
            // with a translated message.
            if (!(dxScreen is EditTrabajadorViewModel editViewModel))
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ViewModelNoCorrecto"));
            }
            MyConductor.ActivateItem(editViewModel);

            // Pregunta si desea guardar la entidad que está en edición
            if (editViewModel.SelectedItem != null && editViewModel.SelectedItem.HasChangesWithAggregates && !editViewModel.AskCancelChanges())
            {
                return;
            }

            // Reached when nothing is being edited, when the edited item has no pending changes,
            // or when AskCancelChanges returned true. In the remaining case the item being edited
            // is kept.
            editViewModel.SelectedItem = detailDto;
        }
        private void OpenEditViewModel(TrabajadorDto detailDto)
        {
            EditTrabajadorViewModel editViewModel = ResolveEditViewModel(detailDto);
            // The new screen gets the same close action that this view model was given.
            editViewModel.SetCloseAction(MyCloseAction);
            MyConductor.ActivateItem(editViewModel);
        }
        protected EditTrabajadorViewModel ResolveEditViewModel(TrabajadorDto detailDto)
        {
            // Resolves the DXDockingScreen registration named after the type and overrides its
            // constructor parameter currentItem with the loaded worker. The as cast yields null if
            // that registration is of another type.
            return ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(EditTrabajadorViewModel).Name,
                        new ParameterOverride("currentItem", detailDto)) as EditTrabajadorViewModel;
        }
        #endregion                
    }

    #endregion

}
