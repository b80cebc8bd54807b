/*
 * Builds one PDF of additional employment documents for the workers marked as selected in the
 * inherited worker list. Eight boolean options choose the documents, and Validate blocks the
 * export when all of them are cleared. ExportPDF first adds Spanish reports and then, when
 * AgregarIdiomaCorrespondiente is set, reports filtered by nationality, copying each report's
 * pages into a single ReportBase. When Contrato is checked, the contracts are built as a separate
 * PDF and merged with the exported pages. The result is saved in the common reports folder and
 * opened with the shell.
 */
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Ficheros.DocumentacionAdicional;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados;
using Ralrolio.Core.Presentation.Helpers;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using System.Windows;
using System.IO;
using DevExpress.XtraReports.UI;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Application.Helpers;
using System.Diagnostics;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Reports;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Ficheros.DocumentacionAdicional
{
    [AccessPermissionRestriction("AccesoDocumentacionAdicional")]
    public class DocumentacionAdicionalViewModel : 
        FiltroGridEmpresaCentroGridTrabajadorViewModel, 
        IDocumentacionAdicionalViewModel
    {
        /// <summary>
        /// Every option starts as true, so a new screen has all documents selected and passes the
        /// option check until the user clears all eight.
        /// </summary>
        private bool cesionViviendas = true;
        private bool contrato = true;
        private bool entregaNormas = true;
        private bool nHCampo = true;
        private bool nHNave = true;
        private bool vigilanciaSalud = true;
        private bool entregaUniformes = true;
        private bool pRL = true;
        private bool agregarIdiomaCorrespondiente = true;
        
        /// <summary>
        /// The display flags set here are inherited from the base view model. They switch on the
        /// extra-documents, record-number and leave-checkbox parts of the filter.
        /// </summary>
        public DocumentacionAdicionalViewModel(IListadoService listadoService, IContratoTrabajoService contratoTrabajoService, IPreferenciaService preferenciaService)
            : base(listadoService, preferenciaService, null)
        {
            MostrarDocumentosAdicionales = true;
            ContratoTrabajoService = contratoTrabajoService;
            MostrarNumeroFicha = true;
            MostrarChecksBaja = true;
        }

        /// <summary>
        /// Used only by CrearPDFContrato, which hands it to ContratoTrabajoHelper to build the
        /// contract PDF.
        /// </summary>
        public IContratoTrabajoService ContratoTrabajoService { get; set; }

        /// <summary>
        /// Like every option setter below, it raises a change notification only when the value
        /// actually changes, so bindings are not refreshed when the same value is assigned again.
        /// </summary>
        public bool CesionViviendas
        {
            get { return cesionViviendas; }
            set
            {
                if (value != cesionViviendas)
                {
                    cesionViviendas = value;
                    NotifyOfPropertyChange(() => CesionViviendas);
                }
            }
        }
       
        public bool Contrato
        {
            get { return contrato; }
            set
            {
                if (value != contrato)
                {
                    contrato = value;
                    NotifyOfPropertyChange(() => Contrato);
                }
            }
        }
      
        public bool EntregaNormas
        {
            get { return entregaNormas; }
            set
            {
                if (value != entregaNormas)
                {
                    entregaNormas = value;
                    NotifyOfPropertyChange(() => EntregaNormas);
                }
            }
        }
     
        public bool NHCampo
        {
            get { return nHCampo; }
            set
            {
                if (value != nHCampo)
                {
                    nHCampo = value;
                    NotifyOfPropertyChange(() => NHCampo);
                }
            }
        }
       
        public bool NHNave
        {
            get { return nHNave; }
            set
            {
                if (value != nHNave)
                {
                    nHNave = value;
                    NotifyOfPropertyChange(() => NHNave);
                }
            }
        }
       
        public bool VigilanciaSalud
        {
            get { return vigilanciaSalud; }
            set
            {
                if (value != vigilanciaSalud)
                {
                    vigilanciaSalud = value;
                    NotifyOfPropertyChange(() => VigilanciaSalud);
                }
            }
        }

      
        public bool EntregaUniformes
        {
            get { return entregaUniformes; }
            set
            {
                if (value != entregaUniformes)
                {
                    entregaUniformes = value;
                    NotifyOfPropertyChange(() => EntregaUniformes);
                }
            }
        }

       
        public bool PRL
        {
            get { return pRL; }
            set
            {
                if (value != pRL)
                {
                    pRL = value;
                    NotifyOfPropertyChange(() => PRL);
                }
            }
        }
        
        /// <summary>
        /// It controls whether the nationality-specific reports are added and is also passed to the
        /// contract generator. IsAnyOptionChecked ignores it, because on its own it selects no
        /// document.
        /// </summary>
        public bool AgregarIdiomaCorrespondiente
        {
            get
            {
                return agregarIdiomaCorrespondiente;
            }
            set
            {
                if (value != agregarIdiomaCorrespondiente)
                {
                    agregarIdiomaCorrespondiente = value;
                    NotifyOfPropertyChange(() => AgregarIdiomaCorrespondiente);
                }
            }
        }
        /// <summary>
        /// Returns the common reports folder only when preferences exist, the path is non-empty and
        /// the directory exists. In every other case it throws DirectoryNotFoundException with the
        /// localized message, which ExportPDF catches and shows.
        /// </summary>
        public override string GetRuta()
        {
            var preferenciasRutaBase = PreferenciaService.GetPreferenciasComun();
            if (preferenciasRutaBase != null && !string.IsNullOrEmpty(preferenciasRutaBase.RutaInformes) && Directory.Exists(preferenciasRutaBase.RutaInformes))
            {
                return preferenciasRutaBase.RutaInformes;
            }
            throw new DirectoryNotFoundException(Labels.ErrorRutaInformes);
        }

        /// <summary>
        /// The option check runs only after the base validation passes, so the "select an option"
        /// box never adds to a base failure.
        /// </summary>
        public override bool Validate()
        {
            var validate = base.Validate();

            if (validate && !IsAnyOptionChecked())
            {
                DisplayMessagesHelper.ShowMessageBox(Labels.Error, Labels.SeleccionarOpcion, MessageBoxImage.Exclamation);
                validate = false;
            }
            return validate;
        }
       
        private bool IsAnyOptionChecked()
        {
            return Contrato || VigilanciaSalud || EntregaNormas || EntregaUniformes || NHCampo || PRL || NHNave || CesionViviendas;
        }
        /// <summary>
        /// Nothing is generated unless Validate returns true. Any exception during generation ends
        /// in a message box instead of escaping to the caller.
        /// </summary>
        public override void ExportPDF(DevExpress.Xpf.Grid.TableView table)
        {
            if (Validate())
            {
                var rutaInformes = string.Empty;
                try
                {
                    rutaInformes = GetRuta();
                    // The name carries a 14-digit yyyyMMddHHmmss stamp, so each export writes a
                    // new file instead of overwriting an earlier one.
                    var nombreFichero = rutaInformes + "\\DocumentacionAdicional_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";
                    var reportBase = new ReportBase();
                    // The base document is created empty here, and the pages of each individual
                    // report are appended to it afterwards.
                    reportBase.CreateDocument();
                    // Spanish reports go in before the translated ones, so they come first in the
                    // final page order.
                    AgregarReportsCastellano(reportBase);
                    if (AgregarIdiomaCorrespondiente)
                    {
                        AgregarReportsArabeYBulgaro(reportBase);
                    }
                    // Contracts come from a different generator. The collected report pages are
                    // therefore exported to their own timestamped file so the two files can be
                    // merged.
                    if (Contrato)
                    {
                        var direccionReporteBase = rutaInformes + "\\ReportBase" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";
                        reportBase.ExportPDF(direccionReporteBase);
                        
                        var direccionContratos = CrearPDFContrato(rutaInformes); ;

                        // The merge lists the contract file first. If no other report produced
                        // pages, the contract file itself becomes the final file and no merge is
                        // done.
                        if (reportBase.Pages.Count > 0)
                        {
                            PdfHelper.UnirPdfs(nombreFichero, new List<string> { direccionContratos, direccionReporteBase });
                        }
                        else
                        {
                            nombreFichero = direccionContratos;
                        }
                    }
                    else
                    {
                        reportBase.ExportPDF(nombreFichero);
                    }
                    if(reportBase != null)
                    {
                        // Without contracts, an empty base means there is nothing to show, so only
                        // a notice appears. With Contrato checked, the contract file is opened
                        // even when no other report produced pages.
                        if(reportBase.Pages.Count == 0 && Contrato == false)
                        {
                            DisplayMessagesHelper.ShowMessageBox(String.Empty, Labels.InformeSinDatos, MessageBoxImage.Exclamation);
                        }
                        else
                        {
                            using (new ReportPrintTool(reportBase))
                            {
                                // Opens the finished PDF with the application the shell associates
                                // with .pdf files.
                                Process.Start(nombreFichero);
                            }
                        }
                    }
                }
                catch (DirectoryNotFoundException ex)
                {
                    // Reached when GetRuta finds no usable reports folder. No file has been
                    // written at that point.
                    DisplayMessagesHelper.ShowMessageBox(String.Empty, ex.Message, MessageBoxImage.Exclamation);
                }
                catch (Exception ex)
                {
                    // Any other failure, from report creation, PDF export or merging, is reported
                    // with the exception message and stops the export.
                    DisplayMessagesHelper.ShowMessageBox(String.Empty, ex.Message, MessageBoxImage.Exclamation);
                }
            }
        }

        /// <summary>
        /// The contract helper receives the selected workers, the output folder, the language flag
        /// and the current CultureCode. It returns the path of the generated PDF, which ExportPDF
        /// uses as the first merge input.
        /// </summary>
        private string CrearPDFContrato(string rutaInformes)
        {
            var trabajadores = Trabajadores.Where(x => x.IsSelected).ToList();


            return new ContratoTrabajoHelper(ContratoTrabajoService).GenerarContratoPDFDocumentosAdicionales(trabajadores, rutaInformes, AgregarIdiomaCorrespondiente, CultureCode);
        }

        /// <summary>
        /// Workers are matched with ordinary string equality on Nacionalidad, which is exact and
        /// case- and accent-sensitive. For example, "RUMANÍA" matches but "RUMANIA" or "Rumanía"
        /// does not.
        /// </summary>
        private void AgregarReportsArabeYBulgaro(ReportBase reportBase)
        {
            if (EntregaNormas)
            {
                // EntregaNormas can add up to three reports here, one per nationality.
                // CreateReport skips any list that is empty.
                CreateReport(reportBase, "EntregaNormasArabeReportNew", Trabajadores.Where(x => x.IsSelected && x.Nacionalidad == "MARRUECOS").ToList());
                CreateReport(reportBase, "EntregaNormasBulgariaReport", Trabajadores.Where(x => x.IsSelected && x.Nacionalidad == "BULGARIA").ToList());
                CreateReport(reportBase, "EntregaNormasRumaniaReport", Trabajadores.Where(x => x.IsSelected && x.Nacionalidad == "RUMANÍA").ToList());
            }

            if (VigilanciaSalud)
            {
                CreateReport(reportBase, "VigilanciaSaludArabeReport", Trabajadores.Where(x => x.IsSelected && x.Nacionalidad == "MARRUECOS").ToList());
            }

            if (PRL)
            {
                CreateReport(reportBase, "PRL_ArabeReport", Trabajadores.Where(x => x.IsSelected && x.Nacionalidad == "MARRUECOS").ToList());
            }
            // Each housing report needs the representative's CIF data. RellenarCifRepresentante is
            // therefore called on the filtered workers just before their report is built, and only
            // when at least one matches.
            if (CesionViviendas)
            {
                var marruecos = Trabajadores.Where(x => x.IsSelected && x.Nacionalidad == "MARRUECOS").ToList();
                if(marruecos.Count > 0)
                {
                    ListadoService.RellenarCifRepresentante(marruecos);
                    CreateReport(reportBase, "CesionViviendaArabeReport", Trabajadores.Where(x => x.IsSelected && x.Nacionalidad == "MARRUECOS").ToList());
                }
                var bulgaria = Trabajadores.Where(x => x.IsSelected && x.Nacionalidad == "BULGARIA").ToList();
                if (bulgaria.Count > 0)
                {
                    ListadoService.RellenarCifRepresentante(bulgaria);
                    CreateReport(reportBase, "CesionViviendaBulgaroReport", bulgaria);
                }
            }
        }

        /// <summary>
        /// The Spanish versions cover every selected worker whatever their nationality. The
        /// filtered sequences are passed unevaluated and are enumerated inside CreateReport.
        /// </summary>
        private void AgregarReportsCastellano(ReportBase reportBase)
        {
            if (EntregaNormas)
            {
                CreateReport(reportBase, "EntregaNormasCastellanoReport", Trabajadores.Where(x => x.IsSelected));
            }

            if (NHCampo)
            {
                CreateReport(reportBase, "NHCampoReport", Trabajadores.Where(x => x.IsSelected));
            }

            if (NHNave)
            {
                CreateReport(reportBase, "NHNavesReport", Trabajadores.Where(x => x.IsSelected));
            }

            if (VigilanciaSalud)
            {
                CreateReport(reportBase, "VigilanciaSaludReport", Trabajadores.Where(x => x.IsSelected));
            }

            if (EntregaUniformes)
            {
                CreateReport(reportBase, "EntregaUniformesUniSexReport", Trabajadores.Where(x => x.IsSelected).ToList());
            }
            if (PRL)
            {
                CreateReport(reportBase, "PRLReport", Trabajadores.Where(x => x.IsSelected));
            }
        }

        /// <summary>
        /// Reports are built only for a non-empty data source, and only their pages reach the
        /// shared base. A report with no pages, or none built, leaves the base unchanged.
        /// </summary>
        private void CreateReport(ReportBase reportBase, string nombreReport, object dataSource)
        {
            ReportBase report = null;
            this.SetReportName(nombreReport);
            // The cast depends on IEnumerable covariance. Both lists and lazy Where results pass
            // as long as the element type is a reference type; any other type yields null and
            // throws here, which ExportPDF catches.
            if (dataSource != null && (dataSource as IEnumerable<object>).Count() > 0)
            {
                // The report is assigned through the lambda's captured local, so it stays null if
                // the call does not run or does not assign it.
                RunWithLoading(() => report = CreateReport(nombreReport, GetReportParameters(), dataSource, ""));
            }
            
            if (report != null && report.Pages != null && report.Pages.Count > 0)
            {
                // Pages are appended in call order, which fixes the section order of the final
                // PDF.
                reportBase.Pages.AddRange(report.Pages);
            }
        }
        /// <summary>
        /// Every report here is built with an empty parameter set.
        /// </summary>
        public override Dictionary<string, object> GetReportParameters()
        {
            var reportParameters = new Dictionary<string, object>();

            return reportParameters;
        }
    }
}
