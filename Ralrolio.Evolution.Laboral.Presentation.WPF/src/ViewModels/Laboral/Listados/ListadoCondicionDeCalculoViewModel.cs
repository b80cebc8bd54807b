/*
 * Builds one printable report of payroll calculation conditions for the selected workers in a
 * single month and shows it in a ribbon preview. Setting the initial period snaps both bounds to
 * that month and reloads companies in the background. Printing validates, shows a loading
 * indicator, and builds the report off the UI thread. Each worker that has data adds the pages of
 * its own sub-report to a master report, and the master's page count decides between a warning and
 * the preview.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Ralrolio.Evolution.Reports;
using Caliburn.Micro;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    [AccessPermissionRestriction(permission: "AccesoHistoricoCondicionesCalculos")]
    public class
        ListadoCondicionDeCalculoViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel, IListadoCondicionDeCalculoViewModel
    {
        #region ConstructLifeCycle

        public ListadoCondicionDeCalculoViewModel(IListadoService listadoService, IWindowManager windowManager)
            : base(listadoService)
        {
            this.WindowManager = windowManager;

            TipoCargaTrabajadores = TipoCargaTrabajadores.Trabajadores;
        }

        #endregion

        #region Ventana

        private IWindowManager WindowManager { get; set; }

        #endregion

        #region Periodo

        public override DateTime PeriodoInicial
        {
            get { return base.PeriodoInicial; }
            // Any date selects a whole month, so 15 March gives 1 March to the end of March; both
            // backing fields are written directly and both bounds are notified here.
            set
            {
                this.periodoInicial = value.StartOfMonth();
                this.periodoFinal = value.EndOfMonth();

                NotifyOfPropertyChange(() => PeriodoInicial);
                NotifyOfPropertyChange(() => PeriodoFinal);

                // The company reload is started without awaiting, so the setter returns before the
                // company list changes.
                Task.Factory.StartNew(LoadEmpresas);
            }
        }

        #endregion

        #region Mensajes

        #region ClickImprimir

        /// <summary>
        /// If report creation fails, the exception is caught and its message shown, and the loading
        /// indicator is cleared on both the success and failure paths.
        /// </summary>
        public async void ClickImprimir()
        {
            if (!Validate())
            {
                return;
            }

            IsLoadingDecoratorVisible = true;

            Func<ReportBase> func = () => CreateReport();
            ReportBase report;
            try
            {
                // CreateReport runs on a pool thread so the UI stays responsive while each
                // worker's data is fetched.
                report = await Task.Factory.StartNew(func);
            }
            catch (Exception ex)
            {
                IsLoadingDecoratorVisible = false;
                DisplayMessagesHelper.ShowMessageBox(string.Empty, ex.Message, MessageBoxImage.Error);
                return;
            }

            IsLoadingDecoratorVisible = false;

            // The master has no pages when no worker was selected or none of the selected workers
            // returned rows.
            if (report.Pages.Count == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.InformeSinDatos, MessageBoxImage.Warning);
            }
            else
            {
                // The preview is modal, so the print tool is disposed only after it closes, and
                // the preview window's layout state is not saved.
                using (var reportPrintTool = new DevExpress.XtraReports.UI.ReportPrintTool(report))
                {
                    reportPrintTool.PreviewForm.SaveState = false;
                    reportPrintTool.PreviewForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    reportPrintTool.ShowRibbonPreviewDialog();
                }
            }
        }
        #endregion

        private ReportBase CreateReport()
        {
            var reportMaster = new ReportBase();
            // The empty master is rendered before other reports' pages are appended to it.
            reportMaster.CreateDocument();

            //ordenamos todo por codigoEmpresa,codigoCentro,codigoTrabajador
            foreach (TrabajadorListadoDto trabajador in
                Trabajadores.Where(w => w.IsSelected).OrderBy(x => x.CodigoEmpresa)
                    .ThenBy(y => y.CodigoCentro).ThenBy(z => z.CodigoTrabajador).ToList())
            {
                // Only PeriodoInicial is passed, since the setter limits the period to one month.
                IList<DatosCalculoNominaDto> listado = ListadoService.GetCondicionDeCalculo(trabajador, PeriodoInicial);

                if (listado.Count() > 0)
                {
                    // A new named report is resolved for each worker, with the culture code passed
                    // as a constructor parameter override.
                    var report = ContainerBootstrapper.Container.Resolve<ReportBase>("ResumenCalculoNominaReport",
                        new ParameterOverride("cultureCode", CultureCode));
                    report.DataSource = listado;
                    report.CreateDocument();

                    // Pages are appended in the sorted loop order of company, centre and worker,
                    // which keeps the printout grouped.
                    reportMaster.Pages.AddRange(report.Pages);
                }
            }

            return reportMaster;
        }
        #endregion
    }
}
