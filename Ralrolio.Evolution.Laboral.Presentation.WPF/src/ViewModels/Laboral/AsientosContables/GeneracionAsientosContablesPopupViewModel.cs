/*
 * Generates an accounting-entry file for the selected companies in the background once the popup's
 * view loads, and shows its progress. OnViewLoaded starts GenerarAsientoContable and wraps it in a
 * WatchTaskAsync. GenerarAsientoContable asks the service for file data using the selected entries
 * of Empresas and the four include flags, writes that data to RutaPath through the helper, then
 * fills the progress bar and opens an error dialog if some companies failed. When the watched task
 * completes, a message is published on the UI thread. Every input is set in the constructor,
 * because the task reads these properties as soon as the view loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Evolution.Application.Dto.Asientos;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsientosContables;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.AsientosContables;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.AsientosContables
{
    public class GeneracionAsientosContablesPopupViewModel : DXDockingScreen, IGeneracionAsientosContablesPopupViewModel
    {

        /// <summary>
        /// The progress bar starts at 1 of 5 so it shows as partly filled. It has no intermediate
        /// steps and jumps to 5 when the file has been written.
        /// </summary>
        public GeneracionAsientosContablesPopupViewModel(IEventAggregator eventAggregator,IAsientoContableLaboralService asientoContableLaboralService, string rutaPath, IList<HistoricoAsientoContableDto> empresas, bool incluirAtrasoC, bool incluirF, bool incluirN, bool incluirPaga)
        {
            Mensaje = "Generando asiento contable...";
            DisplayName = "Generación asiento contable";
            MostrarBarra = true;
            RutaPath = rutaPath;
            Empresas = empresas;
            IncluirAtrasoCalculado = incluirAtrasoC;
            IncluirFiniquito = incluirF;
            IncluirNomina = incluirN;
            IncluirPagaExtra = incluirPaga;
            AsientoContableLaboralService = asientoContableLaboralService;
            MaxProgress = 5;
            Progress = 1;
            EventAggregator = eventAggregator;
        }

        #region Propiedades

        public IEventAggregator EventAggregator { get; set; }
        public IAsientoContableLaboralService AsientoContableLaboralService { get; set; }
        public string RutaPath { get; set; }
        private IList<HistoricoAsientoContableDto> emp;
        /// <summary>
        /// The getter creates an empty list when the field is null, so the LINQ filters below never
        /// run on null. Assigning null is allowed and yields a fresh empty list on the next read.
        /// </summary>
        public IList<HistoricoAsientoContableDto> Empresas
        {
            get
            {
                if (emp == null)
                {
                    emp = new List<HistoricoAsientoContableDto>();
                }
                return emp;
            }
            set
            {
                emp = value;
                NotifyOfPropertyChange(() => Empresas);
            }
        }
        private bool incluirNomina;
        public bool IncluirNomina
        {
            get { return incluirNomina; }
            set
            {
                // The include flags notify only on a real change, unlike MostrarBarra, Progress
                // and Mensaje, which notify on every assignment.
                if (incluirNomina != value)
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
                if (incluirPagaExtra != value)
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
                if (incluirFiniquito != value)
                {
                    incluirFiniquito = value;
                    NotifyOfPropertyChange(() => IncluirFiniquito);
                }
            }
        }
        private bool incluirAtrasoCalculado;
        public bool IncluirAtrasoCalculado
        {
            get { return incluirAtrasoCalculado; }
            set
            {
                if (incluirAtrasoCalculado != value)
                {
                    incluirAtrasoCalculado = value;
                    NotifyOfPropertyChange(() => IncluirAtrasoCalculado);
                }
            }
        }
        /// <summary>
        /// Holds the running generation task. It is created in OnViewLoaded and is null before
        /// then.
        /// </summary>
        WatchTaskAsync<bool> WatchTask { get; set; }
        private bool mostrarBarra;

        public bool MostrarBarra
        {
            get { return mostrarBarra; }
            set
            {
                mostrarBarra = value;
                NotifyOfPropertyChange(() => MostrarBarra);
            }
        }

        private double progress;

        public double Progress
        {
            get { return progress; }
            set
            {
                progress = value;
                NotifyOfPropertyChange(() => Progress);
            }
        }



        private string mensaje;

        public string Mensaje
        {
            get { return mensaje; }
            set
            {
                mensaje = value;
                NotifyOfPropertyChange(() => Mensaje);
            }
        }

        private double maxProgress;

        public double MaxProgress
        {
            get { return maxProgress; }
            set
            {
                // MaxProgress notifies only when the value differs.
                if (maxProgress != value)
                {
                    maxProgress = value;
                    NotifyOfPropertyChange(() => MaxProgress);

                }
            }
        }

        #endregion Propiedades

        #region Métodos
        /// <summary>
        /// Entries in the dialog's Filter string alternate description|pattern, so patterns sit at
        /// the odd indexes. FilterIndex counts pairs from 1. For example, with
        /// "Text|*.txt|CSV|*.csv" and DefaultExt "csv", p=3 matches and FilterIndex = 1 + (3-1)/2 =
        /// 2. The match must be exact, so a pattern such as "*.csv;*.txt" leaves FilterIndex
        /// unchanged.
        /// </summary>
        public static void UseDefaultExtAsFilterIndex(System.Windows.Forms.FileDialog dialog)
        {
            string defaultDialogFilter = "*." + dialog.DefaultExt;
            string[] filters = dialog.Filter.Split('|');

            for (int p = 1; p < filters.Length; p += 2)
            {
                if (filters[p] == defaultDialogFilter)
                {
                    dialog.FilterIndex = 1 + ((p - 1) / 2);
                    break;
                }
            }
        }

        #endregion Métodos

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            // Calling GenerarAsientoContable here starts the work at once. The watcher's handler
            // is attached on the next line.
            WatchTask = new WatchTaskAsync<bool>(GenerarAsientoContable());
            WatchTask.OnTaskCompleted += watcher_OnTaskCompleted;
        }

        private async Task<bool> GenerarAsientoContable()
        {
            // The short delay with ConfigureAwait(false) hands control back to OnViewLoaded. The
            // rest of the method then continues on a thread-pool thread instead of the UI thread.
            await Task.Delay(TimeSpan.FromMilliseconds(50))
                .ConfigureAwait(false);
            // Only entries marked IsSelected are sent. The flags are passed in the service's
            // order: arrears, settlement, payroll, extra pay.
            DatosFicheroAsientoContableDto datosFichero=AsientoContableLaboralService.GenerarDatosFicheroAsientos(Empresas.Where(t=>t.IsSelected).ToList(),IncluirAtrasoCalculado,IncluirFiniquito,IncluirNomina,IncluirPagaExtra);
            
            AsientoContableLaboralHelper asientoContableLaboralHelper=new AsientoContableLaboralHelper();
            asientoContableLaboralHelper.GenerarFicheroAsientoContable(RutaPath, datosFichero);
            // Progress goes straight to its maximum, and the message changes only after the file
            // has been written.
            Progress = MaxProgress;
            Mensaje = "Proceso terminado";
            // The error dialog opens only when at least one company id came back with an error. It
            // opens before returning true, so the task ends only after that dialog is closed.
            if (datosFichero.EmpresasConError.Count > 0)
            {
                ShowEmpresasPorErrorDeLongitudDeCodigoTrabajador(datosFichero.EmpresasConError);
            }
            return true;
        }

        /// <summary>
        /// Builds a single-column result list, 800 wide, with one line for each failing id that is
        /// found in Empresas. Ids with no match are skipped. If none match, the dialog still opens
        /// with an empty list.
        /// </summary>
        public void ShowEmpresasPorErrorDeLongitudDeCodigoTrabajador(IList<Int32> idsEmpresasConErrorLongitudCodigoTrabajador)
        {
            ResultadoCalculoDto dto = new ResultadoCalculoDto()
            {
                Columna01Tamanyo = 800,
                Columna01Visible = true,
                Columna01Titulo = Labels.Error
            };

            foreach (var idEmpresa in idsEmpresasConErrorLongitudCodigoTrabajador)
            {
                // If two entries share an IdEmpresa, the first one is used.
                var empresa=Empresas.Where(e => e.IdEmpresa == idEmpresa).FirstOrDefault();
                if (empresa != null)
                {
                    LineaResultadoCalculoDto item = new LineaResultadoCalculoDto()
                    {
                        Columna01 =
                            string.Format(
                                "{0} {1}: Longitud del campo Código contable incompatible con longitud de subcuenta de la ficha de la empresa",
                                empresa.CodigoEmpresa, empresa.NombreEmpresa)
                    };
                    dto.Add(item);
                }
            }

            ResultadoCalculoViewModel listDialog = new ResultadoCalculoViewModel(dto);
            var windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
            // This method runs on the background thread, so the dialog is shown through the UI
            // dispatcher. Invoke is synchronous and blocks the calling thread until the dialog
            // closes.
            System.Windows.Application.Current.Dispatcher.Invoke(new Func<bool?>(() => windowManager.ShowDialog(listDialog)));
        }
        /// <summary>
        /// The task's result and the event args are ignored. The same message, with a null payload,
        /// is published on the UI thread whatever the outcome.
        /// </summary>
        private void watcher_OnTaskCompleted(bool source, EventArgs e)
        {
            GeneracionAsientoContableMessageDto message = new GeneracionAsientoContableMessageDto(null);
            EventAggregator.PublishOnUIThread(message);
        }
    }
}
