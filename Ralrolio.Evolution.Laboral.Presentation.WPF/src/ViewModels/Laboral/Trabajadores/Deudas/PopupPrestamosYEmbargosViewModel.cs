/*
 * Backs the popup that lists a worker's PrestamoDto, EmbargoDto and AnticipoDto entries and shows
 * an editor for the selected one. The worker, bank accounts and agreement come in through the
 * constructor. Adding or removing entries edits Trabajador.Deudas in place. Changing
 * DeudaSeleccionada first puts a placeholder editor in DeudaViewModel. It then builds the
 * type-specific editor asynchronously from the Unity container and swaps it in when the watched
 * task completes. The popup closes with true or false, can export the view's grid to an Excel file
 * and opens video tutorials from a menu.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Menu;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.VideoTutorial;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Trabajadores.Deudas;

using Caliburn.Micro;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.XtraPrinting;

using Unity;
using Unity.Resolution;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Deudas
{
    public class PopupPrestamosYEmbargosViewModel : DXDockingScreen, IPopupPrestamosYEmbargos
    {
        #region Private Fields

        /// <summary>
        /// Editor shown for the selected entry; holds the placeholder from LimpiarInformacionDeuda
        /// until the typed editor is ready.
        /// </summary>
        private IDeudaViewModel deudaViewModel;
        private DeudaBaseDto deudaSeleccionada;
        private IList<ContextMenuOption> videoItems;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// CuentasBanco and Convenio are passed on to the PrestamoDto and EmbargoDto editors, and
        /// Trabajador to the AnticipoDto editor. The video menu is filled here, before any view
        /// binds to it.
        /// </summary>
        public PopupPrestamosYEmbargosViewModel(TrabajadorDeudasDto trabajador, IList<CuentaBancoDto> cuentasBanco, ConvenioEmpresaListDto convenio, IWindowManager windowManager)
        {
            Trabajador = trabajador;
            CuentasBanco = cuentasBanco;
            Convenio = convenio;
            WindowManager = windowManager;
            InitializeVideoItems();
        }

        #endregion Public Constructors

        #region Public Properties
        public IWindowManager WindowManager { get; set; }
        public ConvenioEmpresaListDto Convenio { get; set; }

        public TrabajadorDeudasDto Trabajador { get; set; }

        public IList<CuentaBancoDto> CuentasBanco { get; set; }

        public DeudaBaseDto DeudaSeleccionada
        {
            get
            {
                return deudaSeleccionada;
            }
            set
            {
                // Re-selecting the same instance does nothing, so its editor is not rebuilt. On a
                // change, the previous entry's editor is dropped before the field changes.
                if (value != deudaSeleccionada)
                {
                    LimpiarInformacionDeuda();
                    deudaSeleccionada = value;
                    // A null selection keeps the placeholder. Otherwise the typed editor is built
                    // in the background and applied by watcher_OnTaskCompleted.
                    if (deudaSeleccionada != null)
                    {
                        WatchTaskAsync<IDeudaViewModel> watcher = new WatchTaskAsync<IDeudaViewModel>(ObtenerModeloDeudaSeleccionada(deudaSeleccionada));
                        watcher.OnTaskCompleted += new WatchTaskAsync<IDeudaViewModel>.TaskCompleted(watcher_OnTaskCompleted);
                    }
                    NotifyOfPropertyChange(() => DeudaSeleccionada);
                }
            }
        }

        public IDeudaViewModel DeudaViewModel
        {
            get { return deudaViewModel; }
            set
            {
                deudaViewModel = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// True only when Trabajador and its Deudas are both set and the list has at least one
        /// entry; a null at either level counts as empty.
        /// </summary>
        public bool TieneDeudasInformadas
        {
            get
            {
                if (Trabajador == null)
                {
                    return false;
                }
                if (Trabajador.Deudas == null)
                {
                    return false;
                }
                if (Trabajador.Deudas.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Edits already live in the Trabajador.Deudas objects, so nothing is copied before
        /// closing.
        /// </summary>
        public void Guardar()
        {
            TryClose(true);
        }

        public void Cerrar()
        {
            TryClose(false);
        }

        /// <summary>
        /// Clearing the selection first drops the current editor and tells the view nothing is
        /// selected before the new entry joins the list. Selecting the entry afterwards starts
        /// loading its editor.
        /// </summary>
        public void AnyadirPrestamo()
        {
            DeudaSeleccionada = null;
            PrestamoDto prestamo = new PrestamoDto()
            {
                Descripcion = $"Prestamo",
                FechaInicio = DateTime.Now
            };
            AnyadirDeuda(prestamo);
            DeudaSeleccionada = prestamo;
        }

        /// <summary>
        /// Same sequence as AnyadirPrestamo, with FormaCalculo preset to SalarioBaseMasAntiguedad.
        /// </summary>
        public void AnyadirEmbargo()
        {
            DeudaSeleccionada = null;
            EmbargoDto embargoDto = new EmbargoDto()
            {
                Descripcion = $"Embargo",
                FechaInicio = DateTime.Now,
                FormaCalculo = FormaCalculoEmbargoEnum.SalarioBaseMasAntiguedad
            };
            AnyadirDeuda(embargoDto);
            DeudaSeleccionada = embargoDto;
        }

        public void AnyadirAnticipo()
        {
            DeudaSeleccionada = null;
            AnticipoDto anticipoDto = new AnticipoDto()
            {
                Descripcion = "Anticipos",
                FechaInicio = DateTime.Now,
            };
            AnyadirDeuda(anticipoDto);
            DeudaSeleccionada = anticipoDto;
        }

        /// <summary>
        /// With nothing selected, only the notification is sent.
        /// </summary>
        public void EliminarDeuda()
        {
            if (DeudaSeleccionada != null)
            {
                Trabajador.Deudas.Remove(DeudaSeleccionada);
            }
            NotifyOfPropertyChange(() => TieneDeudasInformadas);
        }

        /// <summary>
        /// The view can be the PopupPrestamosYEmbargosView itself or a DXWindow whose DataContext
        /// holds it. If neither yields a view with a ListaGrid, nothing is exported.
        /// </summary>
        public void ExportToExcel()
        {
            object containerView = GetView();
            var container = containerView as PopupPrestamosYEmbargosView;
            if (container == null && containerView is DXWindow dxContainer)
            {
                container = dxContainer.DataContext as PopupPrestamosYEmbargosView;
            }

            if (container != null && container.ListaGrid != null)
            {
                MemoryStream stream = new MemoryStream();
                XlsExportOptions options = new XlsExportOptions(TextExportMode.Text, false);

                container.ListaGrid.BestFitColumns();
                container.ListaGrid.ExportToXls(stream, options);

                // Spaces in the label become underscores, so a label "A B" gives the suggested
                // name "A_B.xls".
                string defaultName = $"{Labels.PrestamosEmbargosAnticipos.Replace(" ", "_")}.xls";
                ExcelManager.OpenExcel(stream, defaultName);
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Shared by the three Anyadir methods. It fails with a translated
        /// InvalidOperationException when there is no worker, and creates an empty
        /// ObservableCollection when Deudas is null.
        /// </summary>
        private void AnyadirDeuda(DeudaBaseDto deuda)
        {
            if (Trabajador == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("TrabajadorNoNull"));
            }
            if (Trabajador.Deudas == null)
            {
                Trabajador.Deudas = new System.Collections.ObjectModel.ObservableCollection<DeudaBaseDto>(new List<DeudaBaseDto>());
            }
            Trabajador.Deudas.Add(deuda);
            NotifyOfPropertyChange(() => TieneDeudasInformadas);
        }

        /// <summary>
        /// Editor registered as "DeudaNullViewModel", shown while nothing is selected or the real
        /// editor is still loading.
        /// </summary>
        private void LimpiarInformacionDeuda()
        {
            DeudaViewModel = ContainerBootstrapper.Container.Resolve<IDeudaViewModel>("DeudaNullViewModel");
        }

        /// <summary>
        /// A null result leaves the placeholder in place.
        /// </summary>
        private void watcher_OnTaskCompleted(IDeudaViewModel source, EventArgs e)
        {
            if (source != null)
            {
                DeudaViewModel = source;
            }
        }

        private async Task<IDeudaViewModel> ObtenerModeloDeudaSeleccionada(DeudaBaseDto deudaSeleccionada)
        {
            // Because of ConfigureAwait(false), the rest of the method need not return to the
            // caller's context, so container resolution may run on a pool thread.
            await Task.Delay(TimeSpan.FromMilliseconds(50)).ConfigureAwait(false);

            if (deudaSeleccionada is null)
            {
                throw new ArgumentNullException(nameof(deudaSeleccionada));
            }

            // Checks run in the order PrestamoDto, EmbargoDto, AnticipoDto. Each passes when the
            // entry's runtime type is that DTO type or one of its base types. Override names must
            // match the editor constructors' parameter names, as PrestamoViewModel's deudaDto,
            // cuentasBanco and convenio do; the container fills the remaining parameters.
            if (deudaSeleccionada.GetType().IsAssignableFrom(typeof(PrestamoDto)))
            {
                return ContainerBootstrapper.Container.Resolve<IDeudaViewModel>("PrestamoViewModel",
                    new[] {
                        new ParameterOverride("deudaDto", deudaSeleccionada),
                        new ParameterOverride("cuentasBanco",CuentasBanco),
                        new ParameterOverride("convenio",Convenio)
                    });
            }

            if (deudaSeleccionada.GetType().IsAssignableFrom(typeof(EmbargoDto)))
            {
                return ContainerBootstrapper.Container.Resolve<IDeudaViewModel>("EmbargoViewModel",
                    new[] {
                        new ParameterOverride("deudaDto", deudaSeleccionada),
                        new ParameterOverride("cuentasBanco",CuentasBanco),
                        new ParameterOverride("convenio",Convenio)
                    });
            }

            // The AnticipoDto editor takes the worker and the entry instead of bank accounts and
            // agreement.
            if (deudaSeleccionada.GetType().IsAssignableFrom(typeof(AnticipoDto)))
            {
                return ContainerBootstrapper.Container.Resolve<IDeudaViewModel>("AnticipoViewModel",
                    new[] {
                        new ParameterOverride("trabajador", Trabajador),
                        new ParameterOverride("deuda",deudaSeleccionada)
                    });
            }

            // Any other DeudaBaseDto type has no editor and fails with a translated message.
            throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoModeloModificarTipoDeuda"));
        }

        public IList<ContextMenuOption> VideoItems
        {
            get { return videoItems; }
            set
            {
                if (value != videoItems)
                {
                    videoItems = value;
                    NotifyOfPropertyChange(() => VideoItems);
                }
            }
        }

        /// <summary>
        /// One entry, whose translated title is what OpenVideoTutorial later receives.
        /// </summary>
        private void InitializeVideoItems()
        {
            VideoItems = new List<ContextMenuOption>
            {
                new ContextMenuOption
                {
                    Title = ResourceProviderFactory.TranslateLabel("AltaEmbargo")
                }
            };
        }

        public void Video()
        {
            // Opens the first menu entry; with no entries it does nothing.
            if (VideoItems != null && VideoItems.Count > 0)
            {
                OpenVideoTutorial(VideoItems.First().Title);
            }
        }

        /// <summary>
        /// Expects the PopupControlContainer hosting the menu, with a ListView as its content. Both
        /// are cast directly, so other types throw InvalidCastException. Clearing SelectedItem
        /// after opening lets the same entry be picked again.
        /// </summary>
        public void VideoItem(object o)
        {
            if (o != null)
            {
                PopupControlContainer popup = (PopupControlContainer)o;
                if (popup != null && popup.Content != null)
                {
                    ListView view = (ListView)popup.Content;
                    if (view != null && view.SelectedItem != null)
                    {
                        ContextMenuOption item = view.SelectedItem as ContextMenuOption;
                        if (item != null && !string.IsNullOrEmpty(item.Title))
                        {
                            OpenVideoTutorial(item.Title);
                            view.SelectedItem = null;
                        }
                    }
                }
            }
        }

        public void OpenVideoTutorial(string title)
        {
            // Resolves the screen registered under the name "VideoTutorialViewModel" and names it
            // after the chosen title before calling AbrirLink.
            VideoTutorialViewModel vm = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(VideoTutorialViewModel).Name) as VideoTutorialViewModel;
            vm.DisplayName = title;
            vm.AbrirLink();
        }
        #endregion Private Methods
    }
}
