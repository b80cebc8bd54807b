/*
 * Builds a spreadsheet of company and worker pension-plan contributions for a chosen period. The
 * user picks centres and workers in the inherited filter grids, a final (and optional initial)
 * period, an ordering and six include checkboxes. ExportExcel runs ExportDataRun behind a loading
 * screen. That method checks the period, sorts the selected workers by the chosen sequence, asks
 * the plan pension service for the data and, if any comes back, fills a template workbook with
 * GemBox, saves it in the folder from the common preferences and opens it. The include flags and
 * SelectedTipoSecuencia are read only when the export runs, so they take whatever the screen holds
 * at that moment.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using GemBox.Spreadsheet;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    [AccessPermissionRestriction("AccesoListadoPlanPensionCAIXA")]
    public class ListadoPlanPensionCAIXAViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel, IListadoPlanPensionCAIXAViewModel
    {
        /// <summary>
        /// Payroll is the only source on by default; the other five start false, so the first
        /// export covers only regular payroll unless the user ticks more.
        /// </summary>
        private bool incluirNomina = true;
        private bool incluirFiniquito;
        private bool incluirAtrasoDevengado;
        private bool incluirAtrasoCalculado;
        private bool incluirBonusDevengado;
        private bool incluirBonusCalculado;
        private TipoSecuencia1Enum selectedTipoSecuencia;

        /// <summary>
        /// Initialize is overridden to do nothing, so the filter setup happens through
        /// InitializeChild here, after the services are stored. The display flags are set again
        /// after it so the leaving-date checkboxes end up visible.
        /// </summary>
        public ListadoPlanPensionCAIXAViewModel(IWindowManager windowManager, IRalrolioAuthenticationProvider ralrolioAuthenticationProvider, IAsesorDeskService asesorDeskService, IListadoService listadoService, IPreferenciaService preferenciaService, IPlanPensionService planPensionService)
            : base(listadoService, preferenciaService, asesorDeskService)
        {
            this.WindowManager = windowManager;
            PlanPensionService = planPensionService;
            RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
            InitializeChild();
            MostrarCheckEmpresasBaja = true;
            MostrarChecksBaja = true;
            MostrarCheckTrabajadoresBaja = true;
        }

        protected override void Initialize()
        {
            // No inicializar filtros
        }

        /// <summary>
        /// The flags are set before base.Initialize so the base setup already sees the extra filter
        /// and the leaving-date checks switched on. The title is assigned last.
        /// </summary>
        protected override void InitializeChild()
        {
            // Mostrar filtros
            mostrarEmpresasAsesorDesk = true;
            MostrarChecksBaja = true;
            MostrarCheckTrabajadoresBaja = true;
            base.Initialize();
            base.Tittle = "Fichero de aportacion PPE CAIXA";

        }
        /// <summary>
        /// The setter writes the base field directly and then reloads the worker list and labels,
        /// so ticking the box refreshes the grid at once rather than waiting for another filter
        /// change.
        /// </summary>
        public override bool VisualizarTrabajadoresConFechaDeBaja
        {
            get { return base.VisualizarTrabajadoresConFechaDeBaja; }
            set
            {
                this.visualizarTrabajadoresConFechaDeBaja = value;
                this.NotifyOfPropertyChange("VisualizarTrabajadoresConFechaDeBaja");
                UpdateTrabajadores();
                this.ActualizarEtiquetas();
            }
        }

        #region Propiedades

        private IPlanPensionService PlanPensionService { get; set; }
        private IWindowManager WindowManager { get; set; }
        private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }

        public bool IncluirNomina
        {
            get { return this.incluirNomina; }
            set
            {
                // The equality guard skips the change notification when the value is unchanged;
                // the same pattern is used by each include flag and by SelectedTipoSecuencia
                // below.
                if (value != this.incluirNomina)
                {
                    this.incluirNomina = value;
                    this.NotifyOfPropertyChange("IncluirNomina");
                }
            }
        }

        public bool IncluirFiniquito
        {
            get { return this.incluirFiniquito; }
            set
            {
                if (value != this.incluirFiniquito)
                {
                    this.incluirFiniquito = value;
                    this.NotifyOfPropertyChange("IncluirFiniquito");
                }
            }
        }

        public bool IncluirAtrasoDevengado
        {
            get { return this.incluirAtrasoDevengado; }
            set
            {
                if (value != this.incluirAtrasoDevengado)
                {
                    this.incluirAtrasoDevengado = value;
                    this.NotifyOfPropertyChange("IncluirAtrasoDevengado");
                }
            }
        }

        public bool IncluirAtrasoCalculado
        {
            get { return this.incluirAtrasoCalculado; }
            set
            {
                if (value != this.incluirAtrasoCalculado)
                {
                    this.incluirAtrasoCalculado = value;
                    this.NotifyOfPropertyChange("IncluirAtrasoCalculado");
                }
            }
        }

        public bool IncluirBonusDevengado
        {
            get { return this.incluirBonusDevengado; }
            set
            {
                if (value != this.incluirBonusDevengado)
                {
                    this.incluirBonusDevengado = value;
                    this.NotifyOfPropertyChange("IncluirBonusDevengado");
                }
            }
        }

        public bool IncluirBonusCalculado
        {
            get { return this.incluirBonusCalculado; }
            set
            {
                if (value != this.incluirBonusCalculado)
                {
                    this.incluirBonusCalculado = value;
                    this.NotifyOfPropertyChange("IncluirBonusCalculado");
                }
            }
        }

        /// <summary>
        /// This value drives two things: the local sort in OrdenarTrabajadores and the sequence
        /// argument passed to the service.
        /// </summary>
        public TipoSecuencia1Enum SelectedTipoSecuencia
        {
            get { return this.selectedTipoSecuencia; }
            set
            {
                if (value != this.selectedTipoSecuencia)
                {
                    this.selectedTipoSecuencia = value;
                    this.NotifyOfPropertyChange("SelectedTipoSecuencia");
                }
            }
        }

        /// <summary>
        /// A new dictionary of translated names is built on every read, covering every value of the
        /// enum.
        /// </summary>
        public Dictionary<TipoSecuencia1Enum, string> TiposSecuencia
        {
            get
            {
                return EnumExtensions.GetTranslatedValues<TipoSecuencia1Enum>();
            }
        }
        /// <summary>
        /// Limits the mail-sending choices on this screen to these two options instead of the
        /// inherited list.
        /// </summary>
        public override Dictionary<TipoEnvioMailEnum, string> TiposEnvioMail
        {
            get
            {
                return new Dictionary<TipoEnvioMailEnum, string>
                {
                    { TipoEnvioMailEnum.Todos, TipoEnvioMailEnum.Todos.GetTranslatedValue() },
                    { TipoEnvioMailEnum.SoloTrabajadoresConMail, TipoEnvioMailEnum.SoloTrabajadoresConMail.GetTranslatedValue()}
                };
            }
        }
        #endregion
        /// <summary>
        /// Returns the folder only when preferences exist, the path is non-empty and the directory
        /// is on disk; any other case throws DirectoryNotFoundException with the localized message.
        /// ExportDataRun calls it only after the service returned rows, so a missing folder is
        /// reported after the query has already run.
        /// </summary>
        public override string GetRuta()
        {
            PreferenciaDto preferenciaDto = PreferenciaService.GetPreferenciasComun();

            if (preferenciaDto != null && !string.IsNullOrEmpty(preferenciaDto.RutaCertificadosEmpresa) && Directory.Exists(preferenciaDto.RutaCertificadosEmpresa))
            {
                return preferenciaDto.RutaCertificadosEmpresa;
            }
            throw new DirectoryNotFoundException(Resources.Labels.ErrorRutaCertificadoEmpresa);
        }
        private void ExportDataRun()
        {
            // Selection is read at centre level: centres of every company are flattened and only
            // the ticked ones are kept, whatever the company's own selection state.
            IList<CentroListadoDto> centrosSeleccionados = Empresas.SelectMany(x => x.Centros).Where(x => x.IsSelected).ToList();
            // The workers are sorted here, before the service call, so the order of the request
            // follows the chosen sequence.
            IList<TrabajadorListadoDto> tSeleccionados = OrdenarTrabajadores(Trabajadores.Where(w => w.IsSelected).ToList());

            // Only the final period is required; the initial period may stay null and is passed on
            // as is.
            if (!PeriodoFinal.HasValue)
            {
                DisplayMessagesHelper.ShowConfirmationBox("", "Debe indicar un periodo final");
                return;
            }

            // Nothing is queried unless the inherited Validate returns true.
            if (Validate())
            {
                // Only the final period is unwrapped, because it was checked above. The
                // T100Enum.VIDACAIXASADESEGUROSYREASEGUROS value picks this plan's data, and the six include flags come
                // straight from the screen's checkboxes.
                IList<ListadoTrabajadorPlanPension> result = PlanPensionService.GetListadoPlanPension(PeriodoInicial, PeriodoFinal.Value, centrosSeleccionados, tSeleccionados, SelectedTipoSecuencia, false, IncluirNomina, IncluirFiniquito, IncluirAtrasoDevengado,
                                                                      IncluirAtrasoCalculado, IncluirBonusDevengado, IncluirBonusCalculado, true, false, T100Enum.VIDACAIXASADESEGUROSYREASEGUROS);
                // An empty result shows the no-data message and writes no file.
                if (result.Count > 0)
                {
                    // The returned path is handed to the shell, which opens the saved workbook in
                    // the program associated with .xlsx files.
                    Process.Start(GetListadoCAIXA(result, GetRuta()));
                }
                else
                {
                   DisplayMessagesHelper.ShowMessageBox("", Resources.Labels.InformeSinDatos);
                }
            }
        }

        /// <summary>
        /// Every branch sorts first by company code and then by centre code with CustomSort; only
        /// the trailing keys change. For example, ApellidoNombre then sorts by first surname,
        /// second surname and name, while any value not matched falls back to the worker name
        /// alone. OrderBy and ThenBy are stable, so workers equal on every key keep their selection
        /// order.
        /// </summary>
        private IList<TrabajadorListadoDto> OrdenarTrabajadores(IList<TrabajadorListadoDto> listaTrabajadores)
        {

            if (SelectedTipoSecuencia == TipoSecuencia1Enum.NumeroSNNumeroCentroTrabajador)
            {
                listaTrabajadores = listaTrabajadores.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ThenBy(y => y.CodigoCentro, new CustomSort()).ThenBy(z => z.CodigoTrabajador, new CustomSort()).ToList();
            }
            else if (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador
                    || SelectedTipoSecuencia == TipoSecuencia1Enum.NumeroTrabajadorSN)
            {
                // Two sequence values share the same ordering here, by tax id after company and
                // centre.
                listaTrabajadores = listaTrabajadores.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ThenBy(y => y.CodigoCentro, new CustomSort()).ThenBy(z => z.NifCif).ToList();
            }
            else if (SelectedTipoSecuencia == TipoSecuencia1Enum.NumeroTrabajadorActual)
            {
                listaTrabajadores = listaTrabajadores.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ThenBy(y => y.CodigoCentro, new CustomSort()).ThenBy(w => w.CodigoTrabajador, new CustomSort()).ThenBy(z => z.NifCif).ToList();
            }
            else if (SelectedTipoSecuencia == TipoSecuencia1Enum.ApellidoNombre)
            {
                listaTrabajadores = listaTrabajadores.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ThenBy(y => y.CodigoCentro, new CustomSort()).ThenBy(z => z.Apellido).ThenBy(a => a.SegundoApellido).ThenBy(b => b.NombreTrabajador).ToList();
            }
            else if (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NAF)
            {
                listaTrabajadores = listaTrabajadores.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ThenBy(y => y.CodigoCentro, new CustomSort()).ThenBy(d => d.NAF, new CustomSort()).ThenBy(z => z.Apellido).ThenBy(a => a.SegundoApellido).ThenBy(b => b.NombreTrabajador).ToList();
            }
            else
            {
                listaTrabajadores = listaTrabajadores.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ThenBy(y => y.CodigoCentro, new CustomSort()).ThenBy(b => b.NombreTrabajador).ToList();
            }

            return listaTrabajadores;
        }

        /// <summary>
        /// Exportar toda la información del listado a un fichero EXCEL
        /// </summary>
        public override void ExportExcel()
        {
            // Wraps the whole export in the inherited loading helper with a full splash lock, so
            // the query, the file write and the open all happen under it.
            RunWithLoading(() =>
            {
                this.ExportDataRun();
            }, SplashScreenLock.Full);
        }

        /// <summary>
        /// Método para crear el fichero de exportación
        /// </summary>
        public string GetListadoCAIXA(IList<ListadoTrabajadorPlanPension> listadoTrabajadores, string ruta)
        {
            // The template is copied from an embedded resource to a temporary file, and the output
            // name gets a timestamp down to the second, so exports made in different seconds do
            // not reuse a name.
            string plantilla = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Plantilla_PlanPensionCAIXA.xlsx");
            string path = Path.Combine(ruta, "Plantilla_PlanPensionCAIXA_" + DateTime.Now.ToString("yyyy MM dd HHmmss") + ".xlsx");

            var workbook = ExcelFile.Load(plantilla);
            // The sheet is looked up by its name in the template, so renaming that tab in the
            // template would break the lookup.
            var workSheet = workbook.Worksheets["REGISTRO APORTACIONES"];

            // The row index starts at 1 because cells are zero-based and row 0 is left for the
            // template's header.
            int i = 1;

            // Companies and their workers are flattened into consecutive rows with no separator:
            // two companies with 2 and 3 workers fill rows 1 to 5.
            foreach (ListadoTrabajadorPlanPension empresa in listadoTrabajadores)
            {

                foreach (TrabajadorPlanPension trabajador in empresa.Trabajadores)
                {

                    // Each row carries the company tax id, the worker tax id, the company
                    // contribution in the third column and the worker contribution in the fifth;
                    // the fourth column is not written and keeps whatever the template holds
                    // there.
                    workSheet.Cells[i, 0].Value = empresa.CIF;
                    workSheet.Cells[i, 1].Value = trabajador.NIF;
                    workSheet.Cells[i, 2].Value = trabajador.AportacionEmpresa;
                    workSheet.Cells[i, 4].Value = trabajador.AportacionTrabajador;

                    i++;
                }
            }

            //Guardar excel en la ruta
            workbook.Save(path);

            // The returned path is the saved copy in the preferences folder, not the temporary
            // template.
            return path;
        }
    }
}
