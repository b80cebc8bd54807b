/*
 * Assigns CNAE 2025 codes to work centres. The centre list comes from EmpresaLaboralService and is
 * filtered on whether each centre is marked as de baja; the user ticks rows, or all of them
 * through SelectAll. ClickAsignar handles each ticked centre in turn: it loads the full company
 * and centre, sets or adds the 2025 CNAE entry in the centre's Social Security configuration,
 * saves the company and records one "centre/CCC/result" string. Those strings are shown as a
 * three-column modal dialog, and the list is then reloaded in the background.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Caliburn.Micro;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    [AccessPermissionRestriction("AccesoAsignacionCNAE2025")]
    public class AsignacionCNAE2025ViewModel : DXDockingScreen, IAsignacionCNAE2025ViewModel
    {
        /// <summary>
        /// Backing flag for SelectAll; a reload of the list does not reset it.
        /// </summary>
        private bool selectAll;
        private bool visualizarEmpresasConFechaDeBaja;
        private ObservableCollection<LineaCodigoCNAEListDto> codigosCnae2025;

        public IEmpresaLaboralService EmpresaLaboralService { get; set; }

        public ICodigoCNAEService CodigoCNAEService { get; set; }

        public ObservableCollection<EmpresaLaboralListDto> CentrosCNAE
        {
            get => centrosCNAE;
            set { if (centrosCNAE != value) { centrosCNAE = value; NotifyOfPropertyChange(() => CentrosCNAE); } }
        }

        private ObservableCollection<EmpresaLaboralListDto> centrosCNAE = new ObservableCollection<EmpresaLaboralListDto>();

        public AsignacionCNAE2025ViewModel(IEmpresaLaboralService empresaLaboralService, ICodigoCNAEService codigoCNAEService)
        {
            EmpresaLaboralService = empresaLaboralService;
            CodigoCNAEService = codigoCNAEService;
            // Centres load as soon as the view model is built; the flag is still false here, so
            // centres with a FechaBaja are left out.
            LoadCentros();
        }

        private void LoadCentros()
        {
            ObservableCollection<EmpresaLaboralListDto> todosLosCentros = new ObservableCollection<EmpresaLaboralListDto>(EmpresaLaboralService.GetEmpresaLaboralListCnae2025(0));
            // Filters on FechaBaja.HasValue; e.g. with the flag off, a centre with no FechaBaja is
            // kept and one with a date is dropped.
            if (visualizarEmpresasConFechaDeBaja) CentrosCNAE = new ObservableCollection<EmpresaLaboralListDto>(todosLosCentros.Where(e => e.FechaBaja.HasValue));
            else CentrosCNAE = new ObservableCollection<EmpresaLaboralListDto>(todosLosCentros.Where(e => !e.FechaBaja.HasValue));
        }

        public bool SelectAll
        {
            get { return selectAll; }
            set
            {
                // The setter ticks or unticks only the rows in the current CentrosCNAE collection;
                // rows from a later reload are not touched by it.
                selectAll = value;
                NotifyOfPropertyChange(() => SelectAll);
                if (CentrosCNAE != null)
                {
                    foreach (var centro in CentrosCNAE)
                    {
                        centro.IsSelected = value;
                    }
                }
            }
        }

        public bool VisualizarEmpresasConFechaDeBaja
        {
            get { return visualizarEmpresasConFechaDeBaja; }
            set
            {
                visualizarEmpresasConFechaDeBaja = value;
                NotifyOfPropertyChange(() => VisualizarEmpresasConFechaDeBaja);
                // Reloads from the service and keeps rows whose EstaLaEmpresaDeBaja equals the new
                // flag, a different test from the FechaBaja.HasValue check in LoadCentros.
                CentrosCNAE = new ObservableCollection<EmpresaLaboralListDto>(
                    EmpresaLaboralService.GetEmpresaLaboralListCnae2025(0).Where(e => e.EstaLaEmpresaDeBaja == visualizarEmpresasConFechaDeBaja)
                    );
                NotifyOfPropertyChange(() => CentrosCNAE);
            }
        }

        public ObservableCollection<LineaCodigoCNAEListDto> CodigosCnae2025
        {
            get { return codigosCnae2025; }
            set
            {
                if (codigosCnae2025 != value)
                {
                    codigosCnae2025 = value;
                    NotifyOfPropertyChange("CodigosCnae2025");
                }
            }
        }
        /// <summary>
        /// Replaces CodigosCnae2025 with all 2025 code lines returned by the service.
        /// </summary>
        public void LoadCodigosCnae2025()
        {
            CodigosCnae2025 = new ObservableCollection<LineaCodigoCNAEListDto>(EmpresaLaboralService.GetAllLineasCodigoCnae2025().ToList());
        }

        public void ClickAsignar()
        {
            IList<EmpresaLaboralListDto> centrosSeleccionados = CentrosCNAE.Where(c => c.IsSelected).ToList();
            if (centrosSeleccionados != null && centrosSeleccionados.Count > 0)
            {
                // Takes the first catalogue code whose Anyo is 2025; every centre's entry is
                // linked to this one code and its LineasCodigoCnae.
                CodigoCNAEListDto codigoCnae2025 = CodigoCNAEService.GetAllCodigosWithLineas(new List<CodigoCNAEListDto>()).Where(c => c.Anyo == 2025).FirstOrDefault();
                IList<string> resultados = new List<string>();
                foreach (EmpresaLaboralListDto empresa in centrosSeleccionados)
                {
                    EmpresaLaboralDto empresaDto = EmpresaLaboralService.GetById(empresa.Id);
                    CentroDto centroDto = EmpresaLaboralService.GetCentro(empresa.CentroId, empresa.Id);
                    // Looks for a 2025 entry already in the centre's configuration, which decides
                    // between updating it and adding one.
                    ConfiguracionSeguridadSocialCnaeDto codigo2025 = centroDto.ConfiguracionSeguridadSocial.CodigosCnae.Where(c => c.CodigoCnae.Anyo == 2025).FirstOrDefault();
                    if (codigo2025 != null)
                    {
                        // The existing entry gets a new LineaCodigoCNAEDto copied from the
                        // catalogue line whose Codigo matches the row's code; if no line matches,
                        // FirstOrDefault leaves it null.
                        codigo2025.LineaCodigoCnae = codigoCnae2025.LineasCodigoCnae.Where(l => l.Codigo == empresa.CodigoCnae2025.Codigo).Select(l => new LineaCodigoCNAEDto { Id = l.Id, Codigo = l.Codigo, Descripcion = l.Descripcion }).FirstOrDefault();
                    }
                    else
                    {
                        // With no existing entry, a new one is added only when the row carries a
                        // 2025 code.
                        if (empresa.CodigoCnae2025 != null)
                        {
                            centroDto.ConfiguracionSeguridadSocial.CodigosCnae.Add(new ConfiguracionSeguridadSocialCnaeDto { CodigoCnae = codigoCnae2025, 
                                LineaCodigoCnae = codigoCnae2025.LineasCodigoCnae.Where(l => l.Codigo == empresa.CodigoCnae2025.Codigo).Select(l => new LineaCodigoCNAEDto { Id = l.Id, Codigo = l.Codigo, Descripcion = l.Descripcion }).FirstOrDefault() });
                        }
                        else 
                        { 
                            // Without a 2025 code the centre is reported with
                            // Labels.CNAE2025Asignado in the result column and skipped, so nothing
                            // is saved for it.
                            resultados.Add(string.Format("{0}/{1}/{2}", empresaDto.Empresa.RazonSocial+" - "+ centroDto.Nombre+" - "+ centroDto.Codigo, empresa.CuentaCotizacion, Labels.CNAE2025Asignado));
                            continue;
                        }
                    }
                    // The edited centre is handed to the company DTO before the whole company is
                    // saved.
                    empresaDto.SetselectedCentro(centroDto);
                    EmpresaLaboralDto empresaLaboralDto = EmpresaLaboralService.SaveOrUpdate(empresaDto);
                    // A null result from SaveOrUpdate is reported as Labels.ErrorAsignacion;
                    // otherwise the result column shows the assigned code and description, e.g.
                    // "code - description".
                    if(empresaLaboralDto != null)
                    {
                        resultados.Add(string.Format("{0}/{1}/{2}", empresaLaboralDto.Empresa.RazonSocial+" - "+ centroDto.Nombre+" - "+ centroDto.Codigo, empresa.CuentaCotizacion, empresa.CodigoCnae2025.Codigo+" - "+ empresa.CodigoCnae2025.Descripcion));
                        continue;
                    }
                    else
                    {
                        resultados.Add(string.Format("{0}/{1}/{2}", empresaDto.Empresa.RazonSocial + " - " + centroDto.Nombre + " - " + centroDto.Codigo, empresa.CuentaCotizacion, Labels.ErrorAsignacion));
                        continue;
                    }
                }
                // ShowDialog is modal and runs through Dispatcher.Invoke, so the reload below
                // starts only after the results dialog is closed.
                MostrarResultados(resultados);
                RunBackgroundTaskWithLoading(LoadCentros);
            }
            else DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.NoHayCentrosSeleccionados);
        }

        private void MostrarResultados(IList<string> resultados)
        {
            // Columns are centre, CCC and result, 300, 200 and 800 wide.
            ResultadoCalculoDto resultadoGeneracion = new ResultadoCalculoDto
            {
                Columna01Tamanyo = 300,
                Columna01Visible = true,
                Columna01Titulo = Labels.Centro,
                Columna02Tamanyo = 200,
                Columna02Visible = true,
                Columna02Titulo = Labels.Ccc,
                Columna03Tamanyo = 800,
                Columna03Visible = true,
                Columna03Titulo = Labels.CNAE2025Asignado
            };

            foreach (string resultado in resultados)
            {
                // Each string must hold exactly the three '/'-separated parts built in
                // ClickAsignar, in that order, since indexes 0 to 2 are read.
                string[] resultadoSplit = resultado.Split('/');
                LineaResultadoCalculoDto linea = new LineaResultadoCalculoDto
                {
                    Columna01 = resultadoSplit[0],
                    Columna02 = resultadoSplit[1],
                    Columna03 = resultadoSplit[2]
                };
                resultadoGeneracion.Add(linea);
            }

            ResultadoCalculoViewModel listDialog = new ResultadoCalculoViewModel(resultadoGeneracion) { IsVisibleImprimir = false };

            IWindowManager windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
            // The window manager is resolved from the container, and the dialog is opened through
            // the application Dispatcher so it runs on the UI thread.
            System.Windows.Application.Current.Dispatcher.Invoke(new System.Func<bool?>(() => windowManager.ShowDialog(listDialog)));
        }
    }
}
