/*
 * Holds a calculation result for display and exports the result grid to an Excel file. Export
 * finds the view through its hosting window, fits the grid columns, writes them as XLS into an
 * in-memory stream and passes that stream to ExcelManager with a timestamped file name. Setting
 * Resultado raises a change notification so bound views refresh.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral
{
    using Ralrolio.Core.Presentation;
    using Ralrolio.Core.Presentation.Helpers;
    using Ralrolio.Evolution.Application.Dto.Auxiliar;
    using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces;
    using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral;
    using Resources;
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using DevExpress.Xpf.Grid;
    using DevExpress.XtraPrinting;

    public class ResultadoViewModel : DXDockingScreen, IResultadoViewModel
    {
        #region Fields

        private ResultadoCalculoDto resultado;

        #endregion Fields

        #region Constructor

        public ResultadoViewModel(ResultadoCalculoDto resultado)
        {
            this.DisplayName = Labels.Resultado;
            this.Resultado = resultado;
        }

        #endregion Constructor

        #region Methods

        public void Export(TableView table)
        {
            // Export returns without doing anything when the view is not a DXWindow or its content
            // is not a ResultadoView.
            var viewWindow = (base.GetView() as DevExpress.Xpf.Core.DXWindow);
            if (viewWindow == null)
                return;

            var view = viewWindow.Content as ResultadoView;
            if (view == null)
                return;
            if (view.tvResultadoCalculo != null)
            {
                var stream = new MemoryStream();
                var opts = new XlsExportOptions(TextExportMode.Text, false);
                // Columns are fitted first so the exported widths follow the cell content.
                view.tvResultadoCalculo.BestFitColumns();
                view.tvResultadoCalculo.ExportToXls(stream, opts);
                // The hh format gives a 12-hour clock with no AM/PM marker, so 02:05:09 and
                // 14:05:09 on the same day produce the same file name.
                ExcelManager.OpenExcel(stream, "File_" + DateTime.Now.ToString("yyyyMMddhhmmss") + ".xls");
            }
        }

        #endregion Methods

        #region Propiedades

        public ResultadoCalculoDto Resultado
        {
            get { return resultado; }
            set
            {
                resultado = value;
                NotifyOfPropertyChange(() => Resultado);
            }
        }

        #endregion Propiedades
    }
}
