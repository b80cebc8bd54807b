/*
 * Builds end-of-contract notification documents for workers whose contracts have an end date, on
 * top of a base view model that filters by company, centre and worker. The chosen date type and
 * PeriodoInicial drive which companies and workers the ListadoService returns, and changing the
 * date type reloads the companies. When the report is requested, the selected workers go to
 * ListadoService.GenerarFinContrato. Each resulting contract then adds a worker letter, an INEM
 * letter, or both, to one combined ReportBase. Each letter is a DevExpress report resolved from
 * the Unity container by name, filled through named parameters, rendered, and its pages appended.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Ralrolio.Evolution.Reports;
using Caliburn.Micro;
using DevExpress.XtraPrinting;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    /// <summary>
    /// The view model is tagged with the "AccesoFinContrato" permission key and overrides the base
    /// class's data loading, worker merging, report creation and Excel export.
    /// </summary>
    [AccessPermissionRestriction("AccesoFinContrato")]
    public class FinContratoViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        #region Constructor

        public FinContratoViewModel(
            IListadoService listadoService,
            IPreferenciaService preferenciaService,
            IContratoTrabajoService contratoTrabajoService,
            IEmpresaLaboralService empresaLaboralService)
            : base(listadoService, preferenciaService)
        {
            // Registers the worker-letter report name; GetReportNotificacionFinContrato later
            // resolves that layout through ReportName.
            SetReportName("NotificacionTrabajadorFinContrato");
            ContratoTrabajoService = contratoTrabajoService;
            EmpresaLaboralService = empresaLaboralService;

            MostrarNumeroFicha = true;
            // Computed from the field's initial value, because the SelectedTipoFechaNotificacion
            // setter only recomputes visibility when the value changes.
            PeriodoInicialVisibility = SelectedTipoFechaNotificacion == TipoFechaNotificacionEnum.FechaInicio
                ? Visibility.Visible
                : Visibility.Collapsed;

            // The worker letter starts selected, so a report can be produced without the user
            // ticking anything.
            ComunicacionFinContratoTrabajador = true;

            Tittle = "Notificación fin de contrato";
        }

        #endregion

        #region Propiedades

        /// <summary>
        /// Letter date used only when the date type is neither UltimoProcesado nor ElDia; if null,
        /// those letters are dated with today's date.
        /// </summary>
        public DateTime? PeriodoEmisionCarta
        {
            get => periodoEmisionCarta;
            set
            {
                if (periodoEmisionCarta != value)
                {
                    periodoEmisionCarta = value;
                    NotifyOfPropertyChange(() => PeriodoEmisionCarta);
                }
            }
        }

        private IContratoTrabajoService ContratoTrabajoService { get; set; }
        private IEmpresaLaboralService EmpresaLaboralService { get; set; }

        /// <summary>
        /// A new translated dictionary is built on every read.
        /// </summary>
        public Dictionary<TipoFechaNotificacionEnum, string> TiposFechaNotificacion { get => EnumExtensions.GetTranslatedValues<TipoFechaNotificacionEnum>(); }
        #endregion

        #region Comunicaciones

        /// <summary>
        /// Together with ComunicacionFinContratoInem this chooses which letters each contract
        /// produces; if both are false, no report is built.
        /// </summary>
        public bool ComunicacionFinContratoTrabajador
        {
            get => comunicacionFinContratoTrabajador;
            set
            {
                comunicacionFinContratoTrabajador = value;
                NotifyOfPropertyChange(() => ComunicacionFinContratoTrabajador);
            }
        }

        public bool ComunicacionFinContratoInem
        {
            get => comunicacionFinContratoInem;
            set
            {
                comunicacionFinContratoInem = value;
                NotifyOfPropertyChange(() => ComunicacionFinContratoInem);
            }
        }

        public TipoFechaNotificacionEnum SelectedTipoFechaNotificacion
        {
            get => selectedTipoFechaNotificacion;
            set
            {
                // Skipping equal values avoids reloading the company list when the binding
                // reassigns the same value.
                if (value != selectedTipoFechaNotificacion)
                {
                    selectedTipoFechaNotificacion = value;
                    NotifyOfPropertyChange(() => SelectedTipoFechaNotificacion);
                    PeriodoInicialVisibility = SelectedTipoFechaNotificacion == TipoFechaNotificacionEnum.FechaInicio
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                    // Companies and workers are filtered by this date type in ObtenerEmpresas and
                    // ObtenerTrabajadores, so the list must be reloaded after every change.
                    LoadEmpresas();
                }
            }
        }

        public override Dictionary<TipoEnvioMailEnum, string> TiposEnvioMail
        {
            get
            {
                // Takes the base dictionary and removes CompleccionCodigo from it, so that send
                // type is not offered here.
                var tiposMail = base.TiposEnvioMail;
                tiposMail.Remove(TipoEnvioMailEnum.CompleccionCodigo);
                return tiposMail;
            }
        }

        #endregion

        /// <summary>
        /// Passes the date type and PeriodoInicial, so the result depends on both.
        /// </summary>
        protected override IList<EmpresaLaboralListadoDto> ObtenerEmpresas()
        {
            //Empresas/Centros con trabajadores con fecha de baja
            return ListadoService
                .GetEmpresasCentrosConFechaBaja(SelectedTipoFechaNotificacion,
                    PeriodoInicial);
        }

        protected override IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
        {
            //Solo mostramos los trabajadores con fechabaja informada
            return ListadoService
                .GetTrabajadoresConFechaBaja(centros, SelectedTipoFechaNotificacion,
                    PeriodoInicial);

        }

        /// <summary>
        /// Two entries count as the same worker when their IdFichaReferida values match, whatever
        /// their other fields.
        /// </summary>
        protected override bool ContainTrabajador(ObservableCollection<TrabajadorListadoDto> trabajadores,TrabajadorListadoDto t)
        {
            return trabajadores.Any(tr => tr.IdFichaReferida == t.IdFichaReferida);
        }

        /// <summary>
        /// Merges the referred file ids of t into the listed worker with the same IdFichaReferida,
        /// then removes duplicates. For example, ids [1,2] merged with [2,3] become [1,2,3].
        /// </summary>
        protected override void SetFichas(TrabajadorListadoDto t)
        {
            var trabajador =
                Trabajadores.Where(tr => tr.IdFichaReferida == t.IdFichaReferida);

            var tra = trabajador.FirstOrDefault();

            foreach (var item in t.IdsFichasReferidas)
            {
                tra.IdsFichasReferidas.Add(item);
            }

            tra.IdsFichasReferidas = tra.IdsFichasReferidas.Distinct().ToList();
        }

        /// <summary>
        /// Ignores all of its arguments and builds the report for every selected worker, with no
        /// company or centre filter and with an empty culture code.
        /// </summary>
        public override ReportBase CreateReport(string nameReport, Dictionary<string, object> paramenters = null, object dataSource = null, string cultureCode = null)
        {

            return CreateReportEmpresaCentroTrabajador();
        }

        protected override ReportBase CreateReportEmpresaCentroTrabajador(EmpresaLaboralListadoDto empresa = null,
            CentroListadoDto centro = null, TrabajadorListadoDto trabajador = null, string cultureCode = "")
        {
            // With neither letter chosen, the user is warned and null is returned instead of an
            // empty report.
            if (!ComunicacionFinContratoInem && !ComunicacionFinContratoTrabajador)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.DebeSeleccionarAlMenosUnaOpcion,
                        MessageBoxImage.Exclamation);
                return null;
            }

            var reportBase = new ReportBase();

            // The container report is rendered while empty; it only collects pages from the
            // letters built below.
            reportBase.CreateDocument();

            // Only workers ticked in the grid take part; the optional company and centre arguments
            // narrow them further.
            var trabajadoresFiltrados = Trabajadores.Where(x => x.IsSelected).ToList();

            //Filtramos por empresa
            if (empresa != null)
            {
                trabajadoresFiltrados = trabajadoresFiltrados.Where(x => x.CodigoEmpresa == empresa.CodigoEmpresa)
                    .ToList();
            }

            //Filtramos por centro
            if (centro != null)
            {
                trabajadoresFiltrados = trabajadoresFiltrados.Where(x => x.CodigoCentro == centro.CodigoCentro).ToList();
            }

            // Workers are sorted by CodigoTrabajador before the service turns them into contract
            // records.
            var finContratos = ListadoService.GenerarFinContrato(trabajadoresFiltrados.OrderBy(y => y.CodigoTrabajador).ToList());

            // Pages are added per contract, so one contract's worker letter is followed directly
            // by its INEM letter.
            foreach (var finContrato in finContratos)
            {
                if (ComunicacionFinContratoTrabajador)
                {
                    GetReportNotificacionFinContrato(ReportName, finContrato, reportBase);
                }

                if (ComunicacionFinContratoInem)
                {
                    #region Comunicación puesta a disposición INEM


                    var nameReportInem = "NotificacionTrabajadorInem";

                    // The INEM letter uses the cultureCode argument, while the worker letter uses
                    // the CultureCode property.
                    ReportBase reportInem = ContainerBootstrapper.Container.Resolve<ReportBase>(nameReportInem,
               new ParameterOverride("cultureCode",
                   cultureCode.Safe()));

                    reportInem.Parameters["firma"].Value = finContrato.FirmaEmpresa != null
                    ? finContrato.FirmaEmpresa.Data
                    : null;

                    reportInem.Parameters["EmpresaNombre"].Value = finContrato.EmpresaNombre.Safe();
                    reportInem.Parameters["EmpresaNifCif"].Value = finContrato.EmpresaNifCif.Safe();
                    reportInem.Parameters["EmpresaDomicilio"].Value = finContrato.EmpresaDomicilio.Safe();
                    reportInem.Parameters["TrabajadorNombre"].Value = finContrato.NombreCompleto.Safe();
                    reportInem.Parameters["TrabajadorNif"].Value = finContrato.NIF.Safe();
                    reportInem.Parameters["TrabajadorDomicilio"].Value = finContrato.Domicilio.Safe();

                    #region Párrafos


                    // The translated template receives {0} the end date as dd/MM/yyyy, {1} the
                    // reason lowercased with periods removed, {2} the contract type and {3} the
                    // start date.
                    string parrafo1 = ResourceProviderFactory.TranslateLabel("Parrafo1NotificacionInem", cultureCode);

                    parrafo1 = string.Format(parrafo1,
                        finContrato.FechaFinContrato.ToString("dd/MM/yyyy"),
                        !string.IsNullOrEmpty(finContrato.MotivoFinContrato) ? finContrato.MotivoFinContrato.ToLower().Replace(".", string.Empty) : string.Empty,
                        finContrato.TipoContrato,
                        finContrato.FechaInicioContrato.ToShortDateString());

                    string parrafoInem = string.Format(
                        ResourceProviderFactory.TranslateLabel("Parrafo1Inem", cultureCode), finContrato.OficinaInem);

                    string parrafoFecha = "En [Poblacion], a [Dia] de [Mes] de [Anyo]";

                    parrafoFecha = parrafoFecha.Replace("[Poblacion]", finContrato.EmpresaPoblacion.Safe());


                    // Letter date rules: UltimoProcesado uses fifteen days before the end date (an
                    // end on 20 March gives 5 March), ElDia uses the day before, otherwise
                    // PeriodoEmisionCarta or today. Month names come from the current culture.
                    if (SelectedTipoFechaNotificacion == TipoFechaNotificacionEnum.UltimoProcesado)
                    {
                        parrafoFecha = parrafoFecha.Replace("[Dia]", (finContrato.FechaFinContrato.AddDays(-15)).Day.ToString()).Replace("[Mes]", (finContrato.FechaFinContrato.AddDays(-15)).ToString("MMMM")).Replace("[Anyo]", (finContrato.FechaFinContrato.AddDays(-15)).Year.ToString());
                    }
                    else if (SelectedTipoFechaNotificacion == TipoFechaNotificacionEnum.ElDia)
                    {
                        parrafoFecha = parrafoFecha.Replace("[Dia]", (finContrato.FechaFinContrato.AddDays(-1)).Day.ToString()).Replace("[Mes]", (finContrato.FechaFinContrato.AddDays(-1)).ToString("MMMM")).Replace("[Anyo]", (finContrato.FechaFinContrato.AddDays(-1)).Year.ToString());
                    }
                    else if (PeriodoEmisionCarta.HasValue)
                    {
                        parrafoFecha = parrafoFecha.Replace("[Dia]", PeriodoEmisionCarta.Value.Day.ToString()).Replace("[Mes]", PeriodoEmisionCarta.Value.ToString("MMMM")).Replace("[Anyo]", PeriodoEmisionCarta.Value.Year.ToString());
                    }
                    else
                    {
                        parrafoFecha = parrafoFecha.Replace("[Dia]", DateTime.Now.Day.ToString()).Replace("[Mes]", DateTime.Now.ToString("MMMM")).Replace("[Anyo]", DateTime.Now.Year.ToString());
                    }

                    reportInem.Parameters["Parrafo1"].Value = parrafo1;
                    reportInem.Parameters["ParrafoInem"].Value = parrafoInem;
                    reportInem.Parameters["Parrafo2Inem"].Value = ResourceProviderFactory.TranslateLabel("Parrafo2Inem", cultureCode);
                    reportInem.Parameters["Parrafo3Inem"].Value = parrafoFecha;

                    #endregion

                    reportInem.CreateDocument();

                    // The rendered INEM pages are appended after any worker-letter pages already
                    // in the combined report.
                    reportBase.Pages.AddRange(reportInem.Pages);

                    #endregion
                }
            }

            return reportBase;
        }

        /// <summary>
        /// Builds one worker letter from the contract record, replaces the bracketed placeholders
        /// in its stored notification text, and appends the rendered pages to reportBase.
        /// </summary>
        private void GetReportNotificacionFinContrato(string nameReport, TrabajadorFinContratoDto finContrato, ReportBase reportBase)
        {
            var reportPolivalencia = ContainerBootstrapper.Container.Resolve<ReportBase>(nameReport,
                new ParameterOverride("cultureCode",
                    CultureCode));

            // The body text comes per contract from the record, so its placeholders are filled in
            // here rather than in the report layout.
            var text = finContrato.TextoNotificacionFinContrato.Safe();

            reportPolivalencia.Parameters["firma"].Value = finContrato.FirmaEmpresa != null
                ? finContrato.FirmaEmpresa.Data
                : null;

            reportPolivalencia.Parameters["EmpresaNombre"].Value = finContrato.EmpresaNombre.Safe();
            reportPolivalencia.Parameters["EmpresaNifCif"].Value = finContrato.EmpresaNifCif.Safe();
            reportPolivalencia.Parameters["EmpresaDomicilio"].Value = finContrato.EmpresaDomicilio.Safe();
            reportPolivalencia.Parameters["TrabajadorNombre"].Value = finContrato.NombreCompleto.Safe();
            reportPolivalencia.Parameters["TrabajadorNif"].Value = finContrato.NIF.Safe();
            reportPolivalencia.Parameters["TrabajadorDomicilio"].Value = finContrato.Domicilio.Safe();

            // "[FechaInicio]" and "[FechaInicioContrato]" both take the start date; because the
            // closing bracket is part of the match, neither replacement touches the other.
            text = text.Replace("[FechaInicio]", finContrato.FechaInicioContrato.ToShortDateString());
            text = text.Replace("[FechaInicioContrato]", finContrato.FechaInicioContrato.ToShortDateString());
            text = text.Replace("[FechaFinContrato]", finContrato.FechaFinContrato.ToShortDateString());
            text = text.Replace("[FechaAntiguedad]", finContrato.FechaAntiguedad.ToShortDateString());
            text = text.Replace("[CodigoContrato]", finContrato.CodigoContrato.ToString());
            text = text.Replace("[ModalidadContrato]", finContrato.ModalidadContrato.Safe());

            // When the company town is empty, "[PoblacionEmpresa]" stays in the text unchanged;
            // the same applies to "[CausaDeBaja]" when there is no reason.
            if (!string.IsNullOrEmpty(finContrato.EmpresaPoblacion))
            {
                text = text.Replace("[PoblacionEmpresa]", finContrato.EmpresaPoblacion);
            }

            // Date placeholders inside the body always use today's date, unlike the Fecha
            // parameter below, which follows the selected date type.
            text = text.Replace("[Dia]", DateTime.Now.Day.ToString()).Replace("[Mes]", DateTime.Now.ToString("MMMM")).Replace("[Anyo]", DateTime.Now.Year.ToString());

            if (!string.IsNullOrEmpty(finContrato.MotivoFinContrato))
            {

                text = text.Replace("[CausaDeBaja]", finContrato.MotivoFinContrato.ToLower().Replace(".", string.Empty));
            }

            // "[DescripcionContrato]" is replaced only when TipoContrato is set, even though the
            // value inserted is DescripcionContrato.
            if (finContrato.TipoContrato != null)
            {
                text = text.Replace("[DescripcionContrato]", finContrato.DescripcionContrato.ToString());
            }


            reportPolivalencia.Parameters["Parrafo1"].Value = text.Safe();



            // Same date rules as the INEM letter, but "[Poblacion]" is replaced only when the
            // company town is not empty.
            string fecha = "En [Poblacion], a [Dia] de [Mes] de [Anyo]";

            if (!string.IsNullOrEmpty(finContrato.EmpresaPoblacion))
            {
                fecha = fecha.Replace("[Poblacion]", finContrato.EmpresaPoblacion);
            }

            if (SelectedTipoFechaNotificacion == TipoFechaNotificacionEnum.UltimoProcesado)
            {
                fecha = fecha.Replace("[Dia]", (finContrato.FechaFinContrato.AddDays(-15)).Day.ToString()).Replace("[Mes]", (finContrato.FechaFinContrato.AddDays(-15)).ToString("MMMM")).Replace("[Anyo]", (finContrato.FechaFinContrato.AddDays(-15)).Year.ToString());
                reportPolivalencia.Parameters["Fecha"].Value = fecha;
            }
            else if (SelectedTipoFechaNotificacion == TipoFechaNotificacionEnum.ElDia)
            {
                fecha = fecha.Replace("[Dia]", (finContrato.FechaFinContrato.AddDays(-1)).Day.ToString()).Replace("[Mes]", (finContrato.FechaFinContrato.AddDays(-1)).ToString("MMMM")).Replace("[Anyo]", (finContrato.FechaFinContrato.AddDays(-1)).Year.ToString());
                reportPolivalencia.Parameters["Fecha"].Value = fecha;
            }
            else
            {
                // Falls back to today when no emission date has been chosen.
                var value = PeriodoEmisionCarta.HasValue
                                            ? PeriodoEmisionCarta.Value
                                            : DateTime.Now;

                fecha = fecha.Replace("[Dia]", value.Day.ToString())
                                    .Replace("[Mes]", value.ToString("MMMM"))
                                    .Replace("[Anyo]", value.Year.ToString());

                reportPolivalencia.Parameters["Fecha"].Value = fecha;
            }

            reportPolivalencia.Parameters["Fecha"].Value = fecha;

            // Rendering must come before copying the pages; without it the report has no pages to
            // add.
            reportPolivalencia.CreateDocument();

            reportBase.Pages.AddRange(reportPolivalencia.Pages);
        }
        public override void ExportExcel(ReportBase informe, string ruta, XlsxExportMode exportMode)
        {
            // Ignores the requested mode and always exports one file, page by page.
            base.ExportExcel(informe, ruta, XlsxExportMode.SingleFilePageByPage);

        }
        #region Variables

        private DateTime? periodoEmisionCarta;

        private bool comunicacionFinContratoTrabajador;
        private bool comunicacionFinContratoInem;
        private TipoFechaNotificacionEnum selectedTipoFechaNotificacion;


        #endregion
    }
}
