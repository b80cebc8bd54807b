/*
 * Shows a month's payment batches in a docked grid and acts on the ones the user ticks. It can
 * print a transfer report, export payment files, or email a report or file to each company or
 * centre. The batches come from RemesaService for the month in PeriodoInicial, and the list is
 * reloaded when that month changes or when a RemesaDto update or delete message arrives. Every
 * action reads the IsSelected flags of the loaded batches and first passes Validate. The report
 * path and the file path both ask the service for the selected batches by date, then split each
 * date's workers by paying bank account. The mail paths gather one result line per company or
 * centre and show them in a dialog.
 */
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Presentation.Restrictors;
using Ralrolio.Core.Presentation.ViewModels;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Domain.Entities.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Remesas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Remesas;
using Ralrolio.Evolution.Reports;
using Ralrolio.Evolution.Presentation.Resources;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Unity;
using Unity.Resolution;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Remesas
{
    /// <summary>
    /// Carries the permission key AccesoListadoRemesas through its restriction attribute. It
    /// listens on the event aggregator for RemesaDto updates and delete messages, and both of them
    /// reload the batch list.
    /// </summary>
    [Ralrolio.Core.Presentation.Restricters.AccessPermissionRestrictionAttribute("AccesoListadoRemesas")]
    public class ListadoRemesasViewModel : Ralrolio.Core.Presentation.DXDockingScreen, Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Remesas.IListadoRemesasViewModel,
        Caliburn.Micro.IHandle<Ralrolio.Core.Presentation.Messages.DtoUpdatedMessage<Ralrolio.Evolution.Laboral.Application.Dto.Remesas.RemesaDto>>,
        Caliburn.Micro.IHandle<Ralrolio.Core.Presentation.Messages.Operations.DeleteDtoMessage>
    {
        #region "Constructores y Propiedades"
        /// <summary>
        /// The order of the steps matters here. Setting PeriodoInicial runs its setter, which calls
        /// LoadRemesas and therefore needs RemesaService already assigned. The event aggregator
        /// subscription comes last, so the Handle methods can only run once the services are in
        /// place.
        /// </summary>
        public ListadoRemesasViewModel(Ralrolio.Evolution.Application.Services.Interfaces.Configuracion.IPreferenciaService preferenciaService,
                                        Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados.IListadoService listadoService,
                                        Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas.IRemesaService remesaService,
            Caliburn.Micro.IEventAggregator eventAggregator)
        {
            this.ListadoService = listadoService;
            this.PreferenciaService = preferenciaService;
            this.RemesaService = remesaService;
            // Sets the report that CreateReportEmpresaCentroTrabajador resolves from the container
            // by name; SendMail sets it again before mailing.
            this.SetReportName("ListadoTransferenciasNorma34SEPA01");
            this.Tittle = "Pagos";
            // The backing field starts at DateTime.MinValue, so this always counts as a change. It
            // is passed through StartOfMonth, announced, and the first load of batches runs right
            // away.
            this.PeriodoInicial = DateTime.Now;
                       
            this.EventAggregator = eventAggregator;
            // The activation handler only writes a log entry.
            this.Activated += OnActivated;
            // From here on, the two Handle methods can be called and each one reloads the list.
            this.EventAggregator.Subscribe(this);
        }

        public Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados.IListadoService ListadoService { get; set; }

        public Ralrolio.Evolution.Application.Services.Interfaces.Configuracion.IPreferenciaService PreferenciaService { get; set; }
        /// <summary>
        /// Event Aggegrator Property
        /// </summary>
        protected Caliburn.Micro.IEventAggregator EventAggregator { get; private set; }
  
        /// <summary>
        /// Batches of the current month. Their IsSelected flags drive printing, exporting and
        /// mailing. The setter replaces the whole collection and raises a change so the grid
        /// rebinds.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Ralrolio.Evolution.Laboral.Application.Dto.Remesas.RemesaDto> remesas;
        public System.Collections.ObjectModel.ObservableCollection<Ralrolio.Evolution.Laboral.Application.Dto.Remesas.RemesaDto> Remesas
        {
            get { return remesas; }
            set
            {
                remesas = value;
                NotifyOfPropertyChange("Remesas");
            }
        }

        /// <summary>
        /// Rows the grid currently shows after its filter, taken from grid events. When this is
        /// null, select-all applies to every loaded batch.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Ralrolio.Evolution.Laboral.Application.Dto.Remesas.RemesaDto> remesasFiltered;
        public System.Collections.ObjectModel.ObservableCollection<Ralrolio.Evolution.Laboral.Application.Dto.Remesas.RemesaDto> RemesasFiltered
        {
            get { return remesasFiltered; }
            set
            {
                remesasFiltered = value;
                NotifyOfPropertyChange("RemesasFiltered");
            }
        }
        /// <summary>
        /// Field PeriodoInicial
        /// </summary>
        protected System.DateTime periodoInicial;
        /// <summary>
        /// Property PeriodoInicial 
        /// </summary>
        public virtual System.DateTime PeriodoInicial
        {
            get { return this.periodoInicial; }
            set
            {
                // The comparison is against the stored, already normalised value. Choosing another
                // day of the same month therefore still counts as a change: the value is
                // normalised again, the change is announced and the batches reload.
                if (this.periodoInicial != value)
                {
                    // Only the normalised date is stored. Every later use of PeriodoInicial
                    // (loading, report headers) sees that value.
                    this.periodoInicial = value.StartOfMonth();
                    NotifyOfPropertyChange("PeriodoInicial");
                    LoadRemesas();
                }               
            }
        }

        public Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas.IRemesaService RemesaService { get; set; }

        /// <summary>
        /// Builds a new dictionary of translated names on every read and drops Oneroso, so the
        /// sequence choice never offers that value.
        /// </summary>
        public System.Collections.Generic.Dictionary<Ralrolio.Evolution.Laboral.Domain.Enums.Listados.TipoSecuencia1Enum, string> TiposSecuencia
        {
            get
            {
                var tipos = EnumExtensions.GetTranslatedValues<Ralrolio.Evolution.Laboral.Domain.Enums.Listados.TipoSecuencia1Enum>();
                tipos.Remove(Ralrolio.Evolution.Laboral.Domain.Enums.Listados.TipoSecuencia1Enum.Oneroso);

                return tipos;
            }
        }

        private Ralrolio.Evolution.Laboral.Domain.Enums.Listados.TipoSecuencia1Enum selectedTipoSecuencia;
        /// <summary>
        /// Passed to ListadoService.OrderByTipoSecuencia to order each account's workers in the
        /// report.
        /// </summary>
        public Ralrolio.Evolution.Laboral.Domain.Enums.Listados.TipoSecuencia1Enum SelectedTipoSecuencia
        {
            get { return selectedTipoSecuencia; }
            set
            {
                if (value != selectedTipoSecuencia)
                {
                    selectedTipoSecuencia = value;
                    NotifyOfPropertyChange("SelectedTipoSecuencia");
                }
            }
        }

        private TipoFicheroEnum selectedTipoFichero;
        /// <summary>
        /// Read in SendMail(): TipoFichero_ListadoTransferencia mails the PDF report, and any other
        /// value mails the XML payment files.
        /// </summary>
        public TipoFicheroEnum SelectedTipoFichero
        {
            get { return selectedTipoFichero; }
            set
            {
                if (value != selectedTipoFichero)
                {
                    selectedTipoFichero = value;
                    NotifyOfPropertyChange("SelectedTipoFichero");
                }
            }
        }

        private Ralrolio.Evolution.Laboral.Domain.Enums.Listados.TipoEnvioMailEnum selectedTipoEnvioMail;
        /// <summary>
        /// Chooses whether mail goes to each company or to each centre. A value matching neither
        /// branch in the mail methods produces an empty result.
        /// </summary>
        public Ralrolio.Evolution.Laboral.Domain.Enums.Listados.TipoEnvioMailEnum SelectedTipoEnvioMail
        {
            get { return selectedTipoEnvioMail; }
            set
            {
                if (value != selectedTipoEnvioMail)
                {
                    selectedTipoEnvioMail = value;
                    NotifyOfPropertyChange("SelectedTipoEnvioMail");
                }
            }
        }

        private Boolean encriptarPDF;
        /// <summary>
        /// When true, attachments get a password equal to the company's NifCif. This applies to the
        /// PDF report and to PDF files, never to XML files.
        /// </summary>
        public Boolean EncriptarPDF
        {
            get { return encriptarPDF; }
            set
            {
                if (value != encriptarPDF)
                {
                    encriptarPDF = value;
                    NotifyOfPropertyChange("EncriptarPDF");
                }
            }
        }

        /// <summary>
        /// Global is removed, so the user can only choose the company or centre mode that the mail
        /// methods handle.
        /// </summary>
        public System.Collections.Generic.Dictionary<Ralrolio.Evolution.Laboral.Domain.Enums.Listados.TipoEnvioMailEnum, string> TiposEnvioMail
        {
            get
            {
                var tipos = EnumExtensions.GetTranslatedValues<Ralrolio.Evolution.Laboral.Domain.Enums.Listados.TipoEnvioMailEnum>();
                tipos.Remove(Ralrolio.Evolution.Laboral.Domain.Enums.Listados.TipoEnvioMailEnum.Global);
                return tipos;
            }
        }

        public virtual Dictionary<TipoFicheroEnum, string> TiposFichero
        {
            get { return Ralrolio.Core.Infraestructure.Utils.EnumExtensions.GetTranslatedValues<TipoFicheroEnum>(); }
        }
        #endregion

        #region "Métodos públicos"
        /// <summary>
        /// Asks the service for the batches of the normalised month and swaps in a new collection.
        /// Any ticks on the old collection's items do not carry over to items that are not the same
        /// objects.
        /// </summary>
        private void LoadRemesas()
        {
            Remesas = new System.Collections.ObjectModel.ObservableCollection<RemesaDto>(RemesaService.GetRemesas(PeriodoInicial.StartOfMonth()).ToList());
        }
        /// <summary>
        /// Builds the transfer report for the selected batches, optionally limited to one company
        /// and centre. The service returns workers keyed by date. Within each date, workers with a
        /// paying account are grouped by account using CuentaBancoDtoComparer, giving one report
        /// entry per date and account. For example, two dates that each have workers on two
        /// accounts give four entries. The report is resolved by ReportName in the requested
        /// culture, then filled and rendered.
        /// </summary>
        protected Ralrolio.Evolution.Reports.ReportBase CreateReportEmpresaCentroTrabajador(Ralrolio.Evolution.Laboral.Application.Dto.Listados.EmpresaLaboralListadoDto empresa = null,
                                                                Ralrolio.Evolution.Laboral.Application.Dto.Listados.CentroListadoDto centro = null,
                                                                Ralrolio.Evolution.Laboral.Application.Dto.Listados.TrabajadorListadoDto trabajador = null, string cultureCode = "")
        {
            Dictionary<DateTime, List<Ralrolio.Evolution.Laboral.Application.Dto.Listados.TrabajadorListadoDto>> listados = null;

            // Only ticked batches are sent. The last argument is false here and true in
            // CreateFile.
            listados = RemesaService.GetRemesas(Remesas.Where(x => x.IsSelected).ToList(), empresa, centro, false);

            // Resolves the named report registration, overriding its cultureCode constructor
            // argument. The mail paths pass a language chosen per company or centre, while Print
            // passes the default empty code.
            Ralrolio.Evolution.Reports.ReportBase returnValue = ContainerBootstrapper.Container.Resolve<Ralrolio.Evolution.Reports.ReportBase>(this.ReportName, new ResolverOverride[] {
                new ParameterOverride("cultureCode", cultureCode.Safe()) });
            IList<Ralrolio.Evolution.Laboral.Application.Dto.Listados.ListadoTransferenciaNorma34SEPA01Dto> fichalistado = new List<Ralrolio.Evolution.Laboral.Application.Dto.Listados.ListadoTransferenciaNorma34SEPA01Dto>();
            // A null or empty answer from the service ends in ReportEmptyException below, rather
            // than producing an empty report.
            if (listados != null && listados.Count > 0)
            {
                foreach (var listado in listados)
                {
                    // Workers without a paying account are left out completely. Workers whose
                    // accounts the comparer treats as equal share one entry.
                    foreach (var remesa in listado.Value.Where(x => x.CuentaPagoRemesaDto != null).GroupBy(x => x.CuentaPagoRemesaDto, new CuentaBancoDtoComparer()).ToList())
                    {                       
                        var listado2 = new KeyValuePair<CuentaBancoDto, List<Ralrolio.Evolution.Laboral.Application.Dto.Listados.TrabajadorListadoDto>>(remesa.Key, remesa.ToList());
                        // Each entry carries its account, its workers and the month in
                        // PeriodoInicial.
                        Ralrolio.Evolution.Laboral.Application.Dto.Listados.ListadoTransferenciaNorma34SEPA01Dto fichaListadoPrueba = new Ralrolio.Evolution.Laboral.Application.Dto.Listados.ListadoTransferenciaNorma34SEPA01Dto(listado2,this.PeriodoInicial);
                        // Replaces the entry's worker list with the one ordered by the chosen
                        // sequence type, so the loop below sets fields on the ordered items.
                        fichaListadoPrueba.Trabajadores = ListadoService.OrderByTipoSecuencia(listado2.Value, SelectedTipoSecuencia);

                        fichalistado.Add(fichaListadoPrueba);

                        foreach (var tarb in fichaListadoPrueba.Trabajadores)
                        {
                            tarb.MetodoPago = tarb.MetodoPago;
                            // Fills the payment column's header and value per worker. Cash and
                            // cheque show the translated method name. A card shows the card number
                            // and token joined by a dash, so "4000" and "T9" give "4000-T9".
                            // Transfer and Otro show the IBAN. Any other method leaves both fields
                            // as they were.
                            if (tarb.MetodoPago == Domain.Entities.Trabajadores.MetodoPagoEnum.Efectivo || tarb.MetodoPago == Domain.Entities.Trabajadores.MetodoPagoEnum.CHK)
                            {
                                tarb.MetodoPagoCabecera = "Tipo de pago";
                                tarb.MetodoPagoLinea = tarb.MetodoPago.GetTranslatedValue();
                            }
                            else if (tarb.MetodoPago == Domain.Entities.Trabajadores.MetodoPagoEnum.Tarjeta)
                            {
                                tarb.MetodoPagoCabecera = "Tarjeta";
                                tarb.MetodoPagoLinea = tarb.NumeroTarjeta + "-" + tarb.Token;
                            }
                            else if (tarb.MetodoPago == Domain.Entities.Trabajadores.MetodoPagoEnum.TRF)
                            {
                                tarb.MetodoPagoCabecera = "IBAN";
                                tarb.MetodoPagoLinea = tarb.IBAN;
                            }
                            else if (tarb.MetodoPago == Domain.Entities.Trabajadores.MetodoPagoEnum.Otro)
                            {
                                tarb.MetodoPagoCabecera = "IBAN";
                                tarb.MetodoPagoLinea = tarb.IBAN;
                            }
                        }
                    }
                }

                // This happens when every worker lacked a paying account. The report is still
                // rendered, and callers detect the null DataSource.
                if (fichalistado.Count == 0)
                {
                    returnValue.DataSource = null;
                }
                else
                {
                    returnValue.DataSource = fichalistado;
                }

                // Rendering without the parameter prompt lets the mail loops build reports without
                // user interaction.
                returnValue.RequestParameters = false;
                returnValue.CreateDocument();
            }
            else
            {
                // Callers in the mail paths catch this exception and record the company or centre
                // as having no data.
                throw new ReportEmptyException(Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("InformeSinDatos"));
            }

            return returnValue;
        }

        /// <summary>
        /// Shows a ribbon preview of the report for every selected batch. It stops with a warning
        /// when the report has no pages or no data source.
        /// </summary>
        public override void Print()
        {
            if (Validate())
            {
                var report = CreateReportEmpresaCentroTrabajador();
                if (report.Pages.Count == 0 || report.DataSource == null)
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, ResourceProviderFactory.TranslateLabel("InformeSinDatos", CultureCode), MessageBoxImage.Warning);
                    return;
                }

                // The using block disposes the print tool once the modal preview closes.
                using (ReportPrintTool tool = new ReportPrintTool(report))
                {
                    // The preview does not save its window state and opens centred.
                    tool.PreviewForm.SaveState = false;
                    tool.PreviewForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    tool.ShowRibbonPreviewDialog();
                }
            }
        }

        /// <summary>
        /// Writes payment files for the selected batches into the configured SEPA folder. The
        /// selected batches must share one payment method because that method decides the format.
        /// Card batches produce one spreadsheet, and all others produce XML files per company and
        /// account.
        /// </summary>
        public override void ExportXML()
        {
            if (Validate() && ValidateFormaPago())
            {
                string ruta = this.RemesaService.GetRutaNorma34SEPA();
                // The folder must already exist; this path never creates it. Only CreateFile
                // creates company subfolders inside it.
                if (string.IsNullOrEmpty(ruta) || !Directory.Exists(ruta))
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Resources.Labels.ErrorRutaTransferenciasSEPA);
                    return;
                }

                // CreateFile and CreateFileTarjeta set this flag only when they actually write
                // something. The message shown below depends on it, not on the returned path.
                bool generadoXML = false;

                string fichero = string.Empty;
                // Validate guarantees at least one ticked batch, and ValidateFormaPago guarantees
                // they share one method. The first ticked batch therefore stands for all of them.
                if (Remesas.FirstOrDefault(x => x.IsSelected).MetodoPago == MetodoPagoEnum.Tarjeta)
                {
                    fichero = CreateFileTarjeta(ruta, ref generadoXML);
                }
                else
                {
                    fichero = CreateFile(ruta, ref generadoXML);
                }
                if (generadoXML)
                {
                    // The message shows only the returned path, which is the last file written
                    // when several were produced.
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Resources.Labels.SeHaCreadoFichero + fichero);
                }
                else
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Resources.Labels.FicheroNoCreado);
                }
            }
        }

        /// <summary>
        /// Used by the file mail path. It writes the XML files for one company, optionally narrowed
        /// to one centre. It returns the last file path written, or an empty string when nothing
        /// was written. The folder is not checked here.
        /// </summary>
        protected string CreateFileEmpresaCentroTrabajador(Ralrolio.Evolution.Laboral.Application.Dto.Listados.EmpresaLaboralListadoDto empresa = null,
                                                                Ralrolio.Evolution.Laboral.Application.Dto.Listados.CentroListadoDto centro = null,
                                                                Ralrolio.Evolution.Laboral.Application.Dto.Listados.TrabajadorListadoDto trabajador = null)
        {
            string ruta = this.RemesaService.GetRutaNorma34SEPA();

            bool generadoXML = false;

            // The local flag is not looked at, so callers rely only on an empty or non-empty
            // return value.
            return CreateFile(ruta, ref generadoXML, empresa, centro);
        }
        #endregion

        #region "Métodos Privados"
        /// <summary>
        /// For each date and paying account among the selected batches, this asks the service for
        /// the XML text and writes it to a subfolder named after the company. A company with two
        /// accounts on one date gets two files. The method returns the path of the last file
        /// written, or an empty string when no group had a paying account.
        /// </summary>
        private string CreateFile(string ruta, ref bool generadoXML,
                                                                Ralrolio.Evolution.Laboral.Application.Dto.Listados.EmpresaLaboralListadoDto empresa = null,
                                                                Ralrolio.Evolution.Laboral.Application.Dto.Listados.CentroListadoDto centro = null)
        {
            Dictionary<DateTime, List<Ralrolio.Evolution.Laboral.Application.Dto.Listados.TrabajadorListadoDto>> listados = null;

            // The company and centre arguments are handed to the service, which keeps that company's
            // batches and that centre's workers; when both are null all selected batches are exported.
            listados = RemesaService.GetRemesas(Remesas.Where(x => x.IsSelected).ToList(), empresa, centro, true);

            string ficheroItem = string.Empty;
            foreach (var remesa in listados)
            {
                // As in the report, workers without a paying account are skipped, and workers are
                // grouped by account with CuentaBancoDtoComparer.
                foreach (var grupo in remesa.Value.Where(x => x.CuentaPagoRemesaDto != null).GroupBy(x => x.CuentaPagoRemesaDto, new CuentaBancoDtoComparer()).ToList())
                {
                    List<Ralrolio.Evolution.Laboral.Application.Dto.Listados.TrabajadorListadoDto> trabajadoresRemesa = grupo.ToList();

                    if (trabajadoresRemesa.Count >= 0)
                    {
                        // The batch date, the group's workers and its account are passed in. The
                        // payment method and concept are taken from the group's first worker.
                        string content = this.RemesaService.GetXMLTransferenciasNorma34SEPA(remesa.Key, trabajadoresRemesa, grupo.Key, trabajadoresRemesa.FirstOrDefault().MetodoPago, trabajadoresRemesa.FirstOrDefault().ConceptoRemesa);


                        // Keeps only ASCII letters and digits, so "Acme, S.L." becomes "AcmeSL".
                        // The name comes from the group's first worker and is used both as the
                        // folder name and as the file name prefix.
                        var empresaName = Regex.Replace(trabajadoresRemesa[0].NombreEmpresa, "[^0-9A-Za-z]", string.Empty);

                        string rutaEmpresa = Path.Combine(ruta, empresaName);
                        // The company subfolder is created on first use under the SEPA folder.
                        if (!Directory.Exists(rutaEmpresa))
                        {
                            Directory.CreateDirectory(rutaEmpresa);
                        }

                        // The name joins the sanitized company, the batch date and a timestamp
                        // down to ten-thousandths of a second, e.g.
                        // "AcmeSL_20240131_202402051430125678.xml"; a name already taken within the
                        // clock's resolution gets a suffix ("..._1.xml"), so no file overwrites another.
                        string fileName = empresaName + "_" + remesa.Key.ToString("yyyyMMdd") + "_" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + ".xml";

                        ficheroItem = Path.Combine(rutaEmpresa, fileName);
                        int sufijo = 1;
                        // The suffix keeps counting (_1, _2, ...) until a free name is found.
                        while (File.Exists(ficheroItem))
                        {
                            ficheroItem = Path.Combine(rutaEmpresa, Path.GetFileNameWithoutExtension(fileName) + "_" + sufijo++ + ".xml");
                        }

                        //Escribir algo en el fichero
                        System.IO.StreamWriter sw = new StreamWriter(ficheroItem);
                        // StreamWriter with only a path creates or overwrites the file and writes
                        // UTF-8 text.
                        sw.Write(content);
                        sw.Close();

                        // Set after the first successful write and never reset, so it reports that
                        // at least one file was produced.
                        generadoXML = true;
                    }
                }
            }

            return ficheroItem;
        }

        /// <summary>
        /// Builds one spreadsheet for card payments. Each worker line of every ticked batch becomes
        /// a row with the card token, the amount and the worker code. For example, ticked batches
        /// with 3 and 2 lines give 5 rows. The path is returned even when nothing was written, so
        /// callers must check the flag.
        /// </summary>
        private string CreateFileTarjeta(string ruta, ref bool generadoXML)
        {
            IList<Tuple<string, decimal, string>> trabajadores = Remesas.Where(x => x.IsSelected).SelectMany(x => x.Trabajadores).Select(x => new Tuple<string, decimal, string>(x.Trabajador.Token, x.Importe, x.Trabajador.CodigoTrabajador)).ToList();
            // Uses a timestamp to the second and no suffix loop, and writes straight into the SEPA
            // folder rather than into a company subfolder.
            string ficheroExcel = Path.Combine(ruta, "Remesas_" + DateTime.Now.ToString("yyyyMMddHHmmss")) + ".xlsx";
            // With no lines, no spreadsheet is created and generadoXML stays false.
            if (trabajadores.Count > 0)
            {
                DataTable tabla = new DataTable();
                DataColumn tokenColum = new DataColumn("TOKEN", typeof(String));
                DataColumn importeColum = new DataColumn("IMPORTE", typeof(decimal));
                DataColumn aliasColum = new DataColumn("ALIAS", typeof(String));

                tabla.Columns.Add(tokenColum);
                tabla.Columns.Add(importeColum);
                tabla.Columns.Add(aliasColum);

                foreach (Tuple<string, decimal, string> item in trabajadores)
                {
                    DataRow row = tabla.NewRow();
                    row["TOKEN"] = item.Item1;
                    row["IMPORTE"] = item.Item2;
                    row["ALIAS"] = item.Item3;
                    tabla.Rows.Add(row);
                }
                // The table is written to a sheet named "Tarjetas".
                ExcelManager.ExportToExcel(tabla, ficheroExcel, "Tarjetas");

                generadoXML = true;
            }

            return ficheroExcel;
        }

        /// <summary>
        /// Passes only when batches are loaded and at least one is ticked; otherwise it shows a
        /// warning. Print, ExportXML and SendMail all call it first.
        /// </summary>
        public override bool Validate()
        {
            if (Remesas == null || Remesas.Where(x=>x.IsSelected).Count()==0)
            {
                DisplayMessagesHelper.ShowMessageBox(Resources.Labels.Error, Resources.Labels.RemesasError, MessageBoxImage.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rejects a selection that mixes payment methods: one card batch plus one transfer batch
        /// gives 2 distinct methods and fails. Remesas is not checked for null, so it is called
        /// only after Validate has passed.
        /// </summary>
        public bool ValidateFormaPago()
        {
            if (Remesas.Where(x => x.IsSelected).ToList().DistinctBy(x => x.MetodoPago).Count() > 1)
            {
                DisplayMessagesHelper.ShowMessageBox(Resources.Labels.Error, Resources.Labels.RemesasFormaPagoError, MessageBoxImage.Warning);
                return false;
            }
            return true;
        }
        #endregion

        #region filtrado
        private bool gridViewRemesasSelectAll;
        /// <summary>
        /// The setter has no equality check: it always announces the change and ticks or unticks
        /// the batches that the filter shows.
        /// </summary>
        public bool GridViewRemesasSelectAll
        {
            get { return gridViewRemesasSelectAll; }
            set
            {
                gridViewRemesasSelectAll = value;
                NotifyOfPropertyChange("GridViewRemesasSelectAll");
                if (this.Remesas != null)
                {
                    this.SetIsSelectedByFilterRemesas(Remesas, RemesasFiltered, value);
                }
            }
        }

        /// <summary>
        /// Refreshes the filtered set from the grid that raised the filter change, so select-all
        /// follows what the user sees.
        /// </summary>
        public void ListFilterChangedRemesas(RoutedEventArgs e)
        {
            RemesasFiltered = GetItemsFiltered<Ralrolio.Evolution.Laboral.Application.Dto.Remesas.RemesaDto>((GridControl)e.Source);
        }

        /// <summary>
        /// Does the same when the grid's source is replaced, for example after LoadRemesas.
        /// </summary>
        public void ListItemsSourceChangedRemesas(ItemsSourceChangedEventArgs e)
        {
            RemesasFiltered = GetItemsFiltered<Ralrolio.Evolution.Laboral.Application.Dto.Remesas.RemesaDto>((GridControl)e.Source);
        }

        /// <summary>
        /// Sets IsSelected on every item of the full list that also appears in the filtered list.
        /// With a class constraint, == compares references, so only the same objects match. A null
        /// filtered list means all items. Each item is looked up in the filtered list, so the cost
        /// grows with the product of both sizes.
        /// </summary>
        public virtual void SetIsSelectedByFilterRemesas<TListDto>(System.Collections.ObjectModel.ObservableCollection<TListDto> lista, System.Collections.ObjectModel.ObservableCollection<TListDto> listaFiltrada, bool value) where TListDto : Ralrolio.Evolution.Laboral.Application.Dto.Remesas.RemesaDto
        {
            foreach (var item in lista)
            {
                if (listaFiltrada == null || listaFiltrada.Any(x => x == item))
                {
                    item.IsSelected = value;
                }
            }
        }
        #endregion        

        #region envio email
        /// <summary>
        /// Mails the PDF report, either once per company or once per centre of each company,
        /// depending on SelectedTipoEnvioMail. Each target gets one result line: no data, no email
        /// configured, sent, or the text of the sending error. All lines are shown in a modal
        /// dialog and also returned.
        /// </summary>
        public virtual Ralrolio.Evolution.Application.Dto.Auxiliar.ResultadoCalculoDto SendMailResultado()
        {
            ResultadoCalculoDto resultadoCalculo = new ResultadoCalculoDto(Resources.Labels.Empresa);            
            // The shared mail preferences (SMTP server, sender, copies) are read once for every
            // send.
            PreferenciaDto preferenciaDto = this.PreferenciaService.GetPreferenciasComun();
            //Se envía email a los pagos de la empresa
            if (this.SelectedTipoEnvioMail == TipoEnvioMailEnum.TipoEnvioMailEnum_Empresa)
            {
                // Distinct uses the default equality of the company objects, so two ticked batches
                // that share one company object produce one mail.
                foreach (var empresa in Remesas.Where(x => x.IsSelected && x.EmpresaLaboral != null).Select(x => x.EmpresaLaboral).Distinct())
                {
                    Ralrolio.Evolution.Reports.ReportBase report = null;
                    try
                    {
                        // The report is limited to this company and built in the company's report
                        // language.
                        report = CreateReportEmpresaCentroTrabajador(empresa,null,null,Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.GetCultureCodeReport(empresa.Idioma, null, null));
                        // Catches the case where no worker had a paying account: the report exists
                        // but has a null DataSource.
                        if (report.Pages.Count == 0 || report.DataSource == null)
                        {
                            resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa, Resources.Labels.InformeSinDatos));
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(empresa.Email))
                            {
                                resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa, Resources.Labels.EmailNoConfigurado));
                            }
                            else
                            {
                                try
                                {
                                    string subject = GetSubjectEmail(empresa.NifCif);
                                    string body = GetBodyEmail(empresa.NifCif, empresa.NombreEmpresa);
                                    // When encrypting, the company's NifCif is the PDF password.
                                    SendMail(report, empresa.Email, preferenciaDto, subject, body, EncriptarPDF, empresa.NifCif);
                                    resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa, Resources.Labels.Enviado));
                                }
                                catch (Exception ex)
                                {
                                    resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa, ex.Message));
                                }
                            }
                        }
                    }
                    catch (ReportEmptyException)
                    {
                        resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa, Resources.Labels.InformeSinDatos));
                    }
                }
            }

            //Se envía email a los pagos de los centros de la empresa
            if (this.SelectedTipoEnvioMail == TipoEnvioMailEnum.TipoEnvioMailEnum_Centro)
            {
                // Every centre of each company is mailed in this mode, with no per-centre
                // selection.
                foreach (var empresa in Remesas.Where(x => x.IsSelected && x.EmpresaLaboral != null).Select(x => x.EmpresaLaboral).Distinct())
                {
                    foreach (var centro in empresa.Centros)
                    {
                        Ralrolio.Evolution.Reports.ReportBase report = null;
                        try
                        {
                            // The report is limited to the company and centre and built in a
                            // language chosen from both.
                            report = CreateReportEmpresaCentroTrabajador(empresa, centro,null, Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.GetCultureCodeReport(empresa.Idioma, centro.Idioma, null));
                        }
                        catch (ReportEmptyException)
                        {
                            // A centre with no data is recorded and the remaining sends carry on.
                            resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa + " - " + centro.CodigoCentro, Resources.Labels.InformeSinDatos));
                            continue;
                        }
                        if (report.Pages.Count == 0 || report.DataSource == null)
                        {
                            resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa, Resources.Labels.InformeSinDatos));
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(centro.Email))
                            {
                                resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa + " - " + centro.CodigoCentro, Resources.Labels.EmailNoConfigurado));
                            }
                            else
                            {
                                try
                                {
                                    // The subject and body include the centre, while the password
                                    // is still the company's NifCif.
                                    string subject = GetSubjectEmail(empresa.NifCif, centro.NombreCentro);
                                    string body = GetBodyEmail(empresa.NifCif, empresa.NombreEmpresa,centro.CodigoCentro);

                                    SendMail(report, centro.Email, preferenciaDto, subject, body, EncriptarPDF, empresa.NifCif);
                                    resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa + " - " + centro.CodigoCentro, Resources.Labels.Enviado));
                                }
                                catch (Exception ex)
                                {
                                    resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa + " - " + centro.CodigoCentro, ex.Message));
                                }
                            }
                        }
                    }
                }
            }

            ResultadoCalculoViewModel listDialog = new ResultadoCalculoViewModel(resultadoCalculo);
            Caliburn.Micro.IWindowManager windowManager = ContainerBootstrapper.Resolve<Caliburn.Micro.IWindowManager>();
            // The dialog is opened through the application dispatcher, so it runs on the UI
            // thread. Invoke blocks until the dialog closes.
            System.Windows.Application.Current.Dispatcher.Invoke(
                            (Func<bool?>)(() =>
                            windowManager.ShowDialog(listDialog)
                            ));

            return resultadoCalculo;
        }

        /// <summary>
        /// Like SendMailResultado, but it writes the XML files and attaches a file instead of a
        /// rendered report. Each company in this mode is visited once per ticked batch that carries
        /// it. In centre mode, only the centres whose IsSelected is set are mailed.
        /// </summary>
        public Ralrolio.Evolution.Application.Dto.Auxiliar.ResultadoCalculoDto SendMailResultadoByFile(string extension = ".pdf")
        {
            ResultadoCalculoDto resultadoCalculo = new ResultadoCalculoDto(Resources.Labels.Empresa);

            PreferenciaDto preferenciaDto = this.PreferenciaService.GetPreferenciasComun();

            //Se envía email a los pagos de la empresa
            if (this.SelectedTipoEnvioMail == TipoEnvioMailEnum.TipoEnvioMailEnum_Empresa)
            {
                foreach (var empresa in Remesas.Where(x => x.IsSelected && x.EmpresaLaboral != null).Select(x => x.EmpresaLaboral))
                {
                    string filePath = null;
                    try
                    {
                        // An empty path means no account group produced a file for this company.
                        filePath = CreateFileEmpresaCentroTrabajador(empresa);
                        if (string.IsNullOrEmpty(filePath))
                        {
                            resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa, Resources.Labels.InformeSinDatos));
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(empresa.Email))
                            {
                                resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa, Resources.Labels.EmailNoConfigurado));
                            }
                            else
                            {
                                try
                                {
                                    string subject = GetSubjectEmail(empresa.NifCif);
                                    string body = GetBodyEmail(empresa.NifCif, empresa.NombreEmpresa);
                                    // The extension decides both the attachment name and whether
                                    // encryption applies; XML is never encrypted.
                                    SendMail(filePath, empresa.Email, preferenciaDto, subject, body, EncriptarPDF, empresa.NifCif, extension);
                                    resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa, Resources.Labels.Enviado));
                                }
                                catch (Exception ex)
                                {
                                    resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa, ex.Message));
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa, "El informe no contiene datos que mostrar " + ex.Message));
                    }
                }
            }

            //Se envía email a los pagos de los centros de la empresa
            if (this.SelectedTipoEnvioMail == TipoEnvioMailEnum.TipoEnvioMailEnum_Centro)
            {
                foreach (var empresa in Remesas.Where(x => x.IsSelected && x.EmpresaLaboral != null).Select(x => x.EmpresaLaboral))
                {
                    foreach (var centro in empresa.Centros.Where(x => x.IsSelected))
                    {
                        string filePath = null;
                        // In centre mode, the file is built outside any try block, so an exception
                        // here leaves the whole method.
                        filePath = CreateFileEmpresaCentroTrabajador(empresa,centro);
                        if (string.IsNullOrEmpty(filePath))
                        {
                            resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa + " - " + centro.CodigoCentro, Resources.Labels.InformeSinDatos));
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(centro.Email))
                            {
                                resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa + " - " + centro.CodigoCentro, Resources.Labels.EmailNoConfigurado));
                            }
                            else
                            {
                                try
                                {
                                    string subject = GetSubjectEmail(empresa.NifCif, centro.NombreCentro);
                                    string body = GetBodyEmail(empresa.NifCif, empresa.NombreEmpresa, centro.CodigoCentro);

                                    SendMail(filePath, centro.Email, preferenciaDto, subject, body, EncriptarPDF, empresa.NifCif, extension);                                    resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa + " - " + centro.CodigoCentro, Resources.Labels.Enviado));
                                }
                                catch (Exception ex)
                                {
                                    resultadoCalculo.AnyadirLinea(new LineaResultadoCalculoDto(empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa + " - " + centro.CodigoCentro, ex.Message));
                                }
                            }
                        }
                    }
                }
            }

            ResultadoCalculoViewModel listDialog = new ResultadoCalculoViewModel(resultadoCalculo);
            Caliburn.Micro.IWindowManager windowManager = ContainerBootstrapper.Resolve<Caliburn.Micro.IWindowManager>();
            System.Windows.Application.Current.Dispatcher.Invoke(
                            (Func<bool?>)(() =>
                            windowManager.ShowDialog(listDialog)
                            ));

            return resultadoCalculo;
        }

        /// <summary>
        /// Attaches an existing file. When encryption is on and the extension is ".pdf", it first
        /// writes a password-protected copy through PdfHelper and attaches that copy instead. The
        /// attachment is named after the subject plus the extension. The stream is closed in the
        /// finally block whether the send works or not.
        /// </summary>
        public void SendMail(string filePath, string email, Ralrolio.Evolution.Application.Dto.Configuracion.PreferenciaDto preferencia, string subject, string body,
                                                bool encrypt, string passwordEncrypt, string extension = ".pdf")
        {
            MemoryStream stream = new MemoryStream(File.ReadAllBytes(filePath));
            try
            {
                if (encrypt && extension == ".pdf")
                {
                    // The copy path puts an underscore before the extension: "a.pdf" becomes
                    // "a_.pdf". Replace acts on every occurrence of the extension in the path.
                    string pdfFilePathEncrypted = filePath.Replace(extension, "_" + extension);
                    // Passes the single source file and the NifCif password as the encryption
                    // password.
                    Ralrolio.Evolution.Application.Helpers.PdfHelper.UnirPdfs(pdfFilePathEncrypted, new List<String>() { filePath }, true, false, encrypt, passwordEncrypt);

                    stream = new MemoryStream(File.ReadAllBytes(pdfFilePathEncrypted));
                }

                // Rewinds so the attachment is read from its first byte.
                stream.Seek(0, SeekOrigin.Begin);

                Dictionary<string, MemoryStream> attachments = new Dictionary<string, MemoryStream>();
                attachments.Add(subject + extension, stream);

                // The SMTP client is built from the stored preferences, and each mail copies the
                // configured From, Cc and Bcc addresses.
                Ralrolio.Core.Presentation.Helpers.MailHelper.Send(
                    Ralrolio.Core.Presentation.Helpers.MailHelper.GetSmtpClient(preferencia.SmptClient, preferencia.Puerto, preferencia.UserEmail, preferencia.PasswordEmail, preferencia.SSL),
                    email, preferencia.From, preferencia.Cc, preferencia.Bcc, subject, body, attachments);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Exports the report to PDF in memory and mails it as subject plus ".pdf". When
        /// encrypting, the open password is set on the report's own export options, which affects
        /// every later export of this same report object.
        /// </summary>
        public void SendMail(Ralrolio.Evolution.Reports.ReportBase report, string email, Ralrolio.Evolution.Application.Dto.Configuracion.PreferenciaDto preferencia, string subject, string body,
                                                                                    bool encrypt, string passwordEncrypt)
        {
            MemoryStream stream = new MemoryStream();
            try
            {
                //Para encriptar
                if (encrypt)
                {
                    report.ExportOptions.Pdf.PasswordSecurityOptions.OpenPassword = passwordEncrypt;
                }

                // Exporting leaves the position at the end, so the rewind below is needed before
                // attaching.
                report.ExportToPdf(stream);
                stream.Seek(0, SeekOrigin.Begin);

                Dictionary<string, MemoryStream> attachments = new Dictionary<string, MemoryStream>();
                attachments.Add(subject + ".pdf", stream);

                Ralrolio.Core.Presentation.Helpers.MailHelper.Send(
                    Ralrolio.Core.Presentation.Helpers.MailHelper.GetSmtpClient(preferencia.SmptClient, preferencia.Puerto, preferencia.UserEmail, preferencia.PasswordEmail, preferencia.SSL),
                    email, preferencia.From, preferencia.Cc, preferencia.Bcc, subject, body, attachments);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// The user-facing mail command runs Validate, then resets the report name and asks for
        /// confirmation. It then runs the report or file mail path behind a loading indicator. A
        /// declined confirmation or an empty report name sends nothing.
        /// </summary>
        public void SendMail()
        {
            if (Validate())
            {
                SetReportName("ListadoTransferenciasNorma34SEPA01");

                if (!string.IsNullOrEmpty(ReportName) && DisplayMessagesHelper.ShowConfirmationBox(string.Empty, Ralrolio.Evolution.Presentation.Resources.Labels.ConfrmacionEnvioEmail))
                {
                    Ralrolio.Evolution.Application.Dto.Auxiliar.ResultadoCalculoDto resultadoEnvioEmail = null;

                    // Reads the backing field directly; the listing type mails the PDF report, and
                    // every other type mails the XML payment files.
                    if (selectedTipoFichero== TipoFicheroEnum.TipoFichero_ListadoTransferencia)
                    {
                        this.RunWithLoading<Ralrolio.Evolution.Application.Dto.Auxiliar.ResultadoCalculoDto>((Func<Ralrolio.Evolution.Application.Dto.Auxiliar.ResultadoCalculoDto>)(() => resultadoEnvioEmail = SendMailResultado()));
                    }
                    else
                    {
                        this.RunWithLoading<Ralrolio.Evolution.Application.Dto.Auxiliar.ResultadoCalculoDto>((Func<Ralrolio.Evolution.Application.Dto.Auxiliar.ResultadoCalculoDto>)(() => resultadoEnvioEmail = this.SendMailResultadoByFile(".xml")));
                    }
                }
            }
        }
        #endregion

        #region Eventos
        /// <summary>
        /// Any delete message reloads the month, whatever the type of the deleted item.
        /// </summary>
        public virtual void Handle(DeleteDtoMessage message)
        {
            LoadRemesas();
        }

        /// <summary>
        /// An updated batch reloads the whole month, so the grid shows the service's current data.
        /// </summary>
        public virtual void Handle(DtoUpdatedMessage<Ralrolio.Evolution.Laboral.Application.Dto.Remesas.RemesaDto> message)
        {
            LoadRemesas();
        }
        /// <summary>
        /// Writes an information log entry with the translated activation label and this screen's
        /// type name.
        /// </summary>
        protected virtual void OnActivated(object sender, ActivationEventArgs activationEventArgs)
        {
            var restricter = Ralrolio.Core.Infraestructure.CrossCutting.Unity.ContainerBootstrapper.Resolve<Ralrolio.Core.Presentation.Restricters.IRestrictersChecker>();
            Ralrolio.Core.Infraestructure.CrossCutting.Logging.LoggerManager.GetLogger<Caliburn.Micro.IScreen>().Info(ResourceProviderFactory.TranslateLabelWithColon("EnActivado") + " " + this.GetType().ToString());
        }
        #endregion

        #region Extender DocumentViewModelBase
        /// <summary>
        /// Exports what the grid shows to Xls. The passed table, or the view's table when none is
        /// given, only decides whether the export runs. Errors appear in a message box instead of
        /// propagating.
        /// </summary>
        public override void Export(TableView table)
        {
            if (table == null)
            {
                table = GetTableView();
            }

            if (table != null)
            {
                try
                {
                    ExportWysiwyg(ExportFormat.Xls);
                }
                catch (Exception exception)
                {
                    DisplayMessagesHelper.ShowMessageBoxError(exception);
                }
            }
        }

        /// <summary>
        /// Returns the grid's table view. It returns null when no view is attached or the view is
        /// not a ListadoRemesasView.
        /// </summary>
        public override TableView GetTableView()
        {
            TableView tableView = null;
            ListadoRemesasView view = GetView() as ListadoRemesasView;
            if (view != null)
            {
                tableView = (TableView)view.GridViewRemesas.View;
            }
            return tableView;
        }
        #endregion
    }
}
