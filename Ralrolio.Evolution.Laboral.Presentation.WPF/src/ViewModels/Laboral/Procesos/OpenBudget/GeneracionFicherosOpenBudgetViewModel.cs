/*
 * Builds per-company, per-month CSV exports from the companies, workers and period chosen on the
 * screen, plus a set of pay-concept flags. ExportExcel first validates the filters and resolves
 * the output folder through GetRuta. It then walks the period month by month, asking
 * ListadoService for the records of the selected companies and workers with the current flags. For
 * each company that returns cost rows it writes a CostData file and a CostDataDefinition file, and
 * every outcome becomes a line in a ResultadoCalculoDto. The collected lines are then shown in a
 * modal dialog. For the atrasos, liquidación and bonus concepts, the devengado and calculado flags
 * exclude each other: setting either one clears both before the new value is stored.
 */
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Restrictions;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Procesos.OpenBudget;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Caliburn.Micro;
using System;
using System.IO;
using System.Linq;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Procesos.OpenBudget
{
    [AccessPermissionRestriction("AccesoGeneracionFicherosOpenBudget")]
    public class GeneracionFicherosOpenBudgetViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel, IGeneracionFicherosOpenBudget, IOpenBudgetRestriction
    {
        #region Propiedades
        private IWindowManager WindowManager { get; set; }
        private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }

        /// <summary>
        /// Only nómina starts selected; every other concept flag starts false, so a fresh screen
        /// exports payroll data alone.
        /// </summary>
        private bool incluirNomina = true;
        public bool IncluirNomina
        {
            get { return incluirNomina; }
            set
            {
                // The equality guard keeps bindings that write back an unchanged value from
                // raising change notifications.
                if (value != incluirNomina)
                {
                    incluirNomina = value;
                    NotifyOfPropertyChange(() => IncluirNomina);
                }
            }
        }

        private bool incluirPagaExtra;
        public bool IncluirPagaExtra
        {
            get { return incluirPagaExtra; }
            set
            {
                if (value != incluirPagaExtra)
                {
                    incluirPagaExtra = value;
                    NotifyOfPropertyChange(() => IncluirPagaExtra);
                }
            }
        }

        private bool incluirFiniquito;
        public bool IncluirFiniquito
        {
            get { return incluirFiniquito; }
            set
            {
                if (value != incluirFiniquito)
                {
                    incluirFiniquito = value;
                    NotifyOfPropertyChange(() => IncluirFiniquito);
                }
            }
        }

        private bool incluirAtrasoDevengado;
        public bool IncluirAtrasoDevengado
        {
            get { return incluirAtrasoDevengado; }
            set
            {
                if (value != incluirAtrasoDevengado)
                {
                    // Clearing both atraso flags before storing the new value keeps at most one of
                    // devengado and calculado true. If calculado is true and devengado is set to
                    // true, the result is devengado true and calculado false. If devengado is then
                    // set to false, both end up false.
                    IncluirAtrasosReset();
                    incluirAtrasoDevengado = value;
                    NotifyOfPropertyChange(() => IncluirAtrasoDevengado);
                }
            }
        }
        private bool incluirAtrasoCalculado;
        public bool IncluirAtrasoCalculado
        {
            get { return incluirAtrasoCalculado; }
            set
            {
                if (value != incluirAtrasoCalculado)
                {
                    // Same exclusive rule as IncluirAtrasoDevengado, seen from the other flag:
                    // turning calculado on switches devengado off in the view through the reset's
                    // notifications.
                    IncluirAtrasosReset();
                    incluirAtrasoCalculado = value;
                    NotifyOfPropertyChange(() => IncluirAtrasoCalculado);
                }
            }
        }

        private bool incluirLiquidacionDevengado;
        public bool IncluirLiquidacionDevengado
        {
            get { return incluirLiquidacionDevengado; }
            set
            {
                if (value != incluirLiquidacionDevengado)
                {
                    // Same exclusive pairing as the atraso flags, applied to the two liquidación
                    // flags.
                    IncluirLiquidacionReset();
                    incluirLiquidacionDevengado = value;
                    NotifyOfPropertyChange(() => IncluirLiquidacionDevengado);
                }
            }
        }

        private bool incluirLiquidacionCalculado;
        public bool IncluirLiquidacionCalculado
        {
            get { return incluirLiquidacionCalculado; }
            set
            {
                if (value != incluirLiquidacionCalculado)
                {
                    // Turning this flag on clears IncluirLiquidacionDevengado first, so the two
                    // can never both be sent to the listing service.
                    IncluirLiquidacionReset();
                    incluirLiquidacionCalculado = value;
                    NotifyOfPropertyChange(() => IncluirLiquidacionCalculado);
                }
            }
        }

        /// <summary>
        /// Writes the backing fields directly rather than the properties, so the setters' own reset
        /// logic is not re-entered. It notifies both properties so the view unchecks whichever box
        /// was on.
        /// </summary>
        private void IncluirLiquidacionReset()
        {
            incluirLiquidacionDevengado = false;
            incluirLiquidacionCalculado = false;
            NotifyOfPropertyChange(() => IncluirLiquidacionDevengado);
            NotifyOfPropertyChange(() => IncluirLiquidacionCalculado);
        }

        /// <summary>
        /// Shared by both atraso setters; it runs only when the incoming value differs from the
        /// current one.
        /// </summary>
        private void IncluirAtrasosReset()
        {
            incluirAtrasoDevengado = false;
            incluirAtrasoCalculado = false;
            NotifyOfPropertyChange(() => IncluirAtrasoDevengado);
            NotifyOfPropertyChange(() => IncluirAtrasoCalculado);
        }

        private bool incluirBonusDevengado;
        public bool IncluirBonusDevengado
        {
            get { return incluirBonusDevengado; }
            set
            {
                if (value != incluirBonusDevengado)
                {
                    // Same exclusive pairing again, here for the bonus flags.
                    IncluirBonusReset();
                    incluirBonusDevengado = value;
                    NotifyOfPropertyChange(() => IncluirBonusDevengado);
                }
            }
        }

        private bool incluirBonusCalculado;
        public bool IncluirBonusCalculado
        {
            get { return incluirBonusCalculado; }
            set
            {
                if (value != incluirBonusCalculado)
                {
                    // Turning calculado on clears devengado through IncluirBonusReset before this
                    // value is stored.
                    IncluirBonusReset();
                    incluirBonusCalculado = value;
                    NotifyOfPropertyChange(() => IncluirBonusCalculado);
                }
            }
        }

        /// <summary>
        /// Field-level reset with notifications for both bonus flags, mirroring the atraso and
        /// liquidación resets.
        /// </summary>
        private void IncluirBonusReset()
        {
            incluirBonusDevengado = false;
            incluirBonusCalculado = false;
            NotifyOfPropertyChange(() => IncluirBonusDevengado);
            NotifyOfPropertyChange(() => IncluirBonusCalculado);
        }
        #endregion

        #region Constructores
        /// <summary>
        /// Only the window manager and authentication provider are stored here. The listing and
        /// preference services go to the base class, which exposes them as the ListadoService and
        /// PreferenciaService used below.
        /// </summary>
        public GeneracionFicherosOpenBudgetViewModel(IWindowManager windowManager,
                                            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider,
                                            IListadoService listadoService,
                                            IPreferenciaService preferenciaService)
            : base(listadoService, preferenciaService, null)
        {
            WindowManager = windowManager;
            RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Returns the common reports folder only when it is configured and exists on disk.
        /// Otherwise it throws DirectoryNotFoundException with a localized message. ExportExcel
        /// calls it before querying anything, so a bad folder stops the export before any file is
        /// touched.
        /// </summary>
        public override string GetRuta()
        {
            //Ruta
            var pref = PreferenciaService.GetPreferenciasComun();
            if (pref != null && !string.IsNullOrEmpty(pref.RutaInformes) && System.IO.Directory.Exists(pref.RutaInformes))
            {
                return pref.RutaInformes;
            }

            throw new DirectoryNotFoundException(Labels.ErrorRutaInformes);
        }

        public override void ExportExcel()
        {
            // Validate comes from the filter base class; when it fails, nothing is queried,
            // written or shown.
            if (Validate())
            {
                var dir = GetRuta();

                // Collects one summary line per written file, empty result or error, each tagged
                // with the company code, for the final dialog.
                var resultado = new ResultadoCalculoDto(Labels.Empresa);
                resultado.Columna02Tamanyo = 580;

                // Walks the range one month at a time from the first day of the start month. Each
                // pass covers the whole calendar month holding that date, so 01/01 to 31/03 gives
                // three passes: January, February and March.
                for (var date = PeriodoInicial.StartOfMonth(); date < PeriodoFinal.Value.EndOfDay(); date = date.AddMonths(1))
                {
                    //Generar del rango de periodos y de los seleccionados
                    var result = ListadoService.GetRegistrosOpenBudget(date.StartOfMonth(), date.EndOfMonth(), 
                        Empresas.Where(x => x.IsSelected).ToList(), 
                        Trabajadores.Where(x => x.IsSelected).ToList(),
                        IncluirNomina, IncluirPagaExtra, IncluirFiniquito, 
                        IncluirAtrasoDevengado, IncluirAtrasoCalculado,
                        IncluirLiquidacionDevengado, IncluirLiquidacionCalculado,
                        IncluirBonusCalculado, IncluirBonusDevengado);

                    // A month with no records at all gets a warning box naming that month, and the
                    // loop moves on to the next month. That month adds no summary lines.
                    if (result == null || result.Count == 0)
                    {
                        DisplayMessagesHelper.ShowMessageBox(Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.OpenBudget, string.Concat(Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.InformeSinDatosParaPeriodo, date.ToString("MM/yyyy")), MessageBoxImage.Exclamation);
                    }
                    else
                    {
                        foreach (var item in result)
                        {
                            // A company without cost rows gets one summary line, and neither of
                            // its files for that month is written or deleted.
                            if (item.CostDatas == null || item.CostDatas.Count == 0)
                            {
                                //Sin datos
                                resultado.AnyadirLinea(new LineaResultadoCalculoDto(item.CodigoEmpresa, string.Concat("No contiene datos que mostrar para el periodo ", date.ToString("MM/yyyy"))));
                            }
                            else
                            {

                                #region CostData

                                #region Hay que comprobar que haya datos
                                // Both files share the company code and the year-and-month suffix,
                                // so running the same month again targets the same file names.
                                string nombre = string.Format("CostData_{0}_{1}.csv", item.CodigoEmpresa, date.ToString("yyyyMM"));
                                string filePath = Path.Combine(dir, nombre);
                                // Any exception from the delete, the conversion or the write
                                // becomes an error line with its message instead of propagating.
                                // The Definition file and the remaining companies and months are
                                // still processed.
                                try
                                {
                                    // Deleting first means a rerun replaces the earlier file
                                    // rather than leaving stale content next to it.
                                    if (File.Exists(filePath))
                                    {
                                        File.Delete(filePath);
                                    }

                                    if (item.CostDatas.Count > 0)
                                    {
                                        string res = FileHelper.ExportToString(item.CostDatas);
                                        // The success line records the full path, so the user can
                                        // find the file from the dialog.
                                        FileHelper.WriteAllLines(filePath, res);
                                        resultado.AnyadirLinea(new LineaResultadoCalculoDto(item.CodigoEmpresa, string.Concat("Fichero generado Cost Data del periodo ", date.ToString("MM/yyyy"), " en la ruta ", filePath)));
                                    }
                                    else
                                    {
                                        resultado.AnyadirLinea(new LineaResultadoCalculoDto(item.CodigoEmpresa, string.Concat("No contiene datos Cost Data que mostrar para el periodo ", date.ToString("MM/yyyy"))));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    //Expor and don't show
                                    resultado.AnyadirLinea(new LineaResultadoCalculoDto(item.CodigoEmpresa, string.Concat("Error en el periodo ", date.ToString("MM/yyyy"), " ", ex.Message)));
                                }
                                #endregion
                                #endregion

                                #region CostDataDefinition
                                // The definition file is handled separately from the cost-data
                                // file, so one can be written while the other fails or is skipped.
                                nombre = string.Format("CostDataDefinition_{0}_{1}.csv", item.CodigoEmpresa, date.ToString("yyyyMM"));
                                filePath = Path.Combine(dir, nombre);
                                try
                                {
                                    if (File.Exists(filePath))
                                    {
                                        File.Delete(filePath);
                                    }

                                    // When the definition list is empty, any earlier file has
                                    // already been deleted above, so no definition file remains
                                    // for that company and month; only a no-data line is added.
                                    if (item.CostDatasDefinition.Count > 0)
                                    {
                                        string res = FileHelper.ExportToString(item.CostDatasDefinition);
                                        FileHelper.WriteAllLines(filePath, res);
                                        resultado.AnyadirLinea(new LineaResultadoCalculoDto(item.CodigoEmpresa, string.Concat("Fichero generado Cost Data Definition del periodo ", date.ToString("MM/yyyy"), " en la ruta ", filePath)));
                                    }
                                    else
                                    {
                                        resultado.AnyadirLinea(new LineaResultadoCalculoDto(item.CodigoEmpresa, string.Concat("No contiene datos Cost Data Definition que mostrar para el periodo ", date.ToString("MM/yyyy"))));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    //Expor and don't show
                                    resultado.AnyadirLinea(new LineaResultadoCalculoDto(item.CodigoEmpresa, string.Concat("Error en el periodo ", date.ToString("MM/yyyy"), " ", ex.Message)));
                                }
                                #endregion
                            }
                        }
                    }
                }

                // The dialog opens only when at least one line was recorded. If every month came
                // back empty, the user sees only the per-month warning boxes.
                if(resultado.HasLineas())
                {
                    ResultadoCalculoViewModel listDialog = new ResultadoCalculoViewModel(resultado);
                    IWindowManager windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
                    // Dispatcher.Invoke runs the modal dialog synchronously on the UI thread, so
                    // ExportExcel returns only after the dialog is closed.
                    System.Windows.Application.Current.Dispatcher.Invoke(() => windowManager.ShowDialog(listDialog));
                }
            }
        }
        #endregion
    }
}
