/*
 * Shows Modelo 111 withholding records for the selected company, keeping only the
 * economic-activities category. The user picks a year, a period and a tax agency, and the view
 * shows column totals, an Excel export and a printable report. Changing the company, year, period
 * or agency calls RefreshList, which queues a background load under a lock. That load asks
 * DeclaracionService for subkeys 1 to 5 of the chosen period. For the added "Anual" period it
 * repeats this over every monthly or quarterly period, depending on the company's Modelo111Mensual
 * flag. Initialization also runs on a background task, filling the year, the periods and the
 * agencies behind a loading indicator.
 */
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Profesionales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Profesionales;

public class EditAcumuladosActividadesEconomicasViewModel : BaseEditWithListViewModel<EmpresaLaboralDto, EmpresaLaboralListDto>, IEditAcumuladosActividadesEconomicasViewModel
{
    /// <summary>
    /// Static, so every instance shares one aggregator, resolved from the container on first read
    /// of EventAggregatorInterno.
    /// </summary>
    private static IEventAggregator eventAggregatorInterno;

    private int ejercicio;
    private TipoPeriodoDto selectedPeriodo;
    private IList<TipoPeriodoDto> periodos;
    private IList<RegistroModeloDto> listado;
    private Dictionary<EAgenciaTributariaPresentacionIrpf, string> agenciasTributariasPresentacionIrpf;
    private EAgenciaTributariaPresentacionIrpf selectedAgencia;
    /// <summary>
    /// Each background refresh takes this lock, so only one RunRefreshList of this instance runs at
    /// a time and overlapping changes are processed in turn.
    /// </summary>
    private readonly object refreshListLock = new object();

    public EditAcumuladosActividadesEconomicasViewModel(
        IEmpresaLaboralService service,
        IEventAggregator eventAggregator,
        EmpresaLaboralDto currentItemSimply,
        IAcumuladoIRPFService acumuladoIRPFService,
        ITrabajadorService trabajadorService,
        IDeclaracionService declaracionService,
        IPreferenciaService preferenciaService,
        IEmpresaService empresaService,
        IEmpresaLaboralService empresaLaboralService,
        IListadoService listadoService)
        : base(service, eventAggregator, currentItemSimply)
    {
        NotifyOfPropertyChange(() => SelectedItem.IsNew);
        DeclaracionService = declaracionService;
        EmpresaLaboralService = empresaLaboralService;
        EmpresaService = empresaService;
        ListadoService = listadoService;

        // Subscribes to the shared aggregator, not the one given to the base constructor.
        // Initialize starts a task, so the constructor returns before the periods and agencies are
        // loaded.
        EventAggregatorInterno.Subscribe(this);
        Initialize();
    }

    /// <summary>
    /// The agencies are rebuilt first and write the selected agency through its field, so only the
    /// single RefreshList that follows reloads, and it reads the new agency.
    /// </summary>
    protected override void OnSelectedItemChanged()
    {
        base.OnSelectedItemChanged();
        RefreshAgenciasTributariasPresentacionIrpf();
        RefreshList();
    }

    #region Initialization

    private void Initialize()
    {
        System.Threading.Tasks.Task.Run(() =>
        {
            RunInitialize();
        });
    }

    private void RunInitialize()
    {
        // The panel stays hidden while the year, periods and agencies load off the UI thread.
        LoadingIndicatorVisible = true;
        GeneralPanelVisibility = Visibility.Collapsed;
        SetReportName("ActividadesEconomicasReport");

        // Moving the year from its initial 0 goes through the setter and queues a refresh. That
        // refresh changes nothing while no period is selected, or empties the list if no company
        // is set.
        Ejercicio = DateTime.Now.Year;
        Periodos = GetAllPeriodos();
        RefreshAgenciasTributariasPresentacionIrpf();

        LoadingIndicatorVisible = false;
        GeneralPanelVisibility = Visibility.Visible;
    }

    public override bool CanCloseTab(bool fromMainWindow = false)
    {
        // The base close check runs only when the company or any loaded record has unsaved
        // changes; otherwise the tab closes without it.
        if (SelectedItem.HasChanges || (Listado != null && Listado.Any(x => x != null && x.HasChanges)))
            return base.CanCloseTab(fromMainWindow);

        return true;
    }

    #endregion

    #region Properties
    private Visibility generalPanelVisibility;
    private bool loadingIndicatorVisible;

    public Visibility GeneralPanelVisibility
    {
        get { return generalPanelVisibility; }
        set
        {
            generalPanelVisibility = value;
            NotifyOfPropertyChange("GeneralPanelVisibility");
        }
    }

    public bool LoadingIndicatorVisible
    {
        get { return loadingIndicatorVisible; }
        set
        {
            loadingIndicatorVisible = value;
            NotifyOfPropertyChange("LoadingIndicatorVisible");
        }
    }

    public IDeclaracionService DeclaracionService { get; set; }

    public IEmpresaLaboralService EmpresaLaboralService { get; set; }

