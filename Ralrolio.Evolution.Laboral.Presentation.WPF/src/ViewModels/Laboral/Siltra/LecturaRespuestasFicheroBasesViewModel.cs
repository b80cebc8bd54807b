/*
 * Lists Siltra response files for a chosen month and shows the companies inside the selected one.
 * The base class supplies the directory file list and the selection hooks. This class narrows that
 * list by period, state and type whenever any of those filters changes, reloading the visible
 * `Ficheros` collection. Choosing a file loads its companies from the service, marks the file as
 * read and fills in missing company names. Double-click or Enter on a grid opens a detail screen
 * for the file, and there are also video tutorial entries and printing of the companies grid.
 */
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Recibidos;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Siltra;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Siltra;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using DevExpress.Xpf.Core;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using DevExpress.Xpf.Grid;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra.LecturaFicheros;
using System.Windows.Input;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Views;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.VideoTutorial;
using DevExpress.Xpf.Bars;
using Ralrolio.Core.Presentation.Restricters;
using System.Collections;
using Ralrolio.Core.Presentation.Menu;
using Ralrolio.Core.Domain.Entities;
using Unity;
using GridView = Ralrolio.Core.Presentation.Views.Controls.GridView;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra
{
    [AccessPermissionRestriction("AccesoLecturaRespuestaFicherosBases")]
    public class LecturaRespuestasFicheroBasesViewModel : LecturaFicheroSiltraViewModel<FicheroRespuestaDto>,
        IPermissionRestriction
    {
        #region Propiedades

        private ILecturaRespuestasFicheroBasesService service;

        /// <summary>
        /// Changing the period through the setter re-filters the file list at once; the constructor
        /// writes the field directly so no filtering runs before the list exists.
        /// </summary>
        private DateTime fechaPeriodo;
        public DateTime FechaPeriodo
        {
            get
            {
                return fechaPeriodo;
            }
            set
            {
                if (fechaPeriodo != value)
                {
                    fechaPeriodo = value;
                    NotifyOfPropertyChange("FechaPeriodo");

                    ActualizarLista();
                }
            }
        }

        private Dictionary<EstadoFicherosRespuestaMostrar, string> estadosFicherosRespuestaMostrar;
        public Dictionary<EstadoFicherosRespuestaMostrar, string> EstadosFicherosRespuestaMostrar
        {
            get
            {
                return estadosFicherosRespuestaMostrar;
            }
        }

        private EstadoFicherosRespuestaMostrar estadoFicherosRespuestaMostrar = EstadoFicherosRespuestaMostrar.Todos;
        public EstadoFicherosRespuestaMostrar EstadoFicherosRespuestaMostrar
        {
            get
            {
                return estadoFicherosRespuestaMostrar;
            }
            set
            {
                if (estadoFicherosRespuestaMostrar != value)
                {
                    estadoFicherosRespuestaMostrar = value;
                    NotifyOfPropertyChange("EstadoFicherosRespuestaMostrar");

                    ActualizarLista();
                }
            }
        }

        private Dictionary<TipoFicherosRespuestaMostrar, string> tiposFicherosRespuestaMostrar;
        public Dictionary<TipoFicherosRespuestaMostrar, string> TiposFicherosRespuestaMostrar
        {
            get
            {
                return tiposFicherosRespuestaMostrar;
            }
        }

        /// <summary>
        /// Not set explicitly, so it starts at the enum's default value.
        /// </summary>
        private TipoFicherosRespuestaMostrar tipoFicherosRespuestaMostrar;
        public TipoFicherosRespuestaMostrar TipoFicherosRespuestaMostrar
        {
            get
            {
                return tipoFicherosRespuestaMostrar;
            }
            set
            {
                if (tipoFicherosRespuestaMostrar != value)
                {
                    tipoFicherosRespuestaMostrar = value;
                    NotifyOfPropertyChange("TipoFicherosRespuestaMostrar");

                    ActualizarLista();
                }
            }
        }

        public string FicherosRespuestaMostrarLabel
        {
            get
            {
                // The label key depends on the state filter, and the count is appended only when
                // the list exists, e.g. five files give the translated text followed by " (5)".
                return ResourceProviderFactory.TranslateLabel(EstadoFicherosRespuestaMostrar == EstadoFicherosRespuestaMostrar.Todos ? "FicherosRespuestasLeidosPendientes" : "FicherosRespuestasPendiente") + (Ficheros != null ? " (" + Ficheros.Count + ")" : "");
            }
        }

        public string EmpresasFicheroRespuestaLabel
        {
            get
            {
                // Same pattern as the files label: translated text plus the company count when the
                // collection is not null.
                return ResourceProviderFactory.TranslateLabel("EmpresasIncluidasFicheroRespuestas") + (EmpresasFicheroRespuesta != null ? " (" + EmpresasFicheroRespuesta.Count + ")" : "");
            }
        }

        private ObservableCollection<FicheroRespuestaEmpresaDto> empresasFicheroRespuesta;
        public ObservableCollection<FicheroRespuestaEmpresaDto> EmpresasFicheroRespuesta
        {
            get
            {
                return empresasFicheroRespuesta;
            }
            set
            {
                if (empresasFicheroRespuesta != value)
                {
                    empresasFicheroRespuesta = value;
                    NotifyOfPropertyChange("EmpresasFicheroRespuesta");
                }
            }
        }

        private FicheroRespuestaEmpresaDto empresaFicheroRespuesta;
        public FicheroRespuestaEmpresaDto EmpresaFicheroRespuesta
        {
            get
            {
                return empresaFicheroRespuesta;
            }
            set
            {
                if (empresaFicheroRespuesta != value)
                {
                    empresaFicheroRespuesta = value;
                    NotifyOfPropertyChange("EmpresaFicheroRespuesta");
                }
            }
        }

        /// <summary>
        /// Returns `Visible` both when the list is null and when it has no items.
        /// </summary>
        public Visibility EsListaFicherosVacio
        {
            get
            {
                if (Ficheros != null && Ficheros.Count > 0)
                    return Visibility.Hidden;
                else
                    return Visibility.Visible;
            }
        }
        #endregion

        /// <summary>
        /// Overrides the base hook with the fixed value "Respuesta".
        /// </summary>
        protected override string GetStartElementName()
        {
            return "Respuesta";
        }

        /// <summary>
        /// Order matters: the helper is built from `LecturaFicheroSiltraService` and
        /// `FicheroBaseService`, inherited members read after the base constructor has run. The
        /// period defaults to the previous month. The two dictionary loads are `async void`, so the
        /// constructor returns before they are filled and the combo sources are notified later.
        /// </summary>
        public LecturaRespuestasFicheroBasesViewModel(ILecturaRespuestasFicheroBasesService service)
            : base(service)
        {
            this.service = service;

            LecturaFicheroHelper = new LecturaRespuestasFicheroBasesHelper(LecturaFicheroSiltraService, FicheroBaseService);

            fechaPeriodo = DateTime.Today.AddMonths(-1);
            NotifyOfPropertyChange(() => FechaPeriodo);

            LoadEstadosFicherosRespuestaMostrar();
            LoadTiposFicherosRespuestaMostrar();

            InitializeVideoItems();
        }

        /// <summary>
        /// A new directory listing is simply re-filtered with the current period, state and type.
        /// </summary>
        protected override void CambiaFicherosDirectorio()
        {
            ActualizarLista();
        }

        /// <summary>
        /// With no directory list the visible list is cleared. Otherwise it is rebuilt under a full
        /// loading lock. The selection is dropped when its file path is not in the new list. The
        /// empty-list visibility is notified only in that branch, but the count label is refreshed
        /// either way.
        /// </summary>
        protected override void ActualizarLista()
        {
            if (FicherosDirectorio == null)
            {
                Ficheros = null;
            }
            else
            {
                Ficheros = RunWithLoading(() => { return FicherosDirectorioFiltrado(); }, SplashScreenLock.Full);

                if (FicheroSeleccionado != null && Ficheros.Where(f => f.Fichero.Equals(FicheroSeleccionado.Fichero)).FirstOrDefault() == null)
                    FicheroSeleccionado = null;

                NotifyOfPropertyChange(() => EsListaFicherosVacio);
            }
            NotifyOfPropertyChange(() => FicherosRespuestaMostrarLabel);
        }

        private ObservableCollection<FicheroRespuestaDto> FicherosDirectorioFiltrado()
        {
            return new ObservableCollection<FicheroRespuestaDto>(FicherosDirectorio.Where(x =>
                    ((x.PeriodoDesdeAnyo <= FechaPeriodo.Year &&
                     (x.PeriodoDesdeAnyo != FechaPeriodo.Year || x.PeriodoDesdeMes <= FechaPeriodo.Month)) &&
                     (x.PeriodoHastaAnyo >= FechaPeriodo.Year &&
                      (x.PeriodoHastaAnyo != FechaPeriodo.Year || x.PeriodoHastaMes >= FechaPeriodo.Month)) &&
                    (EstadoFicherosRespuestaMostrar == EstadoFicherosRespuestaMostrar.Todos || x.Estado == EstadoFicheroRespuesta.Pendiente) &&
                    (TipoFicherosRespuestaMostrar == TipoFicherosRespuestaMostrar.Todos || x.Tipo == TipoFicherosRespuestaMostrar)) ||
                    ((x.FechaControl == FechaPeriodo.ToString("MM/yyyy") || (x.FechaRecaudacion != null && Convert.ToDateTime(x.FechaRecaudacion).AddMonths(-1).ToString("MM/yyyy") == FechaPeriodo.ToString("MM/yyyy"))) &&
                    (EstadoFicherosRespuestaMostrar == EstadoFicherosRespuestaMostrar.Todos || x.Estado == EstadoFicheroRespuesta.Pendiente) &&
                    (TipoFicherosRespuestaMostrar == TipoFicherosRespuestaMostrar.Todos || x.Tipo == TipoFicherosRespuestaMostrar))
                    ));
        }

        /// <summary>
        /// Runs when the selection changes. The companies are queried with the authorised user id,
        /// the full file path and the current period, so changing the period alone does not reload
        /// them.
        /// </summary>
        protected override void CambiaFicheroSeleccionado()
        {
            if (FicheroSeleccionado != null)
            {
                EmpresasFicheroRespuesta = service.ObtenerEmpresas(AutorizadoSistemaRedId, FicheroSeleccionado.Fichero, FechaPeriodo);
                // Marks the file by name only, without its directory. The local read time is set
                // only when this call records the reading.
                if (service.MarcarFicheroComoLeido(Path.GetFileName(FicheroSeleccionado.Fichero)))
                    FicheroSeleccionado.FechaHoraLectura = DateTime.Now;

                // Only entries that have a CCC but no company name are looked up, with one service
                // call per such entry.
                foreach (var empresasFicheroRespuestaDto in this.EmpresasFicheroRespuesta)
                {
                    if (!String.IsNullOrEmpty(empresasFicheroRespuestaDto.Ccc) && String.IsNullOrEmpty(empresasFicheroRespuestaDto.Empresa))
                        empresasFicheroRespuestaDto.Empresa = this.service.ObtenerNombreEmpresaPorCCC(empresasFicheroRespuestaDto.Ccc);
                }
            }
            else
                EmpresasFicheroRespuesta = null;

            // The label count follows the new collection, including the cleared case.
            NotifyOfPropertyChange(() => EmpresasFicheroRespuestaLabel);
        }

        /// <summary>
        /// Fire-and-forget wrapper so the constructor can start the load without awaiting it.
        /// </summary>
        private async void LoadEstadosFicherosRespuestaMostrar()
        {
            await InternalEstadosFicherosRespuestaMostrar();
        }

        /// <summary>
        /// The dictionary is built on a pool thread and only when still null, so later calls do
        /// nothing. Each label is translated from the prefix plus the enum member name, e.g. the
        /// key "EstadoFicherosRespuestaMostrarTodos". The change notification runs after the await,
        /// back on the captured context.
        /// </summary>
        private async System.Threading.Tasks.Task InternalEstadosFicherosRespuestaMostrar()
        {
            await System.Threading.Tasks.Task.Run(() =>
            {
                if (estadosFicherosRespuestaMostrar == null)
                {
                    var estados = new Dictionary<EstadoFicherosRespuestaMostrar, string>();

                    foreach (EstadoFicherosRespuestaMostrar item in Enum.GetValues(typeof(EstadoFicherosRespuestaMostrar)).Cast<EstadoFicherosRespuestaMostrar>())
                    {
                        estados.Add(item, ResourceProviderFactory.TranslateLabel("EstadoFicherosRespuestaMostrar" + item.ToString()));
                    }

                    estadosFicherosRespuestaMostrar = estados;
                }
            });
            NotifyOfPropertyChange(() => EstadosFicherosRespuestaMostrar);
        }

        private async void LoadTiposFicherosRespuestaMostrar()
        {
            await InternalTiposFicherosRespuestaMostrar();
        }

        /// <summary>
        /// Same one-time, off-thread build as the states dictionary, using the
        /// "TipoFicherosRespuestaMostrar" key prefix.
        /// </summary>
        private async System.Threading.Tasks.Task InternalTiposFicherosRespuestaMostrar()
        {
            await System.Threading.Tasks.Task.Run(() =>
            {
                if (tiposFicherosRespuestaMostrar == null)
                {
                    var tipos = new Dictionary<TipoFicherosRespuestaMostrar, string>();

                    foreach (TipoFicherosRespuestaMostrar item in Enum.GetValues(typeof(TipoFicherosRespuestaMostrar)).Cast<TipoFicherosRespuestaMostrar>())
                    {
                        tipos.Add(item, ResourceProviderFactory.TranslateLabel("TipoFicherosRespuestaMostrar" + item.ToString()));
                    }

                    tiposFicherosRespuestaMostrar = tipos;
                }
            });
            NotifyOfPropertyChange(() => TiposFicherosRespuestaMostrar);
        }

        /// <summary>
        /// Double-click and Enter both open the detail screen, passing the event source so
        /// `AbrirDetalle` can tell which grid raised it.
        /// </summary>
        public void MouseDoubleClick(MouseButtonEventArgs e)
        {
            AbrirDetalle(e.Source);
        }

        public void PreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                AbrirDetalle(e.Source);
            }
        }

        /// <summary>
        /// Does nothing unless all of these hold: the source is exactly the core `GridView` type (a
        /// subclass fails the `GetType` test), an authorised user id is set, a file is selected and
        /// the grid has a control.
        /// </summary>
        private void AbrirDetalle(object source)
        {
            if (source != null)
            {
                if (source.GetType() == typeof(GridView))
                {
                    if (AutorizadoSistemaRedId.HasValue)
                    {
                        if (FicheroSeleccionado != null)
                        {
                            GridView gridView = (GridView)source;
                            if (gridView.GridControl != null)
                            {
                                var ficheroSeleccionado = FicheroSeleccionado.Fichero;
                                string existeCcc = null;
                                // Only the grid named "Empresas" passes a CCC, taken from its
                                // selected company row; from any other grid the detail reads the
                                // file with a null CCC.
                                if (gridView.Name == "Empresas")
                                    if (gridView.GridControl.SelectedItem !=  null &&
                                        gridView.GridControl.SelectedItem.GetType() == typeof(FicheroRespuestaEmpresaDto))
                                    {
                                        existeCcc = (gridView.GridControl.SelectedItem as FicheroRespuestaEmpresaDto).Ccc;
                                    }

                                // `FirstOrDefault` yields null when the selected id is not in
                                // `AutorizadosSistemaRed`, and that null is passed on to the
                                // detail.
                                var vm = ContainerBootstrapper.Container.Resolve<ILecturaRespuestasFicheroBasesDetalleViewModel>();
                                vm.LeerFichero(AutorizadosSistemaRed.FirstOrDefault(x => x.Id == AutorizadoSistemaRedId.Value), ficheroSeleccionado, existeCcc);

                                // Any open screen with the same key is closed before the new one
                                // is activated, so an older detail screen with that key does not
                                // remain open alongside the new one.
                                IScreen screen = this.Conductor.GetScreenByKey(((LecturaRespuestasFicheroBasesDetalleViewModel)vm).ScreenKey);
                                if (screen != null)
                                    ((IClose)screen).TryClose();

                                ((LecturaRespuestasFicheroBasesDetalleViewModel)vm).SetCloseAction(this.Conductor.CloseAction);
                                this.Conductor.ActivateItem(vm);
                            }
                        }
                    }
                }
            }
        }

        #region Tutorial en Video

        /// <summary>
        /// Entries of the tutorial menu; `Video` uses only the first one.
        /// </summary>
        private IList<ContextMenuOption> videoItems;
        public IList<ContextMenuOption> VideoItems
        {
            get
            {
                return videoItems;
            }
            set
            {
                if (videoItems != value)
                {
                    videoItems = value;
                    NotifyOfPropertyChange("VideoItems");
                }
            }
        }

        /// <summary>
        /// A single entry whose translated title also selects the tutorial to open.
        /// </summary>
        private void InitializeVideoItems()
        {
            VideoItems = new List<ContextMenuOption>()
            {
                new ContextMenuOption() { Title = ResourceProviderFactory.TranslateLabel("LecturaDeFicheroDeRespuesta") }
            };
        }

        /// <summary>
        /// Opens the first entry's tutorial; with a null or empty list nothing happens.
        /// </summary>
        public void Video()
        {
            if (VideoItems != null && VideoItems.Count > 0)
            {
                OpenVideoTutorial(VideoItems.First().Title);
            }
        }

        /// <summary>
        /// The parameter must be a popup whose content is a `ListView` with a selected
        /// `ContextMenuOption` that has a title; any other input is ignored. The selection is
        /// cleared after opening, so the list shows no chosen item afterwards.
        /// </summary>
        public void VideoItem(Object o)
        {
            if (o != null && o as PopupControlContainer != null && (o as PopupControlContainer).Content != null && (o as PopupControlContainer).Content as ListView != null &&
                ((o as PopupControlContainer).Content as ListView).SelectedItem != null)
            {
                var selectedItem = ((o as PopupControlContainer).Content as ListView).SelectedItem as ContextMenuOption;
                if (selectedItem != null && !string.IsNullOrEmpty(selectedItem.Title))
                {
                    OpenVideoTutorial(selectedItem.Title);

                    ((o as PopupControlContainer).Content as ListView).SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Reuses the screen registered under "VideoTutorialViewModel" if there is one, otherwise
        /// resolves a new one by type name. Either way the title is set before `AbrirLink`. If the
        /// existing screen is not a `VideoTutorialViewModel`, nothing is opened.
        /// </summary>
        public void OpenVideoTutorial(string title)
        {
            VideoTutorialViewModel viewModel = null;
            IScreen screen = Conductor.GetScreenByKey("VideoTutorialViewModel");
            if (screen == null)
            {
                viewModel = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(VideoTutorialViewModel).Name) as VideoTutorialViewModel;
                viewModel.DisplayName = title;

                viewModel.AbrirLink();
            }
            else
            {
                viewModel = screen as VideoTutorialViewModel;
                if (viewModel != null)
                {
                    viewModel.DisplayName = title;

                    viewModel.AbrirLink();
                }
            }
        }
        #endregion Tutorial en Video

        #region Métodos

        /// <summary>
        /// Prints the table view of the view's `Empresas` grid through the base overload, i.e. the
        /// companies of the selected file rather than the file list.
        /// </summary>
        public override void Print()
        {
            var view = this.GetView() as LecturaRespuestasFicheroBasesView;
            base.Print(view.Empresas.GridPropertyView as TableView);
        }

        #endregion
    }
}
