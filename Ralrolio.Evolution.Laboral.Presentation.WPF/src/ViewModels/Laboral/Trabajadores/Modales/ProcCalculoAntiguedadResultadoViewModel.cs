/*
 * Runs the service's antigüedad calculation for every referenced Ficha of every worker in a list
 * and shows the results in a grid. From there the user can save the amounts, export the grid to an
 * Excel file or open a worker. The calculation starts in the constructor on a background task;
 * while it runs, Texto names the worker in progress and the grid panel is hidden. SaveAntiguedades
 * works on the rows that run produced and writes only those without a warning. Opening a worker is
 * handed to PantallaTrabajadorHelper together with the conductor and close action given at
 * construction.
 */
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Error;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Modales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Trabajadores.Modales;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Modales
{    

    #region Contracts

    #endregion

    #region ViewModel

    public class ProcCalculoAntiguedadResultadoViewModel : DXDockingScreen, IProcCalculoAntiguedadResultadoViewModel
    {
        private TrabajadorListadoDto selectedTrabajador;
        private string texto;
        private Visibility generalPanelVisibility;
        private Visibility textoVisibility;
        private bool loadingIndicatorVisible;

        #region Properties
        /// <summary>
        /// One row per referenced Ficha, not per worker. Because this is an auto-property, only the
        /// explicit notify at the end of the run tells the view about a new collection.
        /// </summary>
        public ObservableCollection<TrabajadorListadoDto> Resultado { get; set; }

        DevExpressConductorOneActive<IScreen> MyConductor { get; set; }
        Action<IScreen> MyCloseAction { get; set; }
        ITrabajadorService TrabajadorService { get; set; }
        IList<TrabajadorListadoDto> Trabajadores { get; set; }
        public TrabajadorListadoDto SelectedTrabajador
        {
            get { return selectedTrabajador; }
            set
            {
                selectedTrabajador = value;
                NotifyOfPropertyChange(() => SelectedTrabajador);
            }
        }
        public string Texto
        {
            get { return texto; }
            set
            {
                texto = value;
                NotifyOfPropertyChange(() => Texto);
            }
        }

        public Visibility GeneralPanelVisibility
        {
            get
            {
                return generalPanelVisibility;
            }
            set
            {
                generalPanelVisibility = value;
                // Assigning TextoVisibility here makes it raise its change notice; its getter is
                // derived from this panel's value.
                TextoVisibility = value;
                NotifyOfPropertyChange(() => GeneralPanelVisibility);
            }
        }
        public Visibility TextoVisibility
        {
            // A Hidden or Collapsed panel gives Visible and a Visible panel gives Collapsed, so
            // the progress text and the grid take turns.
            get { return generalPanelVisibility == System.Windows.Visibility.Collapsed || generalPanelVisibility == System.Windows.Visibility.Hidden ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
            set
            {
                textoVisibility = value;
                NotifyOfPropertyChange(() => TextoVisibility);
            }
        }

        // -------------------------------- PropertiesViewModel ------------------------------------------
        public bool LoadingIndicatorVisible
        {
            get { return loadingIndicatorVisible; }
            set
            {
                loadingIndicatorVisible = value;
                NotifyOfPropertyChange(() => LoadingIndicatorVisible);
            }
        }
        #endregion

        #region Constructors
        public ProcCalculoAntiguedadResultadoViewModel(ITrabajadorService trabajadorService, IList<TrabajadorListadoDto> trabajadores, DevExpressConductorOneActive<IScreen> conductor, Action<IScreen> closeAction)
            : base()
        {
            DisplayName = Labels.Resultado;
            Trabajadores = trabajadores;
            TrabajadorService = trabajadorService;

            MyConductor = conductor;
            MyCloseAction = closeAction;

            // Started last, after the workers and the service have been stored for the task to
            // read.
            CalcularAntiguedad();
        }

        #endregion

        #region Private methods
        private void CalcularAntiguedad()
        {
            // The task is not awaited, so the constructor returns while the calculation is still
            // running. A failure stops the run: the error is logged and shown, and Texto keeps
            // the worker the run stopped at.
            Task.Run(() => RunCalcularAntiguedad()).ContinueWith(t =>
            {
                // Only the indicator is reset here. The panel stays hidden, so the progress text
                // remains on screen.
                LoadingIndicatorVisible = false;
                ErrorHandler.HandleError(t.Exception.GetBaseException().Message, t.Exception.GetBaseException(), true);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }
        private void RunCalcularAntiguedad()
        {
            LoadingIndicatorVisible = true;
            GeneralPanelVisibility = Visibility.Hidden;

            Resultado = new ObservableCollection<TrabajadorListadoDto>();
            // A null list is accepted: the run ends with an empty result and the grid is shown.
            if (Trabajadores != null)
            {
                foreach (TrabajadorListadoDto trabajador in Trabajadores)
                {
                    Texto = string.Format("{0} {1} - {2} {3}", trabajador.CodigoEmpresa, trabajador.NombreEmpresa, trabajador.CodigoTrabajador, trabajador.NombreTrabajador);

                    // Makes one service call per referenced id. A worker with three ids yields
                    // three rows, and a worker with none yields no rows.
                    foreach(var idFichaReferida in trabajador.IdsFichasReferidas)
				    {
                        // The returned DTO becomes the row itself. The identity fields set below
                        // overwrite whatever it came back with, and IdFichaReferida is the key
                        // that SaveAntiguedades writes to.
                        TrabajadorListadoDto item = TrabajadorService.CalculateAntiguedad(idFichaReferida);
                        item.Id = trabajador.Id;
                        item.IdFichaReferida = idFichaReferida;
                        item.CodigoEmpresa = trabajador.CodigoEmpresa;
                        item.NombreEmpresa = trabajador.NombreEmpresa;
                        item.CodigoTrabajador = trabajador.CodigoTrabajador;
                        item.NombreTrabajador = trabajador.NombreTrabajador;

                        Resultado.Add(item);
                    }                   
                }
            }
            NotifyOfPropertyChange(() => Resultado);
            LoadingIndicatorVisible = false;
            GeneralPanelVisibility = Visibility.Visible;
        }
        #endregion

        #region Public methods

        public void SaveAntiguedades()
        {
            // Rows with HasAviso set are left out. For example, five rows of which two carry a
            // warning leave three to save.
            IList<TrabajadorListadoDto> resultado = Resultado.Where(t => t.HasAviso == false).ToList();

            // When nothing is left to save, only a message is shown and no service call is made.
            if(resultado.Count == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.NoHayNadaGuardar);
                return;
            }

            foreach (TrabajadorListadoDto item in resultado)
            {
                // Makes one call per row, in grid order, passing the calculated Importe and
                // ClaveCalculoConceptoSalarial. If a call throws, the rows before it stay written
                // and the completion message is not shown.
                TrabajadorService.SetAntiguedad(item.IdFichaReferida, item.Importe, item.ClaveCalculoConceptoSalarial, null);
            }

            DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ProcesoFinalizado);
        }

        /// <summary>
        /// Finds the grid through the window's content and returns silently if the view is not a
        /// DXWindow holding a ProcCalculoAntiguedadResultadoView.
        /// </summary>
        public void Export(TableView table)
        {
            var doc = GetView() as DevExpress.Xpf.Core.DXWindow;
            if (doc == null)
                return;

            var cnt = doc.Content as ProcCalculoAntiguedadResultadoView;
            if (cnt == null)
                return;

            if (cnt.tvAntiguedadesCalculadas != null)
            {
                MemoryStream mi = new MemoryStream();
                // TextExportMode.Text writes each cell as its displayed text.
                XlsExportOptions xlsExportOptions = new XlsExportOptions(TextExportMode.Text, false);
                cnt.tvAntiguedadesCalculadas.BestFitColumns();
                cnt.tvAntiguedadesCalculadas.ExportToXls(mi, xlsExportOptions);

                // The file name is the Antiguedades label plus a yyyyMMddhhmmss stamp. Because hh
                // is the 12-hour hour, 14:05:09 appears as 020509 in the time part.
                ExcelManager.OpenExcel(mi, Labels.Antiguedades + "_" + DateTime.Now.ToString("yyyyMMddhhmmss") + ".xls");
            }
        }

        /// <summary>
        /// Passes the current selection, which may be null, to the helper along with the service.
        /// </summary>
        public void OpenTrabajador()
        {
            PantallaTrabajadorHelper helper = new PantallaTrabajadorHelper(MyConductor, MyCloseAction);
            helper.OpenTrabajador(TrabajadorService, SelectedTrabajador);
        }
        #endregion                
    }

    #endregion
}
