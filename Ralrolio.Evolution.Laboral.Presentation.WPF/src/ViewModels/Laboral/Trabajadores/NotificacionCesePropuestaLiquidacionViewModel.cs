/*
 * Builds one combined print document of notices of contract termination and settlement proposals,
 * one letter per selected worker whose contract ends. The chosen notification date type, together
 * with PeriodoInicial, decides which companies and workers the base filter screens load. Changing
 * that type reloads the companies. For each worker returned by ListadoService.GenerarFinContrato,
 * the code finds a settlement payroll in the end month or simulates one. It then fills the
 * letter's placeholders, picks the letter date from the date type, binds salary concepts and
 * appends the rendered pages to a single ReportBase. Excel export is forced into separate files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Ralrolio.Evolution.Reports;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using Unity;
using Unity.Resolution;


namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    /// <summary>
    /// The attribute ties this view model to the named access permission.
    /// </summary>
    [AccessPermissionRestriction("AccesoNotificacionCesePropuestaLiquidacion")]
    public class NotificacionCesePropuestaLiquidacionViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        /// <summary>
        /// Starts at the enum's default value, which the constructor reads to set the initial
        /// visibility of the start-period input.
        /// </summary>
        private TipoFechaNotificacionEnum selectedTipoFechaNotificacion;

        #region Properties

        private IContratoTrabajoService ContratoTrabajoService { get; set; }
        private INominasService NominasService { get; set; }

        /// <summary>
        /// A new translated dictionary is built on every read through EnumExtensions, so the view
        /// gets the values for the current culture.
        /// </summary>
        public Dictionary<TipoFechaNotificacionEnum, string> TiposFechaNotificacion
        {
            get
            {
                return EnumExtensions.GetTranslatedValues<TipoFechaNotificacionEnum>(false);
            }
        }

        public TipoFechaNotificacionEnum SelectedTipoFechaNotificacion
        {
            get { return selectedTipoFechaNotificacion; }
            // Acts only on a real change. The start-period input is shown only for
            // IntervaloFechas, and companies are reloaded because ObtenerEmpresas filters by this
            // value.
            set
            {
                if (value != selectedTipoFechaNotificacion)
                {
                    selectedTipoFechaNotificacion = value;
                    NotifyOfPropertyChange(() => SelectedTipoFechaNotificacion);
                    PeriodoInicialVisibility = SelectedTipoFechaNotificacion == TipoFechaNotificacionEnum.IntervaloFechas ? Visibility.Visible : Visibility.Collapsed;
                    LoadEmpresas();
                }
            }
        }

        /// <summary>
        /// Takes the base list of mail sending types and drops the per-centre option, so letters
        /// can only be sent at the other levels the base offers.
        /// </summary>
        public override Dictionary<TipoEnvioMailEnum, string> TiposEnvioMail
        {
            get
            {
                var tipos = base.TiposEnvioMail;
                tipos.Remove(TipoEnvioMailEnum.TipoEnvioMailEnum_Centro);
                return tipos;
            }
        }
        #endregion
        /// <summary>
        /// Passes null as the base class's third argument. SetReportName sets the ReportName that
        /// each letter report is later resolved by from the container.
        /// </summary>
        public NotificacionCesePropuestaLiquidacionViewModel(IListadoService listadoService, IPreferenciaService preferenciaService,
            IContratoTrabajoService contratoTrabajoService, INominasService nominasService) : base(listadoService, preferenciaService, null)
        {
            MostrarNumeroFicha = true;

            SetReportName("CartaFiniquito");
            ContratoTrabajoService = contratoTrabajoService;
            NominasService = nominasService;

            // Repeats the setter's visibility rule, because the setter does not run for the
            // field's default value.
            PeriodoInicialVisibility = SelectedTipoFechaNotificacion == TipoFechaNotificacionEnum.IntervaloFechas ? Visibility.Visible : Visibility.Collapsed;

            Tittle = "Notificación de cese y propuesta de liquidación";
        }

        /// <summary>
        /// Companies are limited to those with workers whose leave matches the chosen date type and
        /// start period.
        /// </summary>
        protected override IList<EmpresaLaboralListadoDto> ObtenerEmpresas()
        {
            return ListadoService.GetEmpresasCentrosConFechaBaja(SelectedTipoFechaNotificacion, PeriodoInicial);
        }

        /// <summary>
        /// Uses the same date type and start period as ObtenerEmpresas, so the worker list matches
        /// the companies shown.
        /// </summary>
        protected override IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
        {
            return ListadoService.GetTrabajadoresConFechaBaja(centros, SelectedTipoFechaNotificacion, PeriodoInicial);
        }

        /// <summary>
        /// Ignores every argument and builds the full combined document over all selected workers.
        /// </summary>
        public override ReportBase CreateReport(string nameReport, Dictionary<string, object> paramenters = null, object dataSource = null, string cultureCode = "")
        {
            return CreateReportEmpresaCentroTrabajador();
        }

        /// <summary>
        /// Creates an empty container document to collect pages, then narrows the selected workers
        /// by the optional company and centre. For example, passing a company with code 3 keeps
        /// only selected workers of company 3.
        /// </summary>
        protected override ReportBase CreateReportEmpresaCentroTrabajador(EmpresaLaboralListadoDto empresa = null, CentroListadoDto centro = null, TrabajadorListadoDto trabajador = null, string cultureCode = "")
        {
            var reportData= new ReportBase();
            reportData.CreateDocument();

            var seleccionados = Trabajadores.Where(x => x.IsSelected).ToList();

            if (empresa != null)
            {
                seleccionados = seleccionados.Where(x => x.CodigoEmpresa == empresa.CodigoEmpresa).ToList();
            }

            if (centro != null)
            {
                seleccionados = seleccionados.Where(x => x.CodigoCentro == centro.CodigoCentro).ToList();
            }

            // Entries come back from GenerarFinContrato for the selected workers ordered by worker
            // code, and each one yields one letter whose pages are appended in that order.
            foreach (var trabajadorFinContrato in ListadoService.GenerarFinContrato(seleccionados.OrderBy(y => y.CodigoTrabajador).ToList()))
            {
                // A new report instance is resolved by name for each letter, with the culture code
                // passed as a constructor override.
                var report = ContainerBootstrapper.Container.Resolve<ReportBase>(ReportName, new ParameterOverride("cultureCode", cultureCode.Safe()));

                NominaDto nomina = null;

                // Looks for payrolls from the first day of the end month to the end of the end
                // day. For example, a contract ending on the 20th is searched from the 1st through
                // the close of the 20th.
                var nominas = NominasService.ObtenerNominasDelPeriodo(trabajadorFinContrato.FichaId, trabajadorFinContrato.FechaFinContrato.StartOfMonth(), trabajadorFinContrato.FechaFinContrato.EndOfDay());
                // An existing payroll that already carries a settlement receipt is preferred, and
                // the first such payroll is used.
                if (nominas != null && nominas.Any(x=>x.ReciboFiniquito!=null))
                {
                    nomina = nominas.Where(x => x.ReciboFiniquito != null).FirstOrDefault();
                }
                else
                {
                    // With no settlement on file, a payroll is simulated for the contract. The
                    // payslip file is then produced on a background task, using the company
                    // preference and a culture derived from company, centre and worker languages,
                    // and the loop does not wait for it.
                    nomina = NominasService.SimularNomina(trabajadorFinContrato.Id, trabajadorFinContrato.FechaFinContrato.StartOfMonth(), trabajadorFinContrato.FechaFinContrato.EndOfDay(),false);
                    Task.Run(() =>
                    {
                        var preferencia = NominasService.GetPreferenciaEmpresa(nomina.IdEmpresa);
                        var culture = ResourceProviderFactory.GetCultureCodeReport(Empresas.FirstOrDefault(e => e.CodigoEmpresa == nomina.CodigoEmpresa).Idioma, Empresas.FirstOrDefault(e => e.CodigoEmpresa == nomina.CodigoEmpresa).Centros.Where(c => c.CodigoCentro == nomina.CodigoCentroTrabajo).FirstOrDefault().Idioma, Trabajadores.FirstOrDefault(t => t.CodigoTrabajador == nomina.CodigoTrabajador).Idioma);
                        new ReciboNominaHelper().CrearFichero(NominasService, nomina, preferencia, culture);
                    });
                }

                if (nomina != null)
                {
                    // The stored letter text is a template whose bracketed placeholders are
                    // replaced below.
                    var textoCarta = nomina.TextoNotificacionFinContrato.Safe();

                    // The title is translated with the culture code passed to this method.
                    report.Parameters["Titulo"].Value = ResourceProviderFactory.TranslateLabel("NotificacionCese",cultureCode);
                    report.Parameters["firma"].Value= nomina.FirmaEmpresa != null ? nomina.FirmaEmpresa.Data : null;

                    report.Parameters["EmpresaNombre"].Value = trabajadorFinContrato.EmpresaNombre.Safe();
                    report.Parameters["EmpresaNifCif"].Value = trabajadorFinContrato.EmpresaNifCif.Safe();
                    report.Parameters["EmpresaDomicilio"].Value = trabajadorFinContrato.EmpresaDomicilio.Safe();
                    report.Parameters["NombreCompleto"].Value = trabajadorFinContrato.NombreCompleto.Safe();
                    report.Parameters["NIF"].Value = trabajadorFinContrato.NIF.Safe();
                    report.Parameters["Domicilio"].Value = trabajadorFinContrato.Domicilio.Safe();
                    
                    // Both [FechaInicio] and [FechaInicioContrato] take the contract start date.
                    // Placeholders guarded by a null or empty check stay in the letter as literal
                    // text when their value is missing.
                    textoCarta = textoCarta.Replace("[FechaInicio]", trabajadorFinContrato.FechaInicioContrato.ToShortDateString());
                    textoCarta = textoCarta.Replace("[FechaInicioContrato]", trabajadorFinContrato.FechaInicioContrato.ToShortDateString());
                    textoCarta = textoCarta.Replace("[CodigoContrato]", trabajadorFinContrato.CodigoContrato.ToString());
                    if (trabajadorFinContrato.ModalidadContrato != null)
                    {
                        textoCarta = textoCarta.Replace("[ModalidadContrato]",trabajadorFinContrato.ModalidadContrato.ToString());
                    }
                    textoCarta = textoCarta.Replace("[FechaFinContrato]", trabajadorFinContrato.FechaFinContrato.ToShortDateString());
                    textoCarta = textoCarta.Replace("[FechaAntiguedad]", trabajadorFinContrato.FechaAntiguedad.ToShortDateString());
                    if (!string.IsNullOrEmpty(trabajadorFinContrato.CentroPoblacion))
                    {
                        textoCarta = textoCarta.Replace("[PoblacionEmpresa]", trabajadorFinContrato.CentroPoblacion);
                    }
                    // In the letter body, [Dia], [Mes] and [Anyo] use today's date, and the month
                    // is written as a full name in the current culture.
                    textoCarta = textoCarta.Replace("[Dia]", DateTime.Now.Day.ToString());
                    textoCarta = textoCarta.Replace("[Mes]", DateTime.Now.ToString("MMMM"));
                    textoCarta = textoCarta.Replace("[Anyo]", DateTime.Now.Year.ToString());
                    if (!string.IsNullOrEmpty(trabajadorFinContrato.MotivoFinContrato))
                    {
                        // The cause is lowercased and stripped of periods, so "Fin de contrato."
                        // becomes "fin de contrato".
                        textoCarta = textoCarta.Replace("[CausaDeBaja]",trabajadorFinContrato.MotivoFinContrato.ToLower().Replace(".",string.Empty));
                    }
                    if (trabajadorFinContrato.DescripcionContrato!=null)
                    {
                        textoCarta = textoCarta.Replace("[DescripcionContrato]", trabajadorFinContrato.DescripcionContrato.ToString());
                    }
                    report.Parameters["Parrafo1"].Value = textoCarta;

                    // The date line of the letter. [Poblacion] stays unreplaced when the company
                    // has no town.
                    var fechaCarta = "En [Poblacion], a [Dia] de [Mes] de [Anyo]";
                    
                    if (!String.IsNullOrEmpty(trabajadorFinContrato.EmpresaPoblacion))
                    {
                        fechaCarta = fechaCarta.Replace("[Poblacion]", trabajadorFinContrato.EmpresaPoblacion);
                    }
                    // For FechaFin the letter is dated 15 days before the contract end. Day, month
                    // and year all come from that shifted date, so an end on the 10th gives a date
                    // in the previous month.
                    if (SelectedTipoFechaNotificacion == TipoFechaNotificacionEnum.FechaFin)
                    {
                        fechaCarta = fechaCarta.Replace("[Dia]", trabajadorFinContrato.FechaFinContrato.AddDays(-15).Day.ToString());
                        fechaCarta = fechaCarta.Replace("[Mes]", trabajadorFinContrato.FechaFinContrato.AddDays(-15).ToString("MMMM"));
                        fechaCarta = fechaCarta.Replace("[Anyo]", trabajadorFinContrato.FechaFinContrato.AddDays(-15).Year.ToString());
                        report.Parameters["Fecha"].Value = fechaCarta;
                    }
                    else if (SelectedTipoFechaNotificacion == TipoFechaNotificacionEnum.IdealCT)
                    {
                        fechaCarta = fechaCarta.Replace("[Dia]", trabajadorFinContrato.FechaFinContrato.AddDays(-1).Day.ToString());
                        fechaCarta = fechaCarta.Replace("[Mes]", trabajadorFinContrato.FechaFinContrato.AddDays(-1).ToString("MMMM"));
                        fechaCarta = fechaCarta.Replace("[Anyo]", trabajadorFinContrato.FechaFinContrato.AddDays(-1).Year.ToString());
                        report.Parameters["Fecha"].Value = fechaCarta;
                    }
                    else
                    {
                        fechaCarta = fechaCarta.Replace("[Dia]", DateTime.Now.Day.ToString());
                        fechaCarta = fechaCarta.Replace("[Mes]", DateTime.Now.ToString("MMMM"));
                        fechaCarta = fechaCarta.Replace("[Anyo]", DateTime.Now.Year.ToString());
                        report.Parameters["Fecha"].Value = fechaCarta;
                    }

                    if (nomina!=null)
                    {
                        // When the payroll is to be included, its own concepts come first,
                        // followed by settlement concepts whose codes are not already present. For
                        // example, payroll codes {1,2} and settlement codes {2,3} give 1 and 2
                        // from the payroll plus 3 from the settlement.
                        if (nomina.IncluirNominaEnCartaFiniquito)
                        {
                            if (nomina.ReciboFiniquito != null && nomina.ReciboFiniquito.ConceptosSalarialesUnificados != null)
                            {
                                var listaConceptos = new List<ConceptoSalarialNominaDto>();
                                var codigosConceptosNomina = nomina.ConceptosSalarialesUnificados.Select(x => x.Codigo).ToList();
                                listaConceptos.AddRange(nomina.ConceptosSalarialesUnificados);
                                listaConceptos.AddRange(nomina.ReciboFiniquito.ConceptosSalarialesUnificados.Where(x => !codigosConceptosNomina.Contains(x.Codigo)).ToList());
                                report.DataSource = listaConceptos;
                            }
                        }
                        else
                        {
                            // Otherwise only the settlement concepts are listed. Without a
                            // settlement receipt, the report's data source is left unset.
                            if (nomina.ReciboFiniquito != null && nomina.ReciboFiniquito.ConceptosSalarialesUnificados != null)
                            {
                                report.DataSource = nomina.ReciboFiniquito.ConceptosSalarialesUnificados;
                            }
                        }
                    }

                    // Gives the container report a non-null data source once a letter has been
                    // filled.
                    reportData.DataSource = new object();
                }
                // Each resolved report is rendered and its pages are moved into the container, so
                // the result holds every letter in sequence.
                report.CreateDocument();

                reportData.Pages.AddRange(report.Pages);
        }

            return reportData;
        }

        /// <summary>
        /// Whatever mode is requested, the export is made with XlsxExportMode.DifferentFiles, which
        /// writes a separate file per page.
        /// </summary>
        public override void ExportExcel(ReportBase informe, string ruta, XlsxExportMode exportMode)
        {
            base.ExportExcel(informe, ruta, XlsxExportMode.DifferentFiles);
        }
    }
}
