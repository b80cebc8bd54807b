/*
 * Lists the response files found for a chosen authorised system entry and period, reads a selected
 * file into per-worker data, and lets the user export the data grid. Changing SelectedAutorizado
 * or Periodo reloads the file list through LoadFicheros. Selecting a file runs LoadDatosFichero
 * and then CrearVariacionesNoEncontradas, so the variations query always sees the data just read.
 * Initialize, used by the constructor and Refresh, sets the first authorised entry and the current
 * date through backing fields, so the setters do not reload, and then loads the files itself.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Presentation.Restrictors;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Recibidos;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Presentation.WPF.ViewModels;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using Unity;
using Unity.Resolution;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra.LecturaFicheros
{
    /// <summary>
    /// The attribute carries the permission key that this view model is tied to through
    /// IPermissionRestriction.
    /// </summary>
    [Core.Presentation.Restricters.AccessPermissionRestriction("AccesoLecturaFicherosINSSEmpresa")]
    public class LecturaFicherosINSSEmpresaViewModel : ToolbarEmptyViewModel, IPermissionRestriction, IRestriction
    {
        #region Propiedades
        private IEmpresaLaboralService EmpresaLaboralService { get; set; }        
        private ILecturaFicheroINSSEmpresaService LecturaFicheroINSSService { get; set; }
        private ILecturaRespuestasFicheroBasesService LecturaRespuestasFicheroBasesService { get; set; }

        /// <summary>
        /// Besides the variations query, this service is passed on to the variations dialog as its
        /// trabajadorService constructor argument.
        /// </summary>
        public ITrabajadorService TrabajadorService { get; set; }

        private AutorizadoSistemaRedDto selectedAutorizado;
        /// <summary>
        /// Assigning the same object does nothing. A different object raises the change notice and
        /// reloads the file list.
        /// </summary>
        public AutorizadoSistemaRedDto SelectedAutorizado
        {
            get
            {
                return selectedAutorizado;
            }
            set
            {
                if(selectedAutorizado != value)
                {
                    selectedAutorizado = value;
                    NotifyOfPropertyChange("SelectedAutorizado");
                    LoadFicheros();
                }
            }
        }
        private IList<AutorizadoSistemaRedDto> autorizados;
        /// <summary>
        /// Null assignments are ignored, so the old list is kept. Refresh clears the backing field
        /// directly to get past this guard.
        /// </summary>
        public IList<AutorizadoSistemaRedDto> Autorizados
        {
            get
            {
                return autorizados;
            }
            set
            {
                if (value != null)
                {
                    autorizados = value;
                    NotifyOfPropertyChange("Autorizados");
                }
            }
        }

        protected DateTime? periodo;
        /// <summary>
        /// As with SelectedAutorizado, only a changed value triggers LoadFicheros. Initialize
        /// writes the field directly to avoid that reload.
        /// </summary>
        public virtual DateTime? Periodo
        {
            get
            {
                return periodo.ValueOrNull();
            }
            set
            {
                if (periodo != value)
                {
                    periodo = value;
                    NotifyOfPropertyChange("Periodo");
                    LoadFicheros();
                }
            }
        }

        private ObservableCollection<FicheroRespuestaDto> ficheros;
        public ObservableCollection<FicheroRespuestaDto> Ficheros
        {
            get
            {
                return ficheros;
            }
            set
            {
                if (value != ficheros)
                {
                    ficheros = value;
                    NotifyOfPropertyChange("Ficheros");
                }
            }
        }

        private FicheroRespuestaDto selectedFichero;
        /// <summary>
        /// Order matters here: LoadDatosFichero fills DatosFichero, the variations check reads it,
        /// and only then are the label and the enable flag notified, so they reflect the new data.
        /// </summary>
        public FicheroRespuestaDto SelectedFichero
        {
            get
            {
                return selectedFichero;
            }
            set
            {
                if (value != selectedFichero)
                {
                    selectedFichero = value;
                    NotifyOfPropertyChange("SelectedFichero");
                    LoadDatosFichero();
                    CrearVariacionesNoEncontradas();
                    NotifyOfPropertyChange(() => LabelDatosFicheroSelected);
                    NotifyOfPropertyChange(() => IsEnableGridDatosFichero);
                }
            }
        }

        /// <summary>
        /// Asks only when the query returns at least one variation. Declining leaves the variations
        /// uncreated, and the same prompt comes back the next time the file is selected.
        /// </summary>
        private void CrearVariacionesNoEncontradas()
        {
            //Se ejecuta consulta para identificar variaciones que no estén dadas de alta en el Evolution
            IList<VariacionPeriodoITListadoDto> lstVariaciones = new List<VariacionPeriodoITListadoDto>();
            lstVariaciones = RunWithLoading(() => TrabajadorService.GetVariacionesFromDatosFicheroINSS(DatosFichero, false), SplashScreenLock.Full);

            if (lstVariaciones.Count > 0 && DisplayMessagesHelper.ShowConfirmationBox("", "Se han encontrado variaciones en el fichero que no están creadas.¿Desea crearlas?"))
            {
                MostrarModalVariaciones(lstVariaciones);
            }
        }

        /// <summary>
        /// The screen is resolved by the view model's class name, and the two overrides supply its
        /// constructor arguments by parameter name. ShowDialog keeps the user in the dialog until
        /// it is closed.
        /// </summary>
        private void MostrarModalVariaciones(IList<VariacionPeriodoITListadoDto> variaciones)
        {
            VariacionesITFicherosINSSViewModel vm = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(VariacionesITFicherosINSSViewModel).Name,
                new ParameterOverride("variaciones", variaciones.ToList()), 
                new ParameterOverride("trabajadorService", TrabajadorService)) as VariacionesITFicherosINSSViewModel;
            IWindowManager screen = ContainerBootstrapper.Resolve<IWindowManager>();

            screen.ShowDialog(vm, null, null);
        }

        /// <summary>
        /// A selected file "C:\x\resp.txt" gives Labels.DatosFichero formatted with "resp.txt".
        /// With no selection the plain Labels.Datos is shown.
        /// </summary>
        public string LabelDatosFicheroSelected
        {
            get 
            {
                return SelectedFichero != null ? string.Format(Labels.DatosFichero, Path.GetFileName(SelectedFichero.Fichero)) : Labels.Datos; 
            }
        }

        private DatosINSSEmpresaDto selectedDatosFichero;
        public DatosINSSEmpresaDto SelectedDatosFichero
        {
            get
            {
                return selectedDatosFichero;
            }
            set
            {
                if (value != selectedDatosFichero)
                {
                    selectedDatosFichero = value;
                    NotifyOfPropertyChange("SelectedDatosFichero");
                }
            }
        }

        private DatosTrabajadorDto selectedDatosTrabajador;
        public DatosTrabajadorDto SelectedDatosTrabajador
        {
            get
            {
                return selectedDatosTrabajador;
            }
            set
            {
                if (value != selectedDatosTrabajador)
                {
                    selectedDatosTrabajador = value;
                    NotifyOfPropertyChange("SelectedDatosTrabajador");
                }
            }
        }

        /// <summary>
        /// The property has no setter, so every place that changes DatosFichero notifies this
        /// property by hand.
        /// </summary>
        public bool IsEnableGridDatosFichero
        {
            get
            {
                return DatosFichero != null;
            }
        }

        private FicheroINSSEmpresaDto datosFichero;
        /// <summary>
        /// When the read data has at least one worker, the setter selects the first one. A null or
        /// empty worker list leaves the previous SelectedDatosTrabajador in place.
        /// </summary>
        public FicheroINSSEmpresaDto DatosFichero 
        {
            get
            {
                return datosFichero;
            }
            set
            {
                if (value != datosFichero)
                {
                    datosFichero = value;
                    NotifyOfPropertyChange("DatosFichero");

                    if (datosFichero != null && datosFichero.DatosTrabajadores != null && datosFichero.DatosTrabajadores.Count > 0)
                    {
                        SelectedDatosTrabajador = datosFichero.DatosTrabajadores.FirstOrDefault();
                    }
                }
            }
        }
        #endregion

        #region Constructores
        /// <summary>
        /// The services are stored before Initialize because Initialize calls EmpresaLaboralService
        /// straight away.
        /// </summary>
        public LecturaFicherosINSSEmpresaViewModel(ITrabajadorService trabajadorService, ILecturaFicheroINSSEmpresaService lecturaFicheroINSSEmpresaService,
                                                    IEmpresaLaboralService empresaLaboralService, ILecturaRespuestasFicheroBasesService lecturaRespuestasFicheroBasesService)
        {
            LecturaFicheroINSSService = lecturaFicheroINSSEmpresaService;
            EmpresaLaboralService = empresaLaboralService;
            LecturaRespuestasFicheroBasesService = lecturaRespuestasFicheroBasesService;
            TrabajadorService = trabajadorService;

            Initialize();
            LoadFicheros();
        }
        
        #endregion

        #region Métodos
        /// <summary>
        /// Does nothing while no authorised entry is selected. Otherwise it first clears the
        /// selected file and its data so the detail grid shows nothing stale. It then asks the
        /// helper for the files of that entry and period, looked up under the subfolder named by
        /// the configuration key.
        /// </summary>
        private void LoadFicheros()
        {
            if (SelectedAutorizado != null)
            {
                SelectedFichero = null;
                DatosFichero = null;
                NotifyOfPropertyChange(() => DatosFichero);

                string subCarpetaFicherosRecibidos = ConfigManager.GetValue("Siltra_Subcarpeta_Ficheros_Recibidos");
                // Busca los ficheros en el directorio 
                LecturaFicheroINSSEmpresaHelper lectHelper = new LecturaFicheroINSSEmpresaHelper();
                IList<FicheroRespuestaDto> ficherosRespuesta = lectHelper.ObtenerFicheros(SelectedAutorizado, Periodo, subCarpetaFicherosRecibidos);

                // The new collection is assigned inside RunWithLoading, so the screen shows the
                // loading lock while the bound list is rebuilt.
                RunWithLoading(() => this.Ficheros = new ObservableCollection<FicheroRespuestaDto>(ficherosRespuesta), SplashScreenLock.Full);

                NotifyOfPropertyChange(() => IsEnableGridDatosFichero);
            }
        }

        /// <summary>
        /// Validate shows its own warning when it fails. In that case DatosFichero keeps whatever
        /// it held, and the file is not marked as read.
        /// </summary>
        private void LoadDatosFichero()
        {
            FicheroINSSEmpresaDto datosFich = null;
            if (SelectedFichero != null && Validate())
            {
                datosFich = RunWithLoading(() => LecturaFicheroINSSService.LeerDatosDeFichero(SelectedFichero.Fichero), SplashScreenLock.Full);
                DatosFichero = datosFich;
                NotifyOfPropertyChange(() => DatosFichero);

                // The file is marked as read by its name alone. The grid's read time is updated
                // only when this call records the reading (a file read before keeps its time).
                if (LecturaRespuestasFicheroBasesService.MarcarFicheroComoLeido(Path.GetFileName(SelectedFichero.Fichero)))
                    SelectedFichero.FechaHoraLectura = DateTime.Now;
            }
        }

        /// <summary>
        /// Clearing the field lets a null list from the service stay null, instead of keeping the
        /// old list because of the setter's null guard.
        /// </summary>
        public override void Refresh()
        {
            autorizados = null;
            Initialize();
        }

        /// <summary>
        /// Autorizados goes through its setter so the binding is notified. With an empty or null
        /// list no entry is selected, and LoadFicheros then does nothing.
        /// </summary>
        private void Initialize()
        {
            RunWithLoading(() => Autorizados = EmpresaLaboralService.GetAutorizadosSistemaRed(), SplashScreenLock.Full);
            selectedAutorizado = Autorizados != null && Autorizados.Count > 0 ? Autorizados.FirstOrDefault() : null;
            NotifyOfPropertyChange(() => SelectedAutorizado);
            // Periodo takes the full current date and time and is set without triggering a reload,
            // so the LoadFicheros below is the only reload.
            periodo = DateTime.Now;
            NotifyOfPropertyChange(() => Periodo);
            LoadFicheros();
        }

        /// <summary>
        /// Returns true only when an authorised entry is selected and its install directory is
        /// non-empty and exists on disk. In every other case it shows an exclamation box and
        /// returns false.
        /// </summary>
        public override bool Validate()
        {
            bool result = false;

            if(SelectedAutorizado != null && !string.IsNullOrEmpty(SelectedAutorizado.DirectorioInstalacionSiltra) && Directory.Exists(SelectedAutorizado.DirectorioInstalacionSiltra))
            {
                result = true;
            }
            else
                DXMessageBox.Show(Labels.ErrorDirectorioInstalacionSiltra, string.Empty,
                                   MessageBoxButton.OK, MessageBoxImage.Exclamation);

            return result;
            
        }

        /// <summary>
        /// The export runs only when a table view is found, either passed in or taken from
        /// GetTableView. The export itself writes Xls in the what-you-see layout, and any exception
        /// is shown as an error box instead of propagating.
        /// </summary>
        public override void Export(TableView table = null)
        {
            if (table == null)
            {
                table = GetTableView();
            }
            if (table != null)
            {
                try
                {
                    ExportWysiwyg(ExportFormat.Xls);
                }
                catch (System.Exception ex)
                {
                    DisplayMessagesHelper.ShowMessageBoxError(ex);
                }
            }
        }

        /// <summary>
        /// The grid is chosen by the rows' visibility flag. If any row of the other data grid has
        /// the flag set, that grid wins at once. Otherwise the DatosFichero grid is used when any
        /// of its rows has the flag cleared.
        /// </summary>
        public override TableView GetTableView()
        {
            TableView tableView = null;

            var view = this.GetView() as LecturaFicherosINSSEmpresaView;
            if (view != null)
            {
                if (view.DatosFichero20240611 != null && view.DatosFichero20240611.ItemsSource != null)
                {
                    // For example, rows with flags true and false make this grid win. Rows that
                    // are all false fall through to the DatosFichero check below.
                    if ((view.DatosFichero20240611.ItemsSource as IList<DatosTrabajadorDto>).Any(x => x.Visible20240611))
                    {
                        tableView = (TableView)view.DatosFichero20240611.View;
                        return tableView;
                    }
                }
                if (view.DatosFichero != null && view.DatosFichero.ItemsSource != null)
                {
                    if ((view.DatosFichero.ItemsSource as IList<DatosTrabajadorDto>).Any(x => x.Visible20240611 == false))
                    {
                        tableView = (TableView)view.DatosFichero.View;
                    }
                }
            }

            // This is null when no view is attached, neither grid has items, or no row matches its
            // grid's test, and Export then does nothing.
            return tableView;
        }
        #endregion
    }
}
