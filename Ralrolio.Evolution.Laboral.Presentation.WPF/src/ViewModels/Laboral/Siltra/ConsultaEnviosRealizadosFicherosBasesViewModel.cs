/*
 * Lists the sent 'Fichero Bases' entries for a date range the user picks, on a dockable screen.
 * Changing either end of the range reloads the list through IFicheroBasesService. Each reload
 * clears the current selection and the grid before the query, then replaces the collection. The
 * constructor stores the services and then runs Initialize, which sets both ends of the range to
 * the current time. Print finds the grid's table view in the attached view and passes it to the
 * base screen's printing.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Siltra;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra
{
    /// <summary>
    /// ViewModel de ConsultaEnviosRealizadosPage
    /// </summary>
    [AccessPermissionRestriction("AccesoConsultaEnvios")]
    public class ConsultaEnviosRealizadosFicherosBasesViewModel : DXDockingScreen, IConsultaEnviosRealizadosFicherosBasesViewModel
    {
        #region Constructor

        public ConsultaEnviosRealizadosFicherosBasesViewModel(IWindowManager windowManager,
            IFicheroBasesService ficheroBasesService)
        {
            // Inicializamos propiedades
            WindowManager = windowManager;
            FicheroBasesService = ficheroBasesService;
            // Initialize must run last because the period setters it calls reload the list, and
            // the reload uses FicheroBasesService; calling it before that assignment would reach a
            // null service.
            Initialize();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Propiedad para gestionar las ventanas
        /// </summary>
        private IWindowManager WindowManager { get; set; }

        /// <summary>
        /// Propeidad para el servicio de Fichero Bases
        /// </summary>
        private IFicheroBasesService FicheroBasesService { get; set; }

        private DateTime? periodoInicio;

        public DateTime? PeriodoInicio
        {
            get { return periodoInicio; }
            set
            {
                // Assigning the same value, including null over null, does nothing. Any real
                // change queries at once, even while the other end of the range is still null.
                if (periodoInicio != value)
                {
                    periodoInicio = value;
                    NotifyOfPropertyChange("PeriodoInicio");
                    LoadEnviosRealizadosFicherosBases();
                }
            }
        }


        private DateTime? periodoFin;

        public DateTime? PeriodoFin
        {
            get { return periodoFin; }
            set
            {
                // Follows the same rule as PeriodoInicio: only a changed end date notifies the
                // binding and triggers a reload.
                if (periodoFin != value)
                {
                    periodoFin = value;
                    NotifyOfPropertyChange("PeriodoFin");
                    LoadEnviosRealizadosFicherosBases();
                }
            }
        }


        private ConsultaEnviosRealizadosFicherosBasesDto selectedFicheroBasesEnviado;

        public ConsultaEnviosRealizadosFicherosBasesDto SelectedFicheroBasesEnviado
        {
            get { return selectedFicheroBasesEnviado; }
            set
            {
                // Only a different value raises the notification; each reload resets the selection
                // to null.
                if (selectedFicheroBasesEnviado != value)
                {
                    selectedFicheroBasesEnviado = value;
                    NotifyOfPropertyChange("SelectedFicheroBasesEnviado");
                }
            }
        }

        private ObservableCollection<ConsultaEnviosRealizadosFicherosBasesDto> ficherosBasesEnviados;

        public ObservableCollection<ConsultaEnviosRealizadosFicherosBasesDto> FicherosBasesEnviados
        {
            get { return ficherosBasesEnviados; }
            set
            {
                // There is no equality check here, so every assignment notifies the grid,
                // including an assignment of null.
                ficherosBasesEnviados = value;
                NotifyOfPropertyChange("FicherosBasesEnviados");
            }
        }
        private Visibility generalPanelVisibility;
        /// <summary>
        /// Propiedad Visibility para mostrar el panel general 
        /// </summary>
        public Visibility GeneralPanelVisibility
        {
            get { return generalPanelVisibility; }
            set
            {
                generalPanelVisibility = value;
                NotifyOfPropertyChange("GeneralPanelVisibility");
            }
        }

        private bool loadingIndicatorVisible;

        /// <summary>
        /// Propiedad bool para mostrar u ocultar el indicador
        /// </summary>
        public bool LoadingIndicatorVisible
        {
            get { return loadingIndicatorVisible; }
            set
            {
                loadingIndicatorVisible = value;
                NotifyOfPropertyChange("LoadingIndicatorVisible");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Método inicialización
        /// </summary>
        private void Initialize()
        {
            // Each assignment reloads on its own. The first queries with (now, null) because
            // periodoFin is still null, the second with both dates, and the explicit call after
            // them queries a third time.
            PeriodoInicio = DateTime.Now;
            PeriodoFin = DateTime.Now;
            LoadEnviosRealizadosFicherosBases();
        }

        /// <summary>
        /// Cargar Envios Ficheros Bases SS Trabajador.
        /// </summary>
        private void LoadEnviosRealizadosFicherosBases()
        {
            // The selection and the list are emptied first, so the grid shows no rows from the
            // previous range while the service call runs.
            SelectedFicheroBasesEnviado = null;
            FicherosBasesEnviados = null;
            var ficherosSaliente = FicheroBasesService.GetFicherosBasesEnviados(PeriodoInicio, PeriodoFin);
            // An empty result leaves the property null rather than an empty collection. For
            // example, 0 rows gives null, and 3 rows give a new three-item ObservableCollection.
            FicherosBasesEnviados = ficherosSaliente.Count > 0
                ? new ObservableCollection<ConsultaEnviosRealizadosFicherosBasesDto>(ficherosSaliente)
                : null;
        }

        public override void Print()
        {
            // The table view comes from the grid of the attached
            // ConsultaEnviosRealizadosFicherosBasesView and is printed through the base screen's
            // Print overload.
            var view = GetView() as ConsultaEnviosRealizadosFicherosBasesView;
            base.Print(view.GridViewFicheroBasesTrabajadorEnviado.GridPropertyView as TableView);
        }

        #endregion
    }
}