    public static IEventAggregator EventAggregatorInterno
    {
        get
        {
            if (eventAggregatorInterno == null)
            {
                eventAggregatorInterno = Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Resolve<IEventAggregator>();
            }

            return eventAggregatorInterno;
        }
    }

    public int Ejercicio
    {
        get { return ejercicio; }
        set
        {
            // Assigning the same year is ignored, so it causes no reload.
            if (ejercicio != value)
            {
                ejercicio = value;
                NotifyOfPropertyChange("Ejercicio");
                RefreshList();
            }
        }
    }

    public TipoPeriodoDto SelectedPeriodo
    {
        get { return selectedPeriodo; }
        set
        {
            // As with the year, reselecting the current period does not reload.
            if (selectedPeriodo != value)
            {
                selectedPeriodo = value;
                NotifyOfPropertyChange("SelectedPeriodo");
                RefreshList();
            }
        }
    }

    public IList<TipoPeriodoDto> Periodos
    {
        // Builds the list on first read if the background initialization has not assigned it yet.
        get
        {
            if (periodos == null)
                periodos = GetAllPeriodos();
            return periodos;
        }
        set
        {
            periodos = value;
            NotifyOfPropertyChange("Periodos");
        }
    }

    /// <summary>
    /// Sum over nullable decimals skips null values and gives 0 for an empty list; a null list also
    /// gives 0.
    /// </summary>
    public decimal? PercepcionesTotales => Listado == null ? 0 : Listado.Select(x => x.Percepcion).Sum();

    public decimal? RetencionesTotales => Listado == null ? 0 : Listado.Select(x => x.Retenciones).Sum();

    public decimal? ValoracionesTotales => Listado == null ? 0 : Listado.Select(x => x.Valoracion).Sum();

    public decimal? IngresosACuentaTotales => Listado == null ? 0 : Listado.Select(x => x.IngresoACuenta).Sum();

    public decimal? IngresosACuentaRepercutidoTotales => Listado == null ? 0 : Listado.Select(x => x.IngresoACuentaRepercutido).Sum();

    private IEmpresaService EmpresaService { get; set; }

    private IListadoService ListadoService { get; set; }

    public virtual IList<RegistroModeloDto> Listado
    {
        get { return listado; }
        set
        {
            listado = value;
            NotifyOfPropertyChange("Listado");
            // The totals are read from the list, so they change with it.
            NotifyOfPropertyChange("PercepcionesTotales");
            NotifyOfPropertyChange("RetencionesTotales");
            NotifyOfPropertyChange("ValoracionesTotales");
            NotifyOfPropertyChange("IngresosACuentaTotales");
            NotifyOfPropertyChange("IngresosACuentaRepercutidoTotales");
        }
    }

    #endregion

    #region Data init

    /// <summary>
    /// Appends an "Anual" entry with code "OA" to the service's periods; RunRefreshList recognises
    /// it by its description, not its code.
    /// </summary>
    protected IList<TipoPeriodoDto> GetAllPeriodos()
    {
        var allPeriodos = DeclaracionService.GetAllTiposPeriodo();
        allPeriodos.Add(new PeriodoMensualDto { Codigo = "OA", Descripcion = "Anual" });

        return allPeriodos;
    }

    public Dictionary<EAgenciaTributariaPresentacionIrpf, string> AgenciasTributariasPresentacionIrpf
    {
        get { return agenciasTributariasPresentacionIrpf; }
        set
        {
            if (value != agenciasTributariasPresentacionIrpf)
            {
                agenciasTributariasPresentacionIrpf = value;
                NotifyOfPropertyChange("AgenciasTributariasPresentacionIrpf");
            }
        }
    }

    public EAgenciaTributariaPresentacionIrpf SelectedAgencia
    {
        get { return selectedAgencia; }
        set
        {
            // Only a different agency reloads the list.
            if (value != selectedAgencia)
            {
                selectedAgencia = value;
                NotifyOfPropertyChange(nameof(SelectedAgencia));
                RefreshList();
            }
        }
    }

    /// <summary>
    /// Keys are the agencies the service returns for the company's NIF/CIF, and each value is the
    /// enum name as text. The first key becomes the selection, or the enum default when the service
    /// returns none. Writing the field skips the setter's RefreshList.
    /// </summary>
    private void RefreshAgenciasTributariasPresentacionIrpf()
    {
        if (SelectedItem != null)
        {
            if (DeclaracionService != null)
            {
                AgenciasTributariasPresentacionIrpf = DeclaracionService
                    .GetAgenciasTributariaParaCalcular(SelectedItem.Empresa.NifCif)
                    .ToList()
                    .ToDictionary(x => x, x => x.ToString());

                selectedAgencia = AgenciasTributariasPresentacionIrpf.FirstOrDefault().Key;
                NotifyOfPropertyChange<EAgenciaTributariaPresentacionIrpf>(() => SelectedAgencia);
            }
        }
        else
        {
            // With no company the agency list is cleared, but the selected agency keeps its last
            // value.
            AgenciasTributariasPresentacionIrpf = null;
        }
    }

    #endregion

    #region Data Grid


