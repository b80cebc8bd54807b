/*
 * Fills a PDF form template, read from an embedded resource, once for each worker with data on an
 * extension or reduction of working hours. Each filled copy goes to its own temporary file, and
 * then page one of each copy is joined into a single PDF under the given directory, whose path is
 * returned. AmpliacionDisminucionDeJornada supplies the field values for each worker, and
 * EmpresaLaboralService supplies the company signature image. The temporary copies and the
 * extracted template are deleted after the merge.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Contratos
{
    public partial class ContratoTrabajoService : IContratoTrabajoService, ITransientDependency, ILifetimeDependency,
        IDbContextScoped
    {
        /// <summary>
        ///     Genera los anexos y devuelve la direccion de un unico PDF con todos los anexos unidos
        ///     1 Pagina por cada anexo generado
        /// </summary>
        /// <param name="trabajadores">lista de trabajadores a generar los anexos</param>
        public string GenerarAmpliacioDisminucionJornada(
            IEnumerable<TrabajadorListadoDto> trabajadores, string directorio)
        {
            // The embedded template is written to a temporary file so PdfReader can open it by
            // path; that file is deleted near the end, after every copy has been made from it.
            var file = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports",
                "Com. Dismin. Ampl. Jornada.pdf");
            var outputFile = PdfHelper.GetTempFilePath("Com. Dismin. Ampl. Jornada" +
                                                       DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");
            // Static iTextSharp flag that lets PdfReader open documents restricted by an owner
            // password; it applies to every reader in the process, not only the ones in this
            // method.
            PdfReader.AllowOpenWithFullPermissions = true;
            // The third placeholder receives ".pdf", so the name ends in "_.pdf", e.g. "Com.
            // Dismin. Ampl. Jornada_<yyyyMMdd>_.pdf". Two calls on the same day with the same
            // directory give the same path, and the FileMode.Create below overwrites the earlier
            // file.
            var directorioPath =
                string.Format("{0}_{1}_{2}", "Com. Dismin. Ampl. Jornada", DateTime.Now.ToString("yyyyMMdd"), ".pdf");
            directorioPath = Path.Combine(directorio, directorioPath);
            PdfReader.AllowOpenWithFullPermissions = true;
            // Holds the filled temporary files in the order the workers are enumerated, and the
            // merged PDF keeps that order.
            IList<string> idPdfToMerge = new List<string>();
            foreach (var trabajador in trabajadores)
            {
                var archivoTemporal = string.Empty;
                PdfReader reader = null;
                // The per-worker temporary path is built from the worker's name, with no extension
                // added here.
                archivoTemporal = PdfHelper.GetTempFilePath("Com. Dismin. Ampl. Jornada" + trabajador.NombreTrabajador);
                PdfReader.AllowOpenWithFullPermissions = true;
                // A new reader is opened on the template for each worker because each PdfStamper
                // takes over its own reader.
                reader = new PdfReader(file);
                // Most field values come from this result. The "Poblacion" field below is the
                // exception and is taken from the listing DTO itself.
                var info = AmpliacionDisminucionDeJornada(trabajador);
                // Disposing the stamper at the end of this block writes the filled document and
                // closes the FileStream, so the temporary file is complete before it is queued for
                // merging.
                using (var stamper = new PdfStamper(reader, new FileStream(archivoTemporal, FileMode.Create)))
                {
                    #region Rellena los campos del Anexo

                    stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                    var pdfFormFields = stamper.AcroFields;

                    // Each SetField call passes the template field name, that name with the
                    // worker's Id appended, and the value to write.
                    PdfHelper.SetField(pdfFormFields, "CodProv", "CodProv" + trabajador.Id, info.CodigoProvincia.Safe());
                    PdfHelper.SetField(pdfFormFields, "CCC", "CCC" + trabajador.Id, info.NumeroCuentaCotizacion.Safe());
                    PdfHelper.SetField(pdfFormFields, "DC", "DC" + trabajador.Id, info.NumeroDigContr.Safe());

                    PdfHelper.SetField(pdfFormFields, "Regimen", "Regimen" + trabajador.Id, info.Regimen.Safe());

                    PdfHelper.SetField(pdfFormFields, "ApellidosNombre", "ApellidosNombre" + trabajador.Id, info.EmpresaDon.Safe());
                    PdfHelper.SetField(pdfFormFields, "DNI", "DNI" + trabajador.Id, info.DniEmpresa.Safe());
                    PdfHelper.SetField(pdfFormFields, "Concepto", "Concepto" + trabajador.Id, info.ConceptoEmpresa.Safe());
                    PdfHelper.SetField(pdfFormFields, "NombreRazonSocial", "NombreRazonSocial" + trabajador.Id, info.RazonSocial.Safe());
                    PdfHelper.SetField(pdfFormFields, "CIFNIF", "CIFNIF" + trabajador.Id, info.CifEmpresa.Safe());
                    PdfHelper.SetField(pdfFormFields, "ActividadEconomica", "ActividadEconomica" + trabajador.Id, info.ActividadEconomica.Safe());
                    PdfHelper.SetField(pdfFormFields, "CodigoAE", "CodigoAE" + trabajador.Id,
                        info.CodigoActividadEconomica.Safe());
                    PdfHelper.SetField(pdfFormFields, "DomicilioSocial", "DomicilioSocial" + trabajador.Id,
                        info.DomicilioFiscalEmpresa.Safe());
                    PdfHelper.SetField(pdfFormFields, "LocalidadSocial", "LocalidadSocial" + trabajador.Id, info.PoblacionFiscalSocial.Safe());
                    PdfHelper.SetField(pdfFormFields, "CPostalSocial", "CPostalSocial" + trabajador.Id,
                        info.CodigoPostalDomicilioFiscal.Safe());
                    // The worker-count fields for the company and for the work centre are always
                    // written empty.
                    PdfHelper.SetField(pdfFormFields, "NTrabajadoresSocial", "NTrabajadoresSocial" + trabajador.Id, string.Empty);
                    PdfHelper.SetField(pdfFormFields, "DomicilioCentro", "DomicilioCentro" + trabajador.Id,
                        info.DomicilioCentroTrabajo.Safe());
                    PdfHelper.SetField(pdfFormFields, "LocalidadCentro", "LocalidadCentro" + trabajador.Id,
                        info.PoblacionDomicilioCentroTrabajo.Safe());
                    PdfHelper.SetField(pdfFormFields, "CPostalCentro", "CPostalCentro" + trabajador.Id,
                        info.CodigoPostalDomicilioCentroTrabajo.Safe());
                    PdfHelper.SetField(pdfFormFields, "NTrabajadoresCentro", "NTrabajadoresCentro" + trabajador.Id, string.Empty);
                    PdfHelper.SetField(pdfFormFields, "ApellidosNombreTrabajador", "ApellidosNombreTrabajador" + trabajador.Id,
                        info.NombreTrabajador.Safe());
                    PdfHelper.SetField(pdfFormFields, "NAFTrabajador", "NAFTrabajador" + trabajador.Id,
                        info.NafTrabajador.Safe());
                    // The education level is stored as a resource key and is translated to its
                    // label only when it is present; otherwise the field is left blank.
                    PdfHelper.SetField(pdfFormFields, "NivelEstudios", "NivelEstudios" + trabajador.Id,
                        (!string.IsNullOrEmpty(info.EstudiosTerminados)
                            ? ResourceProviderFactory.TranslateLabel(info.EstudiosTerminados).ToString()
                            : string.Empty));
                    // The null check prevents ToString from being called on a missing education
                    // code.
                    PdfHelper.SetField(pdfFormFields, "CodigoEstudios", "CodigoEstudios" + trabajador.Id,
                        info.CodigoEStudios != null ? info.CodigoEStudios.ToString() : string.Empty);
                    PdfHelper.SetField(pdfFormFields, "FechaNacimiento", "FechaNacimiento" + trabajador.Id,
                        info.FechaNacimiento.Safe());
                    PdfHelper.SetField(pdfFormFields, "DNITrabajador", "DNITrabajador" + trabajador.Id, info.Dni.Safe());
                    PdfHelper.SetField(pdfFormFields, "DomicilioTrabajador", "DomicilioTrabajador" + trabajador.Id,
                        info.DomicilioTrabajador.Safe());
                    PdfHelper.SetField(pdfFormFields, "CCC", "CCC" + trabajador.Id, info.NumeroCuentaCotizacion.Safe());

                    PdfHelper.SetField(pdfFormFields, "PoblacionINEM", "PoblacionINEM" + trabajador.Id, info.PoblacionInem.Safe());

                    PdfHelper.SetField(pdfFormFields, "ReduccionAmpliacion", "ReduccionAmpliacion" + trabajador.Id,
                        info.AmpliacionOReduccion.Safe());
                    PdfHelper.SetField(pdfFormFields, "Desde", "Desde" + trabajador.Id, info.FechaDesde.Safe());
                    PdfHelper.SetField(pdfFormFields, "NewDuracion", "NewDuracion" + trabajador.Id, info.NumeroHorasNuevo.Safe());
                    PdfHelper.SetField(pdfFormFields, "OldDuracion", "OldDuracion" + trabajador.Id, info.NumeroHorasAnterior.Safe());
                    PdfHelper.SetField(pdfFormFields, "FechaContrato", "FechaContrato" + trabajador.Id, info.FechaHasta.Safe());
                    PdfHelper.SetField(pdfFormFields, "DuracionInicialContrato", "DuracionInicialContrato" + trabajador.Id,
                        info.DuracionInicial.Safe());
                    PdfHelper.SetField(pdfFormFields, "PoblacionSEPE", "PoblacionSEPE" + trabajador.Id, info.PoblacionSepe.Safe());
                    PdfHelper.SetField(pdfFormFields, "FechaRegistroContrato", "FechaRegistroContrato" + trabajador.Id,
                        info.FechaRegistroContrato.Safe());

                    PdfHelper.SetField(pdfFormFields, "NumeroRegistroContrato", "NumeroRegistroContrato" + trabajador.Id,
                        info.NumeroRegistro.Safe());

                    // The place and date of signing use the work centre town and the current date.
                    // "MMMM" gives the full month name in the current thread culture.
                    PdfHelper.SetField(pdfFormFields, "Poblacion", "Poblacion" + trabajador.Id, trabajador.PoblacionCentro.Safe());
                    PdfHelper.SetField(pdfFormFields, "Dia", "Dia" + trabajador.Id, DateTime.Now.Day.ToString());
                    PdfHelper.SetField(pdfFormFields, "Mes", "Mes" + trabajador.Id,
                        DateTime.Now.ToString("MMMM"));
                    PdfHelper.SetField(pdfFormFields, "Año", "Año" + trabajador.Id, DateTime.Now.Year.ToString());

                    // The signature field is renamed first, because AddImage looks it up by the
                    // suffixed name.
                    pdfFormFields.RenameField("Firma_af_image", "Firma_af_image" + trabajador.Id);
                    // The signature is looked up by the worker's company CIF. When none is found,
                    // the renamed field is left empty.
                    var imagenFirma = EmpresaLaboralService.GetFirmaEmpresa(trabajador.CifEmpresa);

                    if (imagenFirma != null)
                        PdfHelper.AddImage(stamper, pdfFormFields, "Firma_af_image" + trabajador.Id, imagenFirma.Data);

                    #endregion

                    // With flattening off, the copy keeps its form fields, and those fields carry
                    // the Id-suffixed names set above.
                    stamper.FormFlattening = false;
                }

                // Only a non-empty path is queued. The reader is closed here, after the stamper
                // has already written the file.
                if (!string.IsNullOrEmpty(archivoTemporal))
                {
                    idPdfToMerge.Add(archivoTemporal);
                    reader.Close();
                }
            }

            // When there are no workers, no merged file is created, yet the path is still returned
            // below.
            if (idPdfToMerge != null && idPdfToMerge.Count > 0)
                try
                {
                    PdfImportedPage page = null;

                    // Disposal runs from the inside out, so PdfCopy is disposed first, then
                    // Document, then the output stream.
                    using (var outFile = new FileStream(directorioPath, FileMode.Create))
                    {
                        using (var document = new Document())
                        {
                            using (var copy = new PdfCopy(document, outFile))
                            {
                                // The Document must be opened before PdfCopy accepts any pages.
                                document.Open();

                                foreach (var tempPath in idPdfToMerge)
                                {
                                    var oPdfReader = new PdfReader(tempPath);
                                    // Only page 1 of each temporary file is imported, because each
                                    // annex fills a single page.
                                    page = copy.GetImportedPage(oPdfReader, 1);
                                    copy.AddPage(page);
                                    // FreeReader writes out what the copy still needs from this
                                    // reader, so the reader can be closed before the next file is
                                    // opened.
                                    copy.FreeReader(oPdfReader);
                                    oPdfReader.Close();
                                }

                                copy.SetPdfVersion(PdfWriter.PdfVersion17);
                                document.Close();
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    throw exception;
                }

            // This cleanup runs only after the merge has finished without an exception. Any
            // exception skips it and leaves the temporary files on disk.
            foreach (var fichero in idPdfToMerge) PdfHelper.DeleteFile(fichero);
            PdfHelper.DeleteFile(outputFile);
            PdfHelper.DeleteFile(file);

            // The returned path points into the caller's directory, not into the temporary folder.
            return directorioPath;
        }
    }
}
