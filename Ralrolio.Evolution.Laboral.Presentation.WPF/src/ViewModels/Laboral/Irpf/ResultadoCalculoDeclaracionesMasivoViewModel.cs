/*
 * Shows the results of a bulk declaration calculation in a docked grid and acts on the selected
 * row: it can open the individual calculation screen, submit a generated electronic filing file,
 * or export the grid. The constructor receives the service, the result list, the fiscal year, the
 * hosting conductor and the declaration type. AbrirPaginaPresentacion branches on
 * SelectedTipoDeclaracion. For three types it loads the full declaration, builds a file path under
 * the system drive root and passes it to PresentacionFicheroTelematico; for the remaining listed
 * types it opens a fixed web page. GetTableView digs the grid's table view out of the attached
 * view so Export can use it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Unity;
using Unity.Resolution;
using System.IO;
using Ralrolio.Core.Presentation.Helpers;
using DevExpress.Utils;
using DevExpress.Xpf.Docking;
using System.Threading.Tasks;

using Ralrolio.Core.Presentation;
using Caliburn.Micro;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using System.Diagnostics;
using DevExpress.Xpf.Core;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using DevExpress.Xpf.Grid;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Irpf;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    public class ResultadoCalculoDeclaracionesMasivoViewModel : DXDockingScreen, IResultadoCalculoDeclaracionesMasivoViewModel
    {
        /// <summary>
        /// Backing field for SelectedTipoDeclaracion, which selects the branch in both switch
        /// statements below.
        /// </summary>
        private TipoDeclaracionEnum selectedTipoDeclaracion;

        /// <summary>
        /// Assigns through the properties rather than the fields, so property-change notifications
        /// fire; a null list passed here is replaced by an empty list the first time Declaraciones
        /// is read.
        /// </summary>
        public ResultadoCalculoDeclaracionesMasivoViewModel(IDeclaracionService declaracionService, IList<DeclaracionResumenDto> declaraciones, Int32 selectedEjercicio, DevExpressConductorOneActive<IScreen> conductor, TipoDeclaracionEnum selectedTipoDeclaracion)
        {
            this.Declaraciones = declaraciones;
            this.SelectedEjercicio = selectedEjercicio;
            this.DeclaracionService = declaracionService;
            this.ConductorWindow = conductor;
            this.SelectedTipoDeclaracion = selectedTipoDeclaracion;
        }

        /// <summary>
        /// Base folder for the output files: the root of the drive holding the system directory, so
        /// a system directory of C:\Windows gives C:\.
        /// </summary>
        public String Root
        {
            get
            {
                return Path.GetPathRoot(Environment.SystemDirectory);
            }
        }

        public TipoDeclaracionEnum SelectedTipoDeclaracion
        {
            get
            {
                return selectedTipoDeclaracion;
            }
            set
            {
                // Raises a notification only when the value actually changes.
                if (value != this.selectedTipoDeclaracion)
                {
                    this.selectedTipoDeclaracion = value;
                    this.NotifyOfPropertyChange("SelectedTipoDeclaracion");
                }
            }
        }

        private IList<DeclaracionResumenDto> declaraciones;
        /// <summary>
        /// The getter never returns null: a null field is replaced by a new empty list, which is
        /// stored. The setter notifies on every assignment, even when the same instance is assigned
        /// again.
        /// </summary>
        public IList<DeclaracionResumenDto> Declaraciones
        {
            get
            {
                if (this.declaraciones == null)
                {
                    this.declaraciones = new List<DeclaracionResumenDto>();
                }
                return this.declaraciones;
            }
            set
            {
                this.declaraciones = value;
                this.NotifyOfPropertyChange("Declaraciones");
            }
        }

        private Int32 selectedEjercicio;
        /// <summary>
        /// The year is used twice: as the period for the individual calculation screen and as the
        /// last folder segment of the file path.
        /// </summary>
        public Int32 SelectedEjercicio
        {
            get { return this.selectedEjercicio; }
            set
            {
                if (value != this.selectedEjercicio)
                {
                    this.selectedEjercicio = value;
                    this.NotifyOfPropertyChange("SelectedEjercicio");
                }
            }
        }

        /// <summary>
        /// Plain auto-properties with no change notification, so assigning them from code does not
        /// update bindings.
        /// </summary>
        public DeclaracionResumenDto SelectedDeclaracionResultado { get; set; }
        public IDeclaracionService DeclaracionService { get; set; }

        /// <summary>
        /// Host into which GoToCalculoIndividual activates the new screen.
        /// </summary>
        protected DevExpressConductorOneActive<IScreen> ConductorWindow { get; set; }

        public void GoToCalculoIndividual()
        {
            // Without a selected row there is no company to pass on, so nothing happens.
            if (this.SelectedDeclaracionResultado == null)
            {
                return;
            }

            // Resolves the screen registered under the class name of CalculoDeclaracionesViewModel
            // and overrides its declaracionService constructor argument, so the new screen shares
            // this screen's service; the `as` cast yields null if a different type is returned.
            var view = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(CalculoDeclaracionesViewModel).Name, new ParameterOverride("declaracionService", DeclaracionService)) as CalculoDeclaracionesViewModel;

            // The year and the selected row's company are assigned before LoadEmpresas runs, so
            // they are already in place when it is called.
            view.SelectedPeriodo = this.SelectedEjercicio;
            view.CodigoEmpresaPasadaPorParametro = this.SelectedDeclaracionResultado.CodigoEmpresa;

            view.LoadEmpresas();

            // Hands this screen's CloseAction to the new screen before it is activated.
            view.SetCloseAction(CloseAction);

            ConductorWindow.ActivateItem(view);
        }

        /// <summary>
        /// Entry point for submitting a result; it returns early without a selection, and a
        /// declaration type absent from the switch does nothing.
        /// </summary>
        public void AbrirPaginaPresentacion()
        {
            if (this.SelectedDeclaracionResultado == null)
            {
                return;
            }

            switch (this.SelectedTipoDeclaracion)
            {
                case TipoDeclaracionEnum.Modelo111:
                    // Model 111 takes the first entry of the row's inner Declaraciones list, while
                    // 190 and 216 use the row's own Id. If that inner list is empty, a web page is
                    // opened instead.
                    if (this.SelectedDeclaracionResultado != null && this.SelectedDeclaracionResultado.Declaraciones.Count > 0)
                    {
                        try
                        {
                            var declaracion = DeclaracionService.GetById(this.SelectedDeclaracionResultado.Declaraciones.First().Id);

                            // With root C:\ and year 2023 the folder is C:\AEAT\111\2023. The file
                            // name is NifCif_PeriodCode_Year.111, where the year in the name comes
                            // from the loaded declaration, not from SelectedEjercicio.
                            var path = Path.Combine(this.Root, "AEAT\\111\\", this.SelectedEjercicio.ToString());
                            var filename = $"{declaracion.NifCif}_{declaracion.Periodo.Codigo}_{declaracion.Ejercicio}.{111}";

                            this.PresentacionFicheroTelematico(Path.Combine(path, filename), declaracion);
                        }
                        catch (Exception ex)
                        {
                            DisplayMessagesHelper.ShowMessageBox(Resources.Labels.Error, ex.Message, MessageBoxImage.Warning);
                        }
                    }
                    else
                    {
                        Process.Start("https://www.agenciatributaria.gob.es/AEAT.sede/procedimientoini/GH01.shtml");
                    }
                    break;
                // These types create no file and only open a fixed web address.
                case TipoDeclaracionEnum.RetencionEImporte_IRPF_111_GIPUZKOA_SIMULACION:
                case TipoDeclaracionEnum.Modelo111Guipuzcoa:
                case TipoDeclaracionEnum.RetencionEImporte_IRPF_111_VITORIA_SIMULACION:
                    Process.Start("https://zergabidea.gipuzkoa.eus/WAS/HACI/HGFZergaBideaWEB/login?locale=es_ES&modeloParam=111");
                    break;
                case TipoDeclaracionEnum.Modelo111Navarra:
                    Process.Start("https://car.navarra.es/CAR/PreLoginCert.aspx?id=1&referrer=https%3a%2f%2fhacienda.navarra.es%2fdistribuidor%2ffrmdt.aspx%3fFamilia%3dRET&serviceDescription=Distribuidor+de+aplicaciones+telem%u00e1ticas&ShowCredentials=&SkipRepInfo=");
                    break;
                case TipoDeclaracionEnum.Modelo190:
                    if (this.SelectedDeclaracionResultado != null)
                    {
                        try
                        {
                            var declaracion = DeclaracionService.GetById(this.SelectedDeclaracionResultado.Id);

                            var path = Path.Combine(this.Root, "AEAT\\190\\", this.SelectedEjercicio.ToString());
                            // Model 190 puts the literal -0A where the others put the period code,
                            // giving NifCif_-0A_Year.190.
                            var filename = $"{declaracion.NifCif}_{"-0A"}_{declaracion.Ejercicio}.{190}";

                            this.PresentacionFicheroTelematico(Path.Combine(path, filename), declaracion);
                        }
                        catch (Exception ex)
                        {
                            DisplayMessagesHelper.ShowMessageBox(Resources.Labels.Error, ex.Message, MessageBoxImage.Warning);
                        }
                    }
                    else
                    {
                        Process.Start("https://www.agenciatributaria.gob.es/AEAT.sede/procedimientoini/GI10.shtml");
                    }
                    break;
                case TipoDeclaracionEnum.Modelo216:
                    if (this.SelectedDeclaracionResultado != null)
                    {
                        try
                        {
                            var declaracion = DeclaracionService.GetById(this.SelectedDeclaracionResultado.Id);

                            var path = Path.Combine(this.Root, "AEAT\\216\\", this.SelectedEjercicio.ToString());
                            // Same layout as model 111 with folder and extension 216, for example
                            // C:\AEAT\216\2023\NifCif_PeriodCode_Year.216.
                            var filename = $"{declaracion.NifCif}_{declaracion.Periodo.Codigo}_{declaracion.Ejercicio}.{216}";

                            this.PresentacionFicheroTelematico(Path.Combine(path, filename), declaracion);
                        }
                        catch (Exception ex)
                        {
                            DisplayMessagesHelper.ShowMessageBox(Resources.Labels.Error, ex.Message, MessageBoxImage.Warning);
                        }
                    }
                    else
                    {
                        Process.Start("https://www.agenciatributaria.gob.es/AEAT.sede/procedimientoini/GF05.shtml");
                    }
                    break;
                // These types also create no file and open the same web address as the model 216
                // fallback.
                case TipoDeclaracionEnum.DeclaracionTrimestral_IRPF_216_GIPUZKOA_SIMULACION:
                case TipoDeclaracionEnum.Modelo216Guipuzcoa:
                case TipoDeclaracionEnum.Modelo216Navarra:
                case TipoDeclaracionEnum.DeclaracionTrimestral_IRPF_216_VITORIA_SIMULACION:
                    Process.Start("https://www.agenciatributaria.gob.es/AEAT.sede/procedimientoini/GF05.shtml");
                    break;
            }
        }

        /// <summary>
        /// Asks for confirmation first. If the user confirms, it validates the file, where a null
        /// or empty string means valid, then submits it with the testing flag read from
        /// ConfigManager. After that it marks the declaration as presented and saves it.
        /// </summary>
        private void PresentacionFicheroTelematico(string path, DeclaracionDto declaracion)
        {
            if (DisplayMessagesHelper.ShowMessageConfirmation(Resources.Labels.PreguntaDeseaPresentarFicheroGenerado))
            {
                // Validation and submission each use a separate DeclaracionHelper built over the
                // same service.
                var error = new DeclaracionHelper(this.DeclaracionService).ValidateFicheroTelematico(path, declaracion);
                if (String.IsNullOrEmpty(error))
                {
                    new DeclaracionHelper(this.DeclaracionService).PresentationFicheroTelematico(path, declaracion, ConfigManager.IsTesting());
                    // The presented flag and its local-time timestamp are set only after the
                    // submission call returns without throwing.
                    declaracion.Estado.PT = true;
                    declaracion.Estado.PT_Fecha = DateTime.Now;

                    // The save runs on the thread pool and is not awaited, so this method returns
                    // before it completes.
                    Task.Run(() => this.DeclaracionService.SaveOrUpdate(declaracion));
                }
                else
                {
                    DisplayMessagesHelper.ShowMessageBox(Resources.Labels.Error, error, MessageBoxImage.Warning);
                }
            }
            else
            {
                // When the user declines, it falls back to opening the same web address per type
                // as AbrirPaginaPresentacion uses.
                switch (this.SelectedTipoDeclaracion)
                {
                    case TipoDeclaracionEnum.Modelo111:
                        Process.Start("https://www.agenciatributaria.gob.es/AEAT.sede/procedimientoini/GH01.shtml");
                        break;
                    case TipoDeclaracionEnum.RetencionEImporte_IRPF_111_GIPUZKOA_SIMULACION:
                    case TipoDeclaracionEnum.Modelo111Guipuzcoa:
                    case TipoDeclaracionEnum.RetencionEImporte_IRPF_111_VITORIA_SIMULACION:
                        Process.Start("https://zergabidea.gipuzkoa.eus/WAS/HACI/HGFZergaBideaWEB/login?locale=es_ES&modeloParam=111");
                        break;
                    case TipoDeclaracionEnum.Modelo111Navarra:
                        Process.Start("https://car.navarra.es/CAR/PreLoginCert.aspx?id=1&referrer=https%3a%2f%2fhacienda.navarra.es%2fdistribuidor%2ffrmdt.aspx%3fFamilia%3dRET&serviceDescription=Distribuidor+de+aplicaciones+telem%u00e1ticas&ShowCredentials=&SkipRepInfo=");
                        break;
                    case TipoDeclaracionEnum.Modelo190:
                        Process.Start("https://www.agenciatributaria.gob.es/AEAT.sede/procedimientoini/GI10.shtml");
                        break;
                    case TipoDeclaracionEnum.Modelo216:
                        Process.Start("https://www.agenciatributaria.gob.es/AEAT.sede/procedimientoini/GF05.shtml");
                        break;
                    case TipoDeclaracionEnum.DeclaracionTrimestral_IRPF_216_GIPUZKOA_SIMULACION:
                    case TipoDeclaracionEnum.Modelo216Guipuzcoa:
                    case TipoDeclaracionEnum.Modelo216Navarra:
                    case TipoDeclaracionEnum.DeclaracionTrimestral_IRPF_216_VITORIA_SIMULACION:
                        Process.Start("https://www.agenciatributaria.gob.es/AEAT.sede/procedimientoini/GF05.shtml");
                        break;
                }
            }
        }


        /// <summary>
        /// Passes the grid's table view to the base Export; that view is null when GetTableView
        /// finds no matching view.
        /// </summary>
        public void Export()
        {
            TableView view = this.GetTableView();
            base.Export(view);
        }

        /// <summary>
        /// Returns null unless the attached view is a ContentControl whose Content is
        /// ResultadoCalculoDeclaracionesMasivoView and whose GridDeclaraciones.View is a TableView.
        /// </summary>
        public override TableView GetTableView()
        {
            TableView view = null;

            var currentView = this.GetView();
            if (currentView is ContentControl && (currentView as ContentControl).Content != null)
            {
                var scr = (currentView as ContentControl).Content as Views.Laboral.Irpf.ResultadoCalculoDeclaracionesMasivoView;
                if (scr != null)
                {
                    view = scr.GridDeclaraciones.View as TableView;
                }
            }

            return view;
        }
    }
}