    public void RefreshList()
    {
        // Loading runs off the UI thread, so property setters return before Listado is replaced.
        // Refreshes run one at a time, each reading the choices current when it starts, so the
        // last one to run shows the latest period, year and agency.
        System.Threading.Tasks.Task.Run(() =>
        {
            lock (refreshListLock) RunRefreshList();
        });
    }

    /// <summary>
    /// With no company the list becomes empty. With a company but no period nothing changes, and
    /// the earlier list stays shown.
    /// </summary>
    private void RunRefreshList()
    {
        if (SelectedItem != null)
        {
            if (SelectedPeriodo != null)
            {
                LoadingIndicatorVisible = true;
                GeneralPanelVisibility = Visibility.Hidden;

                // The company is reloaded without its work centres, to read its Modelo111Mensual
                // flag and its NIF/CIF.
                var empresaLaboral = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(this.SelectedItem.Id);

                // For the annual view, the records of each monthly period, or of each quarterly
                // one when Modelo111Mensual is false, are joined in the order the service returns
                // those periods.
                if (SelectedPeriodo.Descripcion == "Anual")
                {
                    var listadoResult = new List<RegistroModeloDto>();
                    var tiposPeriodos = empresaLaboral.Modelo111Mensual ? DeclaracionService.GetTiposPeriodoMensuales() : DeclaracionService.GetTiposPeriodoTrimestrales();

                    foreach (var tiposPeriodo in tiposPeriodos)
                    {
                        listadoResult.AddRange(GetListado(empresaLaboral, tiposPeriodo, SelectedAgencia));
                    }

                    Listado = listadoResult;
                }
                else
                {
                    Listado = GetListado(empresaLaboral, SelectedPeriodo, SelectedAgencia);
                }

                // Listado is assigned a second time, so its notifications fire twice. Only rows
                // whose TipoPercepcion equals that exact text remain.
                if (Listado != null)
                {
                  
                    // Actividades económicas
                    Listado = Listado.Where(x => x.TipoPercepcion == "II. Actividades económicas").ToList();
                }

                LoadingIndicatorVisible = false;
                GeneralPanelVisibility = Visibility.Visible;
            }
        }
        else
        {
            Listado = new List<RegistroModeloDto>();
        }
    }


    /// <summary>
    /// Makes five service calls, for subkeys "1" to "5" as strings, using the current Ejercicio,
    /// and joins the results in subkey order. An annual view over N periods therefore makes 5×N
    /// calls.
    /// </summary>
    private IList<RegistroModeloDto> GetListado(EmpresaLaboralDto empresaLaboral, TipoPeriodoDto periodo, EAgenciaTributariaPresentacionIrpf agencia)
    {
        List<RegistroModeloDto> listado = new();

        for (int subClave = 1; subClave <= 5; subClave++)
        {
            var listadoPorSubClave = DeclaracionService.GetListadoModelo111(empresaLaboral.Empresa.NifCif, Ejercicio, periodo, subClave.ToString(), agencia);
            listado.AddRange(listadoPorSubClave);
        }
        return listado;
    }

    #endregion

    #region Event Handler

    /// <summary>
    /// The table argument is not used; the export reads the grid tvListado111 from the attached
    /// ListadoDatosModelo111View and does nothing if another view is attached.
    /// </summary>
    public void Export2Excel(TableView table)
    {
        var view = this.GetView() as ListadoDatosModelo111View;
        if (view == null) return;

        if (view.tvListado111 != null)
        {
            MemoryStream workStream = new MemoryStream();
            XlsExportOptions options = new XlsExportOptions(TextExportMode.Text, false);

            // Columns are fitted before export, so the exported widths match their content.
            view.tvListado111.BestFitColumns();

            view.tvListado111.ExportToXls(workStream, options);

            // The file name is the label with spaces turned into underscores, then an underscore
            // and a timestamp in yyyyMMddhhmmss form; hh is the 12-hour clock.
            ExcelManager.OpenExcel(workStream, Resources.Labels.ListadoDatosModelo111.Replace(" ", "_") + "_" + DateTime.Now.ToString("yyyyMMddhhmmss") + ".xls");
        }
    }

    public void ClickImprimir(TableView table)
    {
        // Sets the report name again before Print, the same name RunInitialize sets.
        SetReportName("ActividadesEconomicasReport");
        Print();
    }

    /// <summary>
    /// The Ejercicio parameter joins the year and the period, e.g. year Y with "Anual" gives "Y -
    /// Anual", and with no period just "Y".
    /// </summary>
    public override Dictionary<string, object> GetReportParameters()
    {
        return new Dictionary<string, object>
        {
            { "NombreEmpresa", this.SelectedItem.Empresa.NombreEmpresaWithCodigo },
            { "Ejercicio",  this.Ejercicio.ToString() + (this.SelectedPeriodo != null ? " - " + SelectedPeriodo.Descripcion : string.Empty) },
            { "Cif", this.SelectedItem.Empresa.NifCif }
        };
    }

    /// <summary>
    /// The report prints the filtered list currently shown, with the same rows as the grid.
    /// </summary>
    public override object GetReportDataSource()
    {
        return Listado;
    }

    #endregion
}
