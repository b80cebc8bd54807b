/*
 * Builds the clause pages of a work contract as PDFs. CrearFicherosClausulas fills one copy of a
 * template form per clause text with the clause, the company town, the start-date parts, an
 * optional company signature image and a running page number. Each copy goes to its own numbered
 * temp file. AgregarHojasClausulas then takes the returned list and appends page `hoja` of each
 * file, in list order, to an open PdfCopy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Web.Configuration;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Domain;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using iTextSharp.text;
using iTextSharp.text.pdf;
using DevExpress.XtraPrinting.Preview;
using ClosedXML.Excel;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class ContratoTrabajoHelper
    {
        private void AgregarHojasClausulas(IList<string> ficherosClausulas, PdfImportedPage page, PdfCopy pdf, int hoja)
        {
            foreach (var fichero in ficherosClausulas)
            {
                // Each file gets its own reader, which is released from the writer and closed
                // before the next file is opened.
                var reader = new PdfReader(fichero);
                page = pdf.GetImportedPage(reader, hoja);
                pdf.AddPage(page);
                pdf.FreeReader(reader);
                reader.Close();
            }
            
        }

        private IList<string> CrearFicherosClausulas(ContratoTrabajoDto datos, string pathTemp, string pathfileTemp)
        {
            var cont = 0; 
            IList<string> _ficheros = new List<string>();
            // Page numbers start here and grow by one per clause, so the first clause is numbered
            // 5 and the third is numbered 7.
            int numeroPagina = 5;
            var clausulas = datos.GenerarClausulasPdf();
            foreach (var item in clausulas)
            {
                // The template is reopened for every clause so each output starts from unfilled
                // fields.
                var reader = new PdfReader(pathTemp);
                PdfHelper.DeleteFile(pathfileTemp);
                using (PdfStamper stamper = new PdfStamper(reader,
                    new FileStream(pathfileTemp.Replace(".pdf", cont.ToString() + ".pdf"), FileMode.Create)))
                {
                    stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                    var form = stamper.AcroFields;
                    PdfHelper.SetField(form, "Texto 128", "Texto 128" + cont.ToString(), item);
                    // With no start date, today's date is used for the day, month and year fields.
                    var fecha = datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value : DateTime.Now;
                    PdfHelper.SetField(form, "Renglon18", "Renglon18" + cont.ToString(),
                        datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty);
                    PdfHelper.SetField(form, "Renglon19", "Renglon19" + cont.ToString(), fecha.Day.ToString());
                    // "MMMM" gives the full month name in the current culture.
                    PdfHelper.SetField(form, "Renglon20", "Renglon20" + cont.ToString(), fecha.ToString("MMMM"));
                    PdfHelper.SetField(form, "Renglon21", "Renglon21" + cont.ToString(), fecha.Year.ToString());
                    PdfHelper.SetField(form, "Renglon21", "Renglon21" + cont.ToString(), fecha.Year.ToString());
                    // The signature field gets the per-file suffix, and the image is placed under
                    // that new name.
                    form.RenameField("Firma_af_image", "Firma_af_image" + cont.ToString());
                    if (datos.FirmaEmpresa != null)
                    {
                        PdfHelper.AddImage(stamper, form, "Firma_af_image" + cont.ToString(), datos.FirmaEmpresa.Data);
                    }
                    PdfHelper.SetField(form, "NUMPAGINA_18", "NUMPAGINA_18" + cont.ToString(), ((numeroPagina) + cont).ToString());
                }
                // The path is recorded only after the stamper is disposed, so the listed file is
                // already written and closed.
                _ficheros.Add(pathfileTemp.Replace(".pdf", cont.ToString() + ".pdf"));
                cont++;
                reader.Close();
            }
            return _ficheros;
        }
    }
}
