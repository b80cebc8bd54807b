/*
 * A WPF view model for a permission-gated listing that narrows the base company list with the
 * labor-company service's Geroa filter and exports data for the selected companies. There are two
 * exports: one text file per returned record, or a single merged PDF that is then opened. The
 * period, payment date and contributions flag feed both exports, and changing the period reloads
 * the company list. Both exports first require at least one selected company and an existing
 * report folder in the common preferences; otherwise they show a message or throw. The PDF export
 * fills a form template once per data row into temporary files, then copies each file's first page
 * into one output document.
 */
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Presentation.Restrictors;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Ficheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Unity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Label = Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels;
using CommonLabel = Ralrolio.Evolution.Presentation.Resources.Labels;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    [AccessPermissionRestriction("AccesoListadoG1Geroa")]
    public class ListadoG1GeroaViewModel : FiltroGridEmpresaViewModel, IListadoG1GeroaViewModel
    {
        #region constructors

        public ListadoG1GeroaViewModel(
            IPlanPensionService planPensionService,
            IEmpresaLaboralService empresaLaboralService,
            IListadoService listadoService,
            IPreferenciaService preferenciaService) : base(listadoService, preferenciaService)
        {
            // Assigning through the property rather than the field raises the change notification
            // and calls LoadEmpresas, so a list is loaded for the default period, which is one
            // month ahead of today.
            Periodo = DateTime.Now.AddMonths(1);
            FechaPago = DateTime.Now;

            EmpresaLaboralService = empresaLaboralService;
            PlanPensionService = planPensionService;
        }

        private IEmpresaLaboralService EmpresaLaboralService { get; set; }
        private IPlanPensionService PlanPensionService { get; set; }

        #endregion

        #region property changed

        private DateTime periodo;
        private DateTime fechaPago;
        private Boolean incluirAportaciones;

        /// <summary>
        /// The setter acts only when the value actually changes; it then notifies bindings and
        /// reloads the companies for the new period.
        /// </summary>
        public DateTime Periodo
        {
            get
            {
                return periodo;
            }
            set
            {
                if (periodo != value)
                {
                    periodo = value;       
                    NotifyOfPropertyChange("Periodo");
                    var desde = periodo.StartOfMonth();
                    var hasta = periodo.EndOfMonth();
                    LoadEmpresas();

                }
            }
        }

        public DateTime FechaPago
        {
            get
            {
                return fechaPago;
            }
            set
            {
                if (fechaPago != value)
                {
                    fechaPago = value;
                    NotifyOfPropertyChange("FechaPago");
                }
            }
        }

        public Boolean IncluirAportaciones
        {
            get
            {
                return incluirAportaciones;
            }
            set
            {
                if (incluirAportaciones != value)
                {
                    incluirAportaciones = value;
                    NotifyOfPropertyChange("IncluirAportaciones");
                }
            }
        }

        #endregion

        /// <summary>
        /// The base result is passed through FiltrarEmpresasGeroa, so the grid offers only the
        /// companies that filter returns.
        /// </summary>
        protected override IList<EmpresaLaboralListadoDto> ObtenerEmpresas()
        {
            IList<EmpresaLaboralListadoDto> Empresas = base.ObtenerEmpresas();
            Empresas = EmpresaLaboralService.FiltrarEmpresasGeroa(Empresas);
            return Empresas;
        }

        #region export

        /// <summary>
        /// Builds the records through the plan service and writes each one to its own file named
        /// from the company's sector, the period and the company code.
        /// </summary>
        public override void ExportTXT()
        {
            IList<GeroaDto> listaGeroa;
            if (!Empresas.Any(x => x.IsSelected))
            {
                DisplayMessagesHelper.ShowMessageBox("", CommonLabel.NoHayEmpresaSeleccionada);
                return;
            }

            PreferenciaDto preferencias = PreferenciaService.GetPreferenciasComun();

            if (preferencias != null && !string.IsNullOrEmpty(preferencias.RutaInformes) && Directory.Exists(preferencias.RutaInformes))
            {
                IList<string> Paths = new List<string>();

                listaGeroa = new List<GeroaDto>();
       
                // The service call replaces the empty list assigned just above; if it yields
                // nothing, the loop writes no files and no message is shown.
                RunBackgroundTaskWithLoading(() => {
                    listaGeroa = PlanPensionService.GenerarG1GeroaTXT(Empresas.Where(x => x.IsSelected).ToList(), periodo, FechaPago, IncluirAportaciones);
                });

                foreach (var gerao in listaGeroa)
                {
                    StringBuilder output = new StringBuilder();
                    // The name is the sector, the letter O, the period as two-digit year and
                    // two-digit month, a dot, then the company code, so sector S with code 7 gives
                    // S, O, yyMM, then .7.
                    var path = Path.Combine(preferencias.RutaCertificadosEmpresa, gerao.Empresa.Sector + "O" + periodo.ToString("yyMM") + "." + gerao.Empresa.CodigoEmpresa);
                    // The record's text has its accents removed before it is written, and a line
                    // break is appended after it.
                    output.Append(((GeroaDto)gerao).ToString().RemoveAccents());
                    output.Append(Environment.NewLine);                
                    // Any previous file with the same name is removed, so a rerun for the same
                    // period and company replaces it.
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    try
                    {
                        // Code page 1252 is the Windows Western European encoding, so each
                        // character is written as a single byte.
                        using (StreamWriter writer = new StreamWriter(path, false, Encoding.GetEncoding(1252)))
                        {
                            writer.Write(output.ToString());

                            if (writer != null)
                                writer.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        // A write failure is shown to the user and the loop continues with the
                        // next record; the path is still added to the list below.
                        DisplayMessagesHelper.ShowMessageBoxError(ex);
                    }
                    Paths.Add(path);
                }

                // With one file it is opened through the shell's default program; with several, a
                // message names the reports folder instead.
                if (Paths.Count == 1)
                {
                    System.Diagnostics.Process.Start(Paths[0]);
                }
                else if (Paths.Count > 1)
                {
                    DisplayMessagesHelper.ShowMessageBox("", Label.GuardadoConExitoEn + preferencias.RutaInformes);
                }

            }
            else
            {
                // Unlike the empty-selection case, a missing or unset reports folder is raised as
                // an exception to the caller rather than shown as a message.
                throw new DirectoryNotFoundException(Label.ErrorRutaInformes);
            }
        }

        /// <summary>
        /// Uses the same checks as the text export, then builds the merged PDF inside the loading
        /// wrapper and opens the returned file.
        /// </summary>
        public override void ExportPDF(TableView table)
        {
            if (!Empresas.Any(x => x.IsSelected))
            {
                DisplayMessagesHelper.ShowMessageBox("", CommonLabel.NoHayEmpresaSeleccionada);
                return;
            }

            var preferencias = PreferenciaService.GetPreferenciasComun();

            if (preferencias != null && !string.IsNullOrEmpty(preferencias.RutaInformes) && Directory.Exists(preferencias.RutaInformes))
            {
                RunWithLoading(() => {
                    System.Diagnostics.Process.Start(GenerarG1GeroaPDF(Empresas.Where(x => x.IsSelected).ToList(), periodo, IncluirAportaciones));
                });
            }
            else
            {
                throw new DirectoryNotFoundException(Label.ErrorRutaInformes);
            }
        }

        public override void SendMail()
        {
            base.SendMail();
        }

        /// <summary>
        /// The output file name carries a timestamp in the form ddMMyyyyhhmmss, where hh is the
        /// 12-hour clock, and it is placed in the company certificates folder from the common
        /// preferences.
        /// </summary>
        public string GenerarG1GeroaPDF(List<EmpresaLaboralListadoDto> empresas, DateTime periodo, bool incluirAportaciones)
        {
            IList<string> Paths = new List<string>();
            string Path = System.IO.Path.Combine(PreferenciaService.GetPreferenciasComun().RutaCertificadosEmpresa, "G1-Geroa" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

            int i = 0;

            // The template is copied out of the embedded resources once, reread for every row, and
            // deleted at the end.
            string archivo = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "G1-Geroa.pdf");

            // Each data row produces one filled copy of the template in its own temporary file.
            foreach (var dato in PlanPensionService.GetDatosG1Geroa(empresas, periodo, incluirAportaciones))
            {
                // This static iTextSharp switch lets PdfReader open a template that is protected
                // by an owner password.
                PdfReader.AllowOpenWithFullPermissions = true;

                PdfReader pdfReader = new PdfReader(archivo);
                // The suffix _0, _1 and so on is passed as the new field name for each field and
                // added to the signature field's name, so pages from different rows keep distinct
                // field names once they are merged.
                string campo = "_" + i.ToString();
                string nuevoArchivo = PdfHelper.GetTempFilePath("G1-Geroa" + campo + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");
                using (PdfStamper stamper = new PdfStamper(pdfReader, new FileStream(nuevoArchivo, FileMode.Create)))
                {
                    stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);

                    AcroFields acroFields = stamper.AcroFields;

                    PdfHelper.SetField(acroFields, "NSeguridadSocial", "NSeguridadSocial" + campo, dato.CodigoCuentaCotizacion);
                    PdfHelper.SetField(acroFields, "Domicilio", "Domicilio" + campo, dato.DomicilioFiscal.ToString());
                    PdfHelper.SetField(acroFields, "Poblacion", "Poblacion" + campo, dato.Poblacion);
                    PdfHelper.SetField(acroFields, "CodigoPostal", "CodigoPostal" + campo, dato.CodigoPostal.Safe());
                    PdfHelper.SetField(acroFields, "RazonSocial", "RazonSocial" + campo, dato.RazonSocial);
                    PdfHelper.SetField(acroFields, "CodigoEmpresa", "CodigoEmpresa" + campo, dato.CodigoEmpresaPlan);
                    PdfHelper.SetField(acroFields, "Mes", "Mes" + campo, periodo.Month.ToString());
                    PdfHelper.SetField(acroFields, "Año", "Año" + campo, periodo.Year.ToString());
                    PdfHelper.SetField(acroFields, "NIF", "NIF" + campo, dato.NifCif);
                    PdfHelper.SetField(acroFields, "SectorActividad", "SectorActividad" + campo, dato.CodigoSector);
                    PdfHelper.SetField(acroFields, "AportacionTrabajadores", "AportacionTrabajadores" + campo, dato.AportacionTrabajadores.ToString("n2"));
                    PdfHelper.SetField(acroFields, "AportacionEmpresa", "AportacionEmpresa" + campo, dato.AportacionEmpresa.ToString("n2"));

                    // The total is truncated, not rounded, to cents: 10.456 plus 5.003 gives
                    // 15.459, times 100 is 1545.9, truncated to 1545, so 15.45, while the two
                    // amount fields above are formatted with rounding.
                    decimal aportacion = Math.Truncate((dato.AportacionTrabajadores + dato.AportacionEmpresa) * 100) / 100;

                    PdfHelper.SetField(acroFields, "Total", "Total" + campo, aportacion.ToString("N2"));

                    // The signature field is renamed before the image is placed, so the image is
                    // attached to this row's uniquely named field; rows without a signature leave
                    // it untouched.
                    if (dato.FirmaEmpresa != null)
                    {
                        acroFields.RenameField("Firma_af_image", "Firma_af_image" + campo);
                        PdfHelper.AddImage(stamper, acroFields, "Firma_af_image" + campo, dato.FirmaEmpresa);
                    }

                    // Flattening stays off, so the filled fields remain editable form fields in
                    // the output.
                    stamper.FormFlattening = false;
                }
                i += 1;

                Paths.Add(nuevoArchivo);
                // The reader is closed only after the stamper's using block has written and
                // disposed the temporary file.
                pdfReader.Close();
            }

            PdfImportedPage page = null;
            PdfReader pdfReaderFirmaEmpresa = new PdfReader(archivo);

            using (var fs = new FileStream(Path, FileMode.Create))
            {
                using (var doc = new Document())
                {
                    using (var copy = new PdfCopy(doc, fs))
                    {
                        doc.Open();

                        foreach (var path in Paths)
                        {
                            PdfReader reader = new PdfReader(path);
                            // Only the first page of each filled file is imported into the merged
                            // document.
                            page = copy.GetImportedPage(reader, 1);
                            copy.AddPage(page);

                            reader.Close();

                        }

                        copy.SetPdfVersion(PdfWriter.PdfVersion17);

                        copy.FreeReader(pdfReaderFirmaEmpresa);
                        doc.Close();
                    }
                }
            }

            pdfReaderFirmaEmpresa.Close();

            //Se borra el achivo temporal 
            PdfHelper.DeleteFile(archivo);

            // The returned path is the merged document, which ExportPDF opens.
            return Path;
        }
        #endregion
    }
}
