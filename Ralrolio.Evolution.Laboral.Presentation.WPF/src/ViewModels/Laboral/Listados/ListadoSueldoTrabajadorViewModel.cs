/*
 * Shows the payslip salary list of one worker record, picked through a chain of dependent choices.
 * Setting SelectedEmpresa loads its centres and picks the main one. That loads the centre's
 * workers and clears the worker, which empties the records and the chosen record, which in turn
 * clears Sueldos. Each setter drives the next, so one assignment refreshes every list below it.
 * The constructor starts the chain with the signed-in user's company, and ClickImprimir prints the
 * rows in Sueldos with the chosen names as parameters.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Reports;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// The salary history of a worker's record: company, centre, worker and record chosen in turn
    /// (the signed-in user's company first), each payslip's gross, deductions and net, with its
    /// extra pays.
    /// </summary>
    [AccessPermissionRestriction("AccesoHistoricoSalarios")]
    public class ListadoSueldoTrabajadorViewModel : DXDockingScreen
    {
        /// <summary>
        /// Backing fields of the chained properties. Set them only through the properties, so the
        /// lists below stay in step.
        /// </summary>
        private EmpresaListDto selectedEmpresa;
        private CentroListDto selectedCentro;
        private TrabajadorListDto selectedTrabajador;
        private FichaListDto selectedFicha;
        private IList<CentroListDto> centros;
        private IList<TrabajadorListDto> trabajadores;
        private IList<FichaListDto> fichas;
        private ObservableCollection<SueldoTrabajadorListadoDto> sueldos;

        public ListadoSueldoTrabajadorViewModel(IEmpresaLaboralService empresaLaboralService, ITrabajadorService trabajadorService, INominasService nominasService)
        {
            EmpresaLaboralService = empresaLaboralService;
            TrabajadorService = trabajadorService;
            NominasService = nominasService;
            SetReportName("ListadoSueldoTrabajador");
            // All companies are loaded once, and the user's company is matched by Id. When that
            // company is not in the list, the setter runs with null and leaves the lists empty.
            // When the user has no company, the setter never runs and the lists stay null.
            Empresas = EmpresaLaboralService.GetAllEmpresas();
            var seleccionada = RalrolioUserProvider.GetCurrentUser()?.SelectedEmpresa;
            if (seleccionada != null)
                SelectedEmpresa = Empresas.FirstOrDefault(e => e.Id == seleccionada.Id);
        }

        protected IEmpresaLaboralService EmpresaLaboralService { get; private set; }

        protected ITrabajadorService TrabajadorService { get; private set; }

        protected INominasService NominasService { get; private set; }

        public IList<EmpresaListDto> Empresas { get; private set; }

        public EmpresaListDto SelectedEmpresa
        {
            get => selectedEmpresa;
            set
            {
                // The field is set and notified before the centres load, because the
                // SelectedCentro setter reads SelectedEmpresa.EmpresaLaboralId.
                selectedEmpresa = value;
                NotifyOfPropertyChange(() => SelectedEmpresa);
                // Centres come only for a company that ExisteEmpresa confirms, ordered by Codigo.
                // Otherwise the list is empty, so the main-centre lookup below gives null.
                Centros = value != null && EmpresaLaboralService.ExisteEmpresa(value.Id)
                    ? EmpresaLaboralService.GetCentrosByEmpresa(value.Id).OrderBy(c => c.Codigo).ToList() : new List<CentroListDto>();
                SelectedCentro = Centros.FirstOrDefault(c => c.IsMainCentro);
            }
        }

        public IList<CentroListDto> Centros
        {
            get => centros;
            set { centros = value; NotifyOfPropertyChange(() => Centros); }
        }

        public CentroListDto SelectedCentro
        {
            get => selectedCentro;
            set
            {
                selectedCentro = value;
                NotifyOfPropertyChange(() => SelectedCentro);
                // Loads the centre's workers with no extra filter (0 and an empty search text).
                // The worker is then cleared, so a new centre never keeps a worker from the old
                // one.
                Trabajadores = value == null ? new List<TrabajadorListDto>()
                    : TrabajadorService.GetTrabajadoresBusqueda(SelectedEmpresa.EmpresaLaboralId, value.Id, 0, string.Empty);
                SelectedTrabajador = null;
            }
        }

        public IList<TrabajadorListDto> Trabajadores
        {
            get => trabajadores;
            set { trabajadores = value; NotifyOfPropertyChange(() => Trabajadores); }
        }

        public TrabajadorListDto SelectedTrabajador
        {
            get => selectedTrabajador;
            set
            {
                selectedTrabajador = value;
                NotifyOfPropertyChange(() => SelectedTrabajador);
                // Records come from the worker's full data. Exactly one record is picked at once;
                // with none or several, no record is picked and Sueldos becomes null.
                Fichas = value == null ? new List<FichaListDto>() : TrabajadorService.GetById(value.Id).Fichas.ToList();
                SelectedFicha = Fichas.Count == 1 ? Fichas[0] : null;
            }
        }

        public IList<FichaListDto> Fichas
        {
            get => fichas;
            set { fichas = value; NotifyOfPropertyChange(() => Fichas); }
        }

        public FichaListDto SelectedFicha
        {
            get => selectedFicha;
            set
            {
                selectedFicha = value;
                NotifyOfPropertyChange(() => SelectedFicha);
                OnFichaChanged();
            }
        }

        public ObservableCollection<SueldoTrabajadorListadoDto> Sueldos
        {
            get => sueldos;
            set { sueldos = value; NotifyOfPropertyChange(() => Sueldos); }
        }

        /// <summary>
        /// Virtual, so a derived screen can react to the record change. A null record gives null
        /// Sueldos, which ClickImprimir reads as nothing chosen.
        /// </summary>
        protected virtual void OnFichaChanged()
        {
            Sueldos = SelectedFicha == null ? null
                : new ObservableCollection<SueldoTrabajadorListadoDto>(NominasService.GetListadoSueldos(SelectedFicha.Id));
        }

        public override object GetReportDataSource()
        {
            // A list copy of the rows shown, or null when no record is chosen; a record without
            // payslips gives an empty list, not null.
            return Sueldos?.ToList();
        }

        /// <summary>
        /// The rows shown, printed with the company, centre and worker as parameters.
        /// </summary>
        public void ClickImprimir()
        {
            var filas = GetReportDataSource();
            if (filas == null)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ElijaUnaFicha);
                return;
            }
            // Resolved by ReportName with the screen's culture. Each parameter joins a code and a
            // name with " - ", so with no centre chosen the Centro parameter is just " - ".
            var report = ContainerBootstrapper.Container.Resolve<ReportBase>(ReportName, new ParameterOverride("cultureCode", CultureCode));
            report.SetReportParameterCollection(new Dictionary<string, object>
            {
                { "Empresa", SelectedEmpresa?.Codigo + " - " + SelectedEmpresa?.NombreEmpresa },
                { "Centro", SelectedCentro?.Codigo + " - " + SelectedCentro?.Nombre },
                { "Trabajador", SelectedTrabajador?.ToString() }
            });
            report.DataSource = filas;
            // The document is built before the preview opens. The print tool is disposed when the
            // method ends, after the modal preview closes.
            report.CreateDocument();
            using var tool = new DevExpress.XtraReports.UI.ReportPrintTool(report);
            tool.ShowRibbonPreviewDialog();
        }
    }
}
