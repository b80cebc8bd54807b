using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Presentation.Error;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Menu;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Profesionales
{
    /// <summary>
    /// Editable list of the professionals' invoices of the selected company, resident or
    /// non-resident as the subclass says; invoices can also be imported from a file.
    /// </summary>
    public abstract class BaseEditableListFacturaProfesionalViewModel : BaseEditableListViewModel<FacturaProfesionalDto>
    {
        private const string ImportarFichero = "ImportarDesdeFichero";

        /// <summary>
        /// Columns read from each spreadsheet row: the fields of an invoice line and its origin.
        /// </summary>
        private const int ColumnasExcel = 16;

        protected BaseEditableListFacturaProfesionalViewModel(IFacturaProfesionalService service, IEmpresaLaboralService empresaLaboralService, IEventAggregator eventAggregator, ILayoutService layoutService,
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider, IRalrolioUserService ralrolioUserService, ITrabajadorService trabajadorService, IPreferenciaService preferenciaService, bool residente)
            : base(service, eventAggregator, layoutService)
        {
            FacturaProfesionalService = service;
            EmpresaLaboralService = empresaLaboralService;
            RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
            RalrolioUserService = ralrolioUserService;
            TrabajadorService = trabajadorService;
            PreferenciaService = preferenciaService;
            Residente = residente;
        }

        protected IFacturaProfesionalService FacturaProfesionalService { get; }

        protected IEmpresaLaboralService EmpresaLaboralService { get; }

        protected IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; }

        protected IRalrolioUserService RalrolioUserService { get; }

        protected ITrabajadorService TrabajadorService { get; }

        protected IPreferenciaService PreferenciaService { get; }

        /// <summary>
        /// True for the invoices of resident professionals.
        /// </summary>
        public bool Residente { get; }

        /// <summary>
        /// The choices of the toolbar's import button; empty where the list imports nothing.
        /// </summary>
        public IList<ContextMenuOption> ImportDataOptionItems { get; private set; } = new List<ContextMenuOption>();

        protected void InitializeImportDataOptionItems()
        {
            ImportDataOptionItems = new List<ContextMenuOption>
            {
                new ContextMenuOption { Title = Resources.Labels.ImportarDesdeFichero, Action = ImportarFichero }
            };
            NotifyOfPropertyChange(() => ImportDataOptionItems);
        }

        /// <summary>
        /// The invoices of the selected company, of every year.
        /// </summary>
        public override void GetItems()
        {
            var empresa = RalrolioUserProvider.GetCurrentUser()?.SelectedEmpresa;
            ItemsList = new ObservableCollection<FacturaProfesionalDto>(empresa == null
                ? new List<FacturaProfesionalDto>()
                : FacturaProfesionalService.GetFacturasProfesional(null, empresa.Id, null, Residente));
        }

        /// <summary>
        /// A new grid row is an invoice of the selected company with the service's defaults: a new
        /// professional, resident or not as the list is, settled today.
        /// </summary>
        public override void NewItem(InitNewRowEventArgs args)
        {
            var dto = (args.Source as TableView)?.NewItemRowData.Row as FacturaProfesionalDto;
            var empresa = RalrolioUserProvider.GetCurrentUser()?.SelectedEmpresa;
            if (dto != null)
            {
                var nueva = FacturaProfesionalService.NewDto();
                nueva.Profesional.Residente = Residente;
                dto.Profesional = nueva.Profesional;
                dto.FechaLiquidacion = nueva.FechaLiquidacion;
                if (empresa != null) dto.Empresa = new EmpresaListDto { Id = empresa.Id };
            }
            base.NewItem(args);
        }

        /// <summary>
        /// Imports the invoice lines of the file the user picks: a text file of lines, or a
        /// spreadsheet (by its extension) whose rows are read as lines.
        /// </summary>
        public async Task ImportDataOption(ContextMenuOption option)
        {
            var dialog = new OpenFileDialog();
            if (option == null || option.Action != ImportarFichero || dialog.ShowDialog() != true) return;

            var excel = Path.GetExtension(dialog.FileName).StartsWith(".xls", System.StringComparison.OrdinalIgnoreCase);
            var lineas = excel
                ? await ExcelManager.ReadAllLinesAsync(dialog.FileName, null, ColumnasExcel)
                : File.ReadAllLines(dialog.FileName).ToList();

            try
            {
                if (FacturaProfesionalService.ImportarFacturas(lineas, excel))
                {
                    GetItems();
                }
            }
            catch (ValidationException e)
            {
                // The toolbar drops the returned task: a refused line is shown here, after the lines stored before it.
                GetItems();
                ErrorHandler.HandleError(ErrorHandler.GetMostInnerMessage(e), e, true);
            }
        }
    }
}
