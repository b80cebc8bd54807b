/*
 * Builds the data for the pay register report ("Datos para el registro retributivo"). It extends a
 * filter base with company, centre and worker grids. The constructor runs InitializeChild, which
 * sets the defaults (the year before the current one, workers with IsBecario left out) and starts
 * loading companies on a background task. The report options live in fields behind notifying
 * properties, and the arrears and bonus options each come as a calculated/accrued pair that the
 * setters keep exclusive. GetReportDataSource sends the selected companies, workers, period and
 * options to ListadoService.GetRegistroRetributivo and shows any returned error messages, and
 * CreateReport resolves the named report, fills it with that data and builds the document.
 */
using Ralrolio.Evolution.Laboral.Presentation.WPF.Restrictions;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Ralrolio.Evolution.Presentation.Resources;
using Unity;
using Unity.Resolution;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Reports;
using Caliburn.Micro;
using DevExpress.Xpf.Printing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Ralrolio.Core.Domain.Exceptions;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    [AccessPermissionRestriction("AccesoDatosListadoRetributivo")]
    public class ListadoDatosRegistroRetributivoViewModel :
        FiltroGridEmpresaCentroGridTrabajadorViewModel, IListadoDatosRegistroRetributivoViewModel, IRegistroRetributivoRestriction
    {
        /// <summary>
        /// Defaults for the report options: worker detail off, extra pay on, and the calculated
        /// arrears and bonus variants on rather than the accrued ones.
        /// </summary>
        private bool incluirDetalleTrabajador = false;
        private TipoRetribucionEnum tipoListado;
        private bool incluirPagaExtra = true;

        /// <summary>
        /// Arrears pair: after any setter call, at most one of the accrued/calculated flags is
        /// true; both may be false.
        /// </summary>
        private bool incluirAtrasoDevengado = false;
        private bool incluirAtrasoCalculado = true;

        private bool incluirBonusDevengado = false;
        private bool incluirBonusCalculado = true;

        private bool excluirBecarios;

        /// <summary>
        /// Setup happens in InitializeChild, which runs here once the base constructor has received
        /// the services.
        /// </summary>
        public ListadoDatosRegistroRetributivoViewModel(
            IAsesorDeskService asesorDeskService,
            IListadoService listadoService,
            IPreferenciaService preferenciaService)
            : base(listadoService, preferenciaService, asesorDeskService)
        {
            InitializeChild();
        }

        /// <summary>
        /// Overridden with no body; this class does all its setup in InitializeChild.
        /// </summary>
        protected override void Initialize()
        {
        }

        protected override void InitializeChild()
        {
            MostrarBotonBecarios = true;

            // The backing field is written directly, so the change notification is raised by hand
            // just below.
            excluirBecarios = true;
            NotifyOfPropertyChange(() => ExcluirBecarios);

            LoadingContenido = Labels.Cargando;
            TipoCargaTrabajadores = Parciales.TipoCargaTrabajadores.Trabajadores;

            // The period starts at the start of the year before the current one, and the end is
            // derived from that start with EndOfYear. For example, if now falls in year Y, the
            // start is the first of Y−1.
            periodoInicial = DateTimeExtensions.StartOfYear(DateTime.Now.AddYears(-1));
            periodoFinal = periodoInicial.EndOfYear();

            // The fields were written directly, so both properties are notified to refresh bound
            // date controls.
            NotifyOfPropertyChange(() => PeriodoInicial);
            NotifyOfPropertyChange(() => PeriodoFinal);

            // Rellanar empresas, centros, trabajadores
            Task.Factory.StartNew(() => LoadEmpresas());

            SetReportName("DatosRegistroRetributivoReport");

            Tittle = "Datos para el registro retributivo";
        }

        public bool IncluirDetalleTrabajador
        {
            get
            {
                return incluirDetalleTrabajador;
            }
            set

            {
                // Like the other option setters, it notifies only on a real change, which avoids
                // redundant binding updates.
                if (value != incluirDetalleTrabajador)
                {
                    incluirDetalleTrabajador = value;
                    NotifyOfPropertyChange("IncluirDetalleTrabajador");
                }
            }
        }

        public TipoRetribucionEnum TipoListado
        {
            get
            {
                return tipoListado;
            }
            set

            {
                if (value != tipoListado)
                {
                    tipoListado = value;
                    NotifyOfPropertyChange("TipoListado");
                }
            }
        }

        public bool MostrarBotonBecarios { get; set; }

        public bool ExcluirBecarios
        {
            get { return excluirBecarios; }
            set
            {
                if (value != excluirBecarios)
                {
                    excluirBecarios = value;
                    NotifyOfPropertyChange("ExcluirBecarios");
                }
            }
        }

        public bool IncluirPagaExtra
        {
            get
            {
                return incluirPagaExtra;
            }
            set

            {
                if (value != incluirPagaExtra)
                {
                    incluirPagaExtra = value;
                    NotifyOfPropertyChange("IncluirPagaExtra");
                }
            }
        }

        public bool IncluirAtrasoDevengado
        {
            get
            {
                return incluirAtrasoDevengado;
            }
            set

            {
                if (value != incluirAtrasoDevengado)
                {
                    // Both flags are cleared and notified before the new value is stored, so the
                    // other checkbox unticks. For example, if calculated is true and accrued is
                    // set to true, the result is calculated false and accrued true. Setting
                    // accrued back to false leaves both false.
                    IncluirAtrasosReset();
                    incluirAtrasoDevengado = value;

                    NotifyOfPropertyChange("IncluirAtrasoDevengado");
                }
            }
        }

        public bool IncluirAtrasoCalculado
        {
            get
            {
                return incluirAtrasoCalculado;
            }
            set

            {
                if (value != incluirAtrasoCalculado)
                {
                    // Same reset as the accrued setter, so switching to calculated drops the
                    // accrued flag.
                    IncluirAtrasosReset();
                    incluirAtrasoCalculado = value;
                    NotifyOfPropertyChange("IncluirAtrasoCalculado");
                }
            }
        }

        /// <summary>
        /// Notifies both properties because it writes the fields directly, and the bound view would
        /// not see the cleared state otherwise.
        /// </summary>
        private void IncluirAtrasosReset()
        {
            incluirAtrasoDevengado = false;
            incluirAtrasoCalculado = false;
            NotifyOfPropertyChange(() => IncluirAtrasoDevengado);
            NotifyOfPropertyChange(() => IncluirAtrasoCalculado);
        }

        public bool IncluirBonusDevengado
        {
            get
            {
                return incluirBonusDevengado;
            }
            set

            {
                if (value != incluirBonusDevengado)
                {
                    // Works like the arrears pair: both bonus flags are cleared first, then only
                    // the chosen one takes the new value.
                    IncluirBonusReset();
                    incluirBonusDevengado = value;
                    NotifyOfPropertyChange("IncluirBonusDevengado");
                }
            }
        }

        public bool IncluirBonusCalculado
        {
            get
            {
                return incluirBonusCalculado;
            }
            set

            {
                if (value != incluirBonusCalculado)
                {
                    IncluirBonusReset();
                    incluirBonusCalculado = value;
                    NotifyOfPropertyChange("IncluirBonusCalculado");
                }
            }
        }

        private void IncluirBonusReset()
        {
            incluirBonusDevengado = false;
            incluirBonusCalculado = false;
            NotifyOfPropertyChange(() => IncluirBonusDevengado);
            NotifyOfPropertyChange(() => IncluirBonusCalculado);
        }
        /// <summary>
        /// A new dictionary is built on each read, offering only the Laboral and Privado mail types
        /// with their translated labels.
        /// </summary>
        public override Dictionary<TipoEnvioMailEnum, string> TiposEnvioMail
        {
            get
            {
                return new Dictionary<TipoEnvioMailEnum, string>
                {
                    {TipoEnvioMailEnum.Laboral, TipoEnvioMailEnum.Laboral.GetTranslatedValue()},
                    {TipoEnvioMailEnum.Privado, TipoEnvioMailEnum.Privado.GetTranslatedValue()},
                };
            }
        }

        public Dictionary<TipoRetribucionEnum, string> TiposListado
        {
            // Lists the TipoRetribucionEnum values with translated names. The SinValor entry is
            // excluded, so it is never offered for TipoListado.
            get { return EnumExtensions.GetTranslatedValues<TipoRetribucionEnum>(excludeSinValor: true); }
        }

        protected override IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
        {
            // When ExcluirBecarios is on, workers whose IsBecario is true are removed from the
            // list the base class loads for the given centres. Otherwise the base list is returned
            // unchanged.
            if (ExcluirBecarios)
                return (from x in base.ObtenerTrabajadores(centros) where x.IsBecario == false select x).ToList();
            else
                return base.ObtenerTrabajadores(centros);
        }

        public override object GetReportDataSource()
        {
            string mensajeSinCalculos = string.Empty;
            // Sends all selected companies and workers. PeriodoFinal must have a value, or .Value
            // throws.
            var data = ListadoService.GetRegistroRetributivo(PeriodoInicial, PeriodoFinal.Value, Empresas.Where(x => x.IsSelected).ToList(),
                Trabajadores.Where(x => x.IsSelected).ToList(), this.TipoListado, this.IncluirPagaExtra,
                this.IncluirBonusCalculado, this.IncluirBonusDevengado, this.IncluirAtrasoCalculado, this.IncluirAtrasoDevengado, this.IncluirDetalleTrabajador, true, true, null);

            // Joins each non-null error message with a trailing newline, so one dialog lists every
            // row that could not be calculated.
            data.Where(x => x.ErrorMessage != null).Select(x => x.ErrorMessage).ToList().ForEach(x => mensajeSinCalculos += x + Environment.NewLine);
            // If only newlines or blanks are left, for example two rows with empty messages give
            // two bare newlines, the text is cleared so that no empty error dialog is shown.
            if (string.IsNullOrWhiteSpace(mensajeSinCalculos.Replace(Environment.NewLine, "")))
            {
                mensajeSinCalculos = string.Empty;
            }

            if (!string.IsNullOrEmpty(mensajeSinCalculos))
            {
                DisplayMessagesHelper.ShowMessageBoxError(Resources.Labels.Error, mensajeSinCalculos);
            }

            // Only rows with a null or empty ErrorMessage are returned. If there are none, null is
            // returned, and CreateReport then skips building the report.
            var sinError = data.Where(x => string.IsNullOrEmpty(x.ErrorMessage)).ToList();
            if (sinError != null && sinError.Count > 0)
            {
                return sinError;
            }
            else
            {
                return null;
            }
        }

        public override ReportBase CreateReport(string nameReport, Dictionary<string, object> parameters = null, object dataSource = null, string cultureCode = "")
        {

            // The report type is resolved from the container by the name given, and the culture
            // code is passed as a constructor parameter override.
            ReportBase report = ContainerBootstrapper.Container.Resolve<ReportBase>(nameReport, new ParameterOverride("cultureCode", cultureCode.Safe()));

            if (parameters == null)
            {
                // Without caller parameters, the view model's own report parameters are used.
                parameters = GetReportParameters();
            }
            report.SetReportParameterCollection(parameters);

            try
            {
                // A data source given by the caller is used as is. Otherwise the selection-wide
                // query runs, which may show the error dialog.
                if (dataSource == null)
                {
                    report.DataSource = GetReportDataSource();
                }
                else
                {
                    report.DataSource = dataSource;
                }

                // A null data source means there is nothing to print, so no document is built and
                // null is returned.
                if (report.DataSource == null)
                {
                    return null;
                }

                // Parameter prompting is turned off because the parameters were already set above,
                // and then the document is generated.
                report.RequestParameters = false;
                report.CreateDocument();
                return report;
            }
            catch (ReportEmptyException ee)
            {
                // An empty-report exception is shown as a warning instead of propagating, and the
                // method returns null just as it does when there is no data.
                DisplayMessagesHelper.ShowMessageBox(string.Empty, ee.Message, MessageBoxImage.Warning);
                return null;
            }
        }

        /// <summary>
        /// Overload for one company, optionally narrowed to one centre. If no loaded company
        /// matches the code, the list holds a single null entry.
        /// </summary>
        public override object GetReportDataSource(string codigoEmpresa, string codigoCentro = null, string codigoTrabajador = null)
        {
            var empresaDto = new List<EmpresaLaboralListadoDto>
            {
                Empresas.FirstOrDefault(x => x.CodigoEmpresa == codigoEmpresa)
            };

            // Only workers that are selected in the grid and belong to this company are used.
            var trabajadorListadoDto = this.Trabajadores.Where(x => x.IsSelected && x.CodigoEmpresa == codigoEmpresa).ToList();

            if (!string.IsNullOrEmpty(codigoCentro))
            {
                trabajadorListadoDto = trabajadorListadoDto.Where(x => x.CodigoCentro == codigoCentro).ToList();
            }

            string mensajeSinCalculos = string.Empty;

            // With no matching workers, the service is not called, and an empty list is returned
            // rather than null.
            if (trabajadorListadoDto.Count == 0)
            {
                return new List<RegistroRetributivoDto>();
            }

            var data = this.ListadoService.GetRegistroRetributivo(this.PeriodoInicial, this.PeriodoFinal.Value,
                empresaDto, trabajadorListadoDto, this.TipoListado, this.IncluirPagaExtra,
                this.IncluirBonusCalculado, this.IncluirBonusDevengado, this.IncluirAtrasoCalculado, this.IncluirAtrasoDevengado, this.IncluirDetalleTrabajador, true, true, null);

            // Unlike the selection-wide overload, null messages are joined too, which adds only
            // newlines, and the whitespace check below then drops them.
            data.Select(x => x.ErrorMessage).ToList().ForEach(x => mensajeSinCalculos += x + Environment.NewLine);
            if (string.IsNullOrWhiteSpace(mensajeSinCalculos.Replace(Environment.NewLine, "")))
            {
                mensajeSinCalculos = string.Empty;
            }

            if (!string.IsNullOrEmpty(mensajeSinCalculos))
            {
                DisplayMessagesHelper.ShowMessageBoxError(Resources.Labels.Error, mensajeSinCalculos);
            }

            // All rows are returned, including those carrying an error message. The overload
            // without arguments filters those rows out instead.
            return data;
        }
    }
}
