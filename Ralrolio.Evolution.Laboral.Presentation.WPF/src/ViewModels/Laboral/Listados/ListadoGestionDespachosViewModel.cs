/*
 * A WPF screen view model that lists GestionDespachoDto records for a range of periods, reloading
 * the list whenever the range changes or a matching message arrives through the shared event
 * aggregator. The constructor stores both services, sets both period bounds to the current date,
 * subscribes to the aggregator and then loads once, so ListadoService must already be set at that
 * point. Each load asks ListadoService.GetGestionDespachos for the bounds as the two properties
 * return them and swaps in a new collection. The view's grid drives the Excel export and the print
 * preview settings.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.AplicacionesRalrolio;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    [AccessPermissionRestriction("AccesoListadoGestionDespachos")]
    public class ListadoGestionDespachosViewModel : DXDockingScreen, IListadoGestionDespachosViewModel, IHandle<CalculoNominaDtoMessage>, IHandle<CentroDtoMessage>, IHandle<UpdateDtoMessage>
    {
        /// <summary>
        /// Static, so one aggregator instance is shared by every instance of this view model once
        /// the EventAggregator getter has resolved it.
        /// </summary>
        private static IEventAggregator eventAggregator;
        private ObservableCollection<GestionDespachoDto> gestionDespachoList;
        private DateTime periodoinicial;
        private DateTime periodoFinal;

        #region Constructors

        public ListadoGestionDespachosViewModel(IWindowManager windowManager, IListadoService listadoService)
        {
            WindowManager = windowManager;
            ListadoService = listadoService;
            this.periodoinicial = DateTime.Now;
            this.periodoFinal = DateTime.Now;
            // Subscribing registers the three Handle methods below; the initial load then fills
            // the list before the screen is shown.
            EventAggregator.Subscribe(this);
            LoadDespachos();
        }

        #endregion Constructors

        #region Services and Behaviors

        public static IEventAggregator EventAggregator
        {
            get
            {
                // Resolved from the container on first access only; every later access, from any
                // instance, returns the cached object.
                if (eventAggregator == null)
                    eventAggregator = ContainerBootstrapper.Resolve<IEventAggregator>();
                return eventAggregator;
            }
        }
        public IListadoService ListadoService { get; set; }
        public IWindowManager WindowManager { get; set; }

        #endregion Services and Behaviors

        #region Properties

        public ObservableCollection<GestionDespachoDto> GestionDespachoList
        {
            get { return gestionDespachoList; }
            set
            {
                if (value != gestionDespachoList)
                {
                    gestionDespachoList = value;
                    NotifyOfPropertyChange("GestionDespachoList");
                }
            }
        }

        public DateTime PeriodoInicial
        {
            // The stored raw date is passed through StartOfMonth on the way out, so the setter's
            // comparison below uses the raw value, not the one this getter returns.
            get { return this.periodoinicial.StartOfMonth(); }
            set
            {
                if (value != this.periodoinicial)
                {
                    this.periodoinicial = value;
                    NotifyOfPropertyChange("PeriodoInicial");
                    LoadDespachos();
                }
            }
        }

        public DateTime PeriodoFinal
        {
            get { return this.periodoFinal.EndOfMonth(); }
            set
            {
                // The lower-bound check uses the PeriodoInicial getter, so a value earlier than it
                // is dropped with no notification and no reload; PeriodoInicial's setter has no
                // matching check against PeriodoFinal.
                if (value != this.periodoFinal && value >= this.PeriodoInicial)
                {
                    this.periodoFinal = value;
                    NotifyOfPropertyChange("PeriodoFinal");
                    LoadDespachos();
                }
            }
        }

        #endregion Properties

        #region Methods

        private void LoadDespachos()
        {
            // A new collection is built on every call, so the GestionDespachoList setter always
            // sees a different reference and raises the change notification.
            this.GestionDespachoList = new ObservableCollection<GestionDespachoDto>(this.ListadoService.GetGestionDespachos(PeriodoInicial, PeriodoFinal));
        }

        #endregion Methods

        #region Table and exports

        public override TableView GetTableView()
        {
            TableView view = null;

            // GetView gives nothing usable until the view is attached, in which case this method
            // returns null.
            var listado = GetView() as ListadoGestionDespachosView;
            if (listado != null)
                view = (TableView)listado.gridControl.View;

            return view;
        }

        public override void SetTableViewStyle(TableView table)
        {
            base.SetTableViewStyle(table);
            table.PrintColumnHeaderStyle = (Style)System.Windows.Application.Current.Resources["CustomPrintColumnHeaderWrapStyle"];
        }

        public override void Export(TableView table)
        {
            // A null argument falls back to this screen's own grid; if that is also unavailable,
            // nothing is exported.
            if (table == null)
                table = GetTableView();
            
            if (table != null)
            {
                var excelStream = new MemoryStream();
                // TextExportMode.Text writes cell values as their displayed text.
                var options = new XlsExportOptions(TextExportMode.Text, false);
                table.ExportToXls(excelStream, options);
                // The in-memory workbook goes to ExcelManager under a name built by
                // GetExcelFileName with the .xls extension.
                ExcelManager.OpenExcel(excelStream, GetExcelFileName(".xls"));
            }
        }

        public override void PreviewPrint(DocumentPreviewWindow preview, PrintableControlLink link)
        {
            preview.Title = "Listado gestión despachos";
            link.Landscape = true;
        }

        #endregion Table and exports

        #region Message Handlers

        public void Handle(CalculoNominaDtoMessage message)
        {
            // Any payroll-calculation message triggers a reload, with no check on its contents.
            LoadDespachos();
        }

        public void Handle(CentroDtoMessage message)
        {
            // Only an exact CentroDto runtime type reloads; a type derived from CentroDto does not
            // match this comparison.
            if (message != null && message.Dto.GetType() == typeof(CentroDto))
                LoadDespachos();
        }

        public void Handle(UpdateDtoMessage message)
        {
            // Likewise, only a DTO whose runtime type is exactly EmpresaLaboralDto causes a
            // reload.
            if (message != null && message.Dto.GetType() == typeof(EmpresaLaboralDto))
                LoadDespachos();
        }

        #endregion Message Handlers
    }
}
