/*
 * Shows a calculation result as a dockable screen and raises change notifications when the result
 * or the selected line is replaced. Export finds the hosting DXWindow and its
 * ListadoResumenNominaFicherosView, then writes that view's grid to XLS in memory for ExcelManager
 * to open. OpenFile starts the process named by the selected line's Columna05.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;

using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;

using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados;
using Ralrolio.Evolution.Presentation.ViewModels.Interfaces.Auxiliar;
using System.Windows.Controls;
using Ralrolio.Evolution.Presentation.Resources;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    public class ListadoResumenNominaFicherosViewModel : DXDockingScreen, IResultadoCalculoViewModel
    {
        ResultadoCalculoDto resultado;

        LineaResultadoCalculoDto selectedLinea;

        public ListadoResumenNominaFicherosViewModel(ResultadoCalculoDto resultado)
        {
            DisplayName = Labels.Resultado;
            this.Resultado = resultado;
        }

        public ResultadoCalculoDto Resultado
        {
            get
            {
                return resultado;
            }
            set
            {
                resultado = value;
                this.NotifyOfPropertyChange("Resultado");
            }
        }

        public LineaResultadoCalculoDto SelectedLinea
        {
            get { return selectedLinea; }
            set
            {
                selectedLinea = value;
                this.NotifyOfPropertyChange("SelectedLinea");
            }
        }

        /// <summary>
        /// The table argument is never read. The exported grid is tvResultadoCalculo from the view
        /// found through GetView, and the method returns silently unless the view is a DXWindow
        /// holding that content.
        /// </summary>
        public void Export(TableView table)
        {
            var dxWindow = this.GetView() as DevExpress.Xpf.Core.DXWindow;
            if (dxWindow == null) return;

            var view = dxWindow.Content as ListadoResumenNominaFicherosView;

            if (view == null) return;

            if (view.tvResultadoCalculo != null)
            {
                var stream = new MemoryStream();

                XlsExportOptions xlsExportOptions = new XlsExportOptions(TextExportMode.Text, false);
                // Columns are fitted before the export call, so the widths sized to content are
                // already in place when the grid is written.
                view.tvResultadoCalculo.BestFitColumns();
                view.tvResultadoCalculo.ExportToXls(stream, xlsExportOptions);

                // hh is the 12-hour hour, so a time of 14:05:09 puts 020509 at the end of the
                // name.
                ExcelManager.OpenExcel(stream, "File_" + DateTime.Now.ToString("yyyyMMddhhmmss") + ".xls");
            }
        }

        public void OpenFile()
        {
            // Nothing happens when no line is selected or Columna05 is null or empty.
            if (SelectedLinea != null && !string.IsNullOrEmpty(SelectedLinea.Columna05))
            {
                Process.Start(SelectedLinea.Columna05);
            }
        }
    }
}
