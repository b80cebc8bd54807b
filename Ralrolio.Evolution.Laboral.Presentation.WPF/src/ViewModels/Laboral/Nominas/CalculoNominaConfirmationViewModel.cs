/*
 * Shows the payroll results of a calculation for confirmation, lets the user choose whether to
 * keep the calculated IRPF percentage, and closes with true on accept or false on cancel.
 * Selecting a row in the bound list opens a modal print preview of that payroll's receipt. The
 * receipt layout is resolved by name from the Unity container according to the receipt type. The
 * selection is then cleared, so picking the same row again opens the receipt again.
 */
using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Nominas;
using Ralrolio.Evolution.Reports;
using Unity;
using Unity.Resolution;
using System.Collections.Generic;
using System.Windows;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Nominas
{
    public class CalculoNominaConfirmationViewModel : DXDockingScreen, ICalculoNominaConfirmationViewModel
    {
        private bool mantenerPorcentajeIRPFCalculado;
        private NominaDto nominaSeleccionada;

        /// <summary>
        /// Set by whoever opens this screen; this class only exposes it for binding and never reads
        /// it.
        /// </summary>
        public IEnumerable<NominaDto> Nominas {get; set; }

        public bool MantenerPorcentajeIRPFCalculado
        {
            get { return this.mantenerPorcentajeIRPFCalculado; }
            set
            {
                // Only raises a change notification when the value actually changes.
                if (value != this.mantenerPorcentajeIRPFCalculado)
                {
                    this.mantenerPorcentajeIRPFCalculado = value;
                    this.NotifyOfPropertyChange(() => this.MantenerPorcentajeIRPFCalculado);
                }
            }
        }

        public NominaDto NominaSeleccionada
        {
            get { return nominaSeleccionada; }
            set
            {
                // The equality guard also stops the null reset below from looping, because that
                // reset re-enters this setter with null.
                if (value == this.nominaSeleccionada) return;
                this.nominaSeleccionada = value;

                this.NotifyOfPropertyChange(() => this.NominaSeleccionada);

                // The receipt is shown while the field still holds the selected payroll, since
                // VerRecibo reads it. Only after the preview is closed is it set back to null
                // through this same setter.
                if (value != null)
                {
                    this.VerRecibo();
                    this.NominaSeleccionada = null;
                    this.NotifyOfPropertyChange(() => this.NominaSeleccionada);
                }
            }
        }

        /// <summary>
        /// Requires NominaSeleccionada to be non-null, because every branch dereferences it. Blocks
        /// until the user closes the preview dialog.
        /// </summary>
        public void VerRecibo()
        {
            ReportBase report;

            // Each receipt type maps to one named report registration. Any type not listed here,
            // including Modelo3, falls through to "ReciboNominaOficial" in the final else.
            if (this.NominaSeleccionada.TipoReciboNomina == TipoReciboNominaEnum.Modelo1)
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNomina", new ParameterOverride("cultureCode",
                    this.CultureCode));
            }
            else if(this.NominaSeleccionada.TipoReciboNomina == TipoReciboNominaEnum.Modelo2)
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaConfidencial", new ParameterOverride("cultureCode",
                   this.CultureCode));
            }
            else if (this.NominaSeleccionada.TipoReciboNomina == TipoReciboNominaEnum.Modelo4)
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial2", new ParameterOverride("cultureCode",
                   this.CultureCode));

                // The "LiquidoVisibility" parameter must exist on the "ReciboNominaOficial2"
                // report, otherwise this indexer lookup fails.
                report.Parameters["LiquidoVisibility"].Value = "false";
            }
            else if (this.NominaSeleccionada.TipoReciboNomina == TipoReciboNominaEnum.Modelo5)
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial3", new ParameterOverride("cultureCode",
                    this.CultureCode));
            }
            else if (this.NominaSeleccionada.TipoReciboNomina == TipoReciboNominaEnum.Modelo6)
            {
                // Modelo6 and Modelo7 pass the culture code through Safe(), while the other
                // branches pass it unchanged.
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaEuskera", new ParameterOverride("cultureCode",
                   this.CultureCode.Safe()));
            }
            else if (this.NominaSeleccionada.TipoReciboNomina == TipoReciboNominaEnum.Modelo7)
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial2JaltaTo", new ParameterOverride("cultureCode",
                    this.CultureCode.Safe()));
            }
            else
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial", new ParameterOverride("cultureCode",
                    this.CultureCode));
            }

            // A one-element list, so the report renders exactly the selected payroll.
            report.DataSource = new List<NominaDto> { this.NominaSeleccionada };

            // Pages are built before the preview is shown.
            report.CreateDocument();

            // The print tool is disposed once the modal preview returns.
            using (ReportPrintTool printTool = new ReportPrintTool(report))
            {
                printTool.PreviewForm.SaveState = false;
                printTool.PreviewForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

                printTool.ShowRibbonPreviewDialog();
            }
        }
        
        public void Accept()
        {
            // True tells the caller the calculation was confirmed. Cancel passes false.
            this.TryClose(true);
        }

        public void Cancel()
        {
            this.TryClose(false);
        }
    }
}
