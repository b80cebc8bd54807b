/*
 * Fills a PDF form template once per worker to build working-hours increase or reduction notices,
 * then merges them into one dated file in the target directory. It also builds contract PDFs for
 * selected workers and merges them, adding an Arabic-language contract for workers whose
 * Nacionalidad is "MARRUECOS" when asked and the contract matches. ContratoTrabajoService supplies
 * the data and signatures. PdfHelper handles temp files, field filling, images, deletion and
 * merging. In both flows the per-worker files are written first and only then combined, so list
 * order sets page order in the result.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
    using Ralrolio.Evolution.Application.Helpers;
    using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
    using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
    using ModalidadContratoEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.ModalidadContratoEnum;
    using TipoContratoEnum = Ralrolio.Evolution.Laboral.Domain.Enums.Contratos.TipoContratoEnum;

    public partial class ContratoTrabajoHelper
    {
        #region AmpliacioDisminucionJornada

        /// <summary>
        /// Genera el pdf de la comunicacion de ampliacion o disminucion de jornada a partir de una plantilla de ejemplo
        /// </summary>
        public string GenerarAmpliacioDisminucionJornada(IEnumerable<TrabajadorListadoDto> trabajadores, string directorio, string cultureCode = null)
        {
            // Template is extracted from the embedded report resources.
            var fileinputPath = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Com. Dismin. Ampl. Jornada.pdf");
            // The "hh" in this pattern is the 12-hour clock, so a 3 PM run and a 3 AM run format
            // the hour alike as 03; this path is later passed to DeleteFile.
            string fileoutputPathAux = PdfHelper.GetTempFilePath("Com. Dismin. Ampl. Jornada" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");
            // AllowOpenWithFullPermissions is a static iTextSharp switch that lets PdfReader open
            // PDFs carrying owner-password restrictions, and it applies process-wide to every
            // later reader, not just this method's.
            iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;
            // The format places the date between underscores and then appends ".pdf", so the name
            // ends in "_.pdf"; with only the day in it, every run on the same day targets the same
            // path.
            string tempOutputname = String.Format("{0}_{1}_{2}", "Com. Dismin. Ampl. Jornada", DateTime.Now.ToString("yyyyMMdd"), ".pdf");
            string fileoutputPath = Path.Combine(directorio, tempOutputname);
            iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;

            // Holds one temporary stamped file per worker in input order; the merge below reads
            // them in this order, so it decides page order.
            var ficherosGenerados = new List<string>();

            foreach (var trab in trabajadores)
            {
                var fileTempPath = string.Empty;
                PdfReader document = null;

                // The temp name is built from the worker's name rather than the Id, with no
                // extension appended here.
                fileTempPath = PdfHelper.GetTempFilePath("Com. Dismin. Ampl. Jornada" + trab.NombreTrabajador);
                iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;
                // A new reader is opened on the blank template for every worker because the
                // stamper takes over the reader and writes the filled fields into it.
                document = new PdfReader(fileinputPath);

                // Company, workplace, worker and hours-change data for this worker all come from
                // this one object; most values go through Safe() before being written.
                ComunicacionAmpliacionODisminucionDeJornada comunicacion = ContratoTrabajoService.AmpliacionDisminucionDeJornada(trab);

                // The stamper owns the FileStream, so disposing it at the end of the block
                // finishes the stamped PDF and closes the file before it is merged.
                using (var stamper = new PdfStamper(document, new FileStream(fileTempPath, FileMode.Create)))
                {
                    // Marks each stamped file as PDF 1.7, the same version set on the merged
                    // output.
                    stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                    // Each SetField call gets the template field name and a second name with the
                    // worker Id appended, e.g. Id 17 turns "CodProv" into "CodProv17"; the two "Nº
                    // de Trabajadores" fields always receive an empty string, and the date fields
                    // use DateTime.Now, with the month name in the current culture.
                    AcroFields fields = stamper.AcroFields;

                    // CODPROV
                    PdfHelper.SetField(fields, "CodProv", "CodProv" + trab.Id.ToString(), comunicacion.CodigoProvincia.Safe());

                    // CCC
                    PdfHelper.SetField(fields, "CCC", "CCC" + trab.Id.ToString(), comunicacion.NumeroCuentaCotizacion.Safe());

                    // DC
                    PdfHelper.SetField(fields, "DC", "DC" + trab.Id.ToString(), comunicacion.NumeroDigContr.Safe());

                    // Regimen
                    PdfHelper.SetField(fields, "Regimen", "Regimen" + trab.Id.ToString(), comunicacion.Regimen.Safe());

                    // Nombre y Razón Social
                    PdfHelper.SetField(fields, "ApellidosNombre", "ApellidosNombre" + trab.Id.ToString(), comunicacion.EmpresaDon.Safe());

                    //DNI/NIE/Pasaporte
                    PdfHelper.SetField(fields, "DNI", "DNI" + trab.Id.ToString(), comunicacion.DniEmpresa.Safe());

                    //Concepto:
                    PdfHelper.SetField(fields, "Concepto", "Concepto" + trab.Id.ToString(), comunicacion.ConceptoEmpresa.Safe());

                    //NombreRazonSocial
                    PdfHelper.SetField(fields, "NombreRazonSocial", "NombreRazonSocial" + trab.Id.ToString(), comunicacion.RazonSocial.Safe());

                    //CIF/NIF/NIE
                    PdfHelper.SetField(fields, "CIFNIF", "CIFNIF" + trab.Id.ToString(), comunicacion.CifEmpresa.Safe());

                    // Actividad economica
                    PdfHelper.SetField(fields, "ActividadEconomica", "ActividadEconomica" + trab.Id.ToString(), comunicacion.ActividadEconomica.Safe());

                    //En el que se ejerce
                    PdfHelper.SetField(fields, "CodigoAE", "CodigoAE" + trab.Id.ToString(), comunicacion.CodigoActividadEconomica.Safe());

                    //Domicilio Social
                    PdfHelper.SetField(fields, "DomicilioSocial", "DomicilioSocial" + trab.Id.ToString(), comunicacion.DomicilioFiscalEmpresa.Safe());

                    //Localidad:
                    PdfHelper.SetField(fields, "LocalidadSocial", "LocalidadSocial" + trab.Id.ToString(), comunicacion.PoblacionFiscalSocial.Safe());

                    //Código Postal
                    PdfHelper.SetField(fields, "CPostalSocial", "CPostalSocial" + trab.Id.ToString(), comunicacion.CodigoPostalDomicilioFiscal.Safe());

                    //  Nº de Trabajadores (en caso de duda omítase)
                    PdfHelper.SetField(fields, "NTrabajadoresSocial", "NTrabajadoresSocial" + trab.Id.ToString(), (""));

                    //Domicilio
                    PdfHelper.SetField(fields, "DomicilioCentro", "DomicilioCentro" + trab.Id.ToString(), comunicacion.DomicilioCentroTrabajo.Safe());

                    //Localidad
                    PdfHelper.SetField(fields, "LocalidadCentro", "LocalidadCentro" + trab.Id.ToString(), comunicacion.PoblacionDomicilioCentroTrabajo.Safe());

                    //Código Postal
                    PdfHelper.SetField(fields, "CPostalCentro", "CPostalCentro" + trab.Id.ToString(), comunicacion.CodigoPostalDomicilioCentroTrabajo.Safe());

                    //  Nº de Trabajadores (en caso de duda omítase)
                    PdfHelper.SetField(fields, "NTrabajadoresCentro", "NTrabajadoresCentro" + trab.Id.ToString(), (""));

                    /* DATOS DE LA PERSONA TRABAJADORA */
                    //Apellidos y Nombre
                    PdfHelper.SetField(fields, "ApellidosNombreTrabajador", "ApellidosNombreTrabajador" + trab.Id.ToString(), comunicacion.NombreTrabajador.Safe());

                    //NAF
                    PdfHelper.SetField(fields, "NAFTrabajador", "NAFTrabajador" + trab.Id.ToString(), comunicacion.NafTrabajador.Safe());

                    //NIVEL DE ESTUDIOS
                    PdfHelper.SetField(fields, "NivelEstudios", "NivelEstudios" + trab.Id.ToString(), !string.IsNullOrEmpty(comunicacion.EstudiosTerminados) ? ResourceProviderFactory.TranslateLabel(comunicacion.EstudiosTerminados).ToString() : String.Empty);

                    //CódigoNivelEstudios
                    PdfHelper.SetField(fields, "CodigoEstudios", "CodigoEstudios" + trab.Id.ToString(), comunicacion.CodigoEStudios is null ? String.Empty : comunicacion.CodigoEStudios.ToString());

                    //Fecha NAcimiento
                    PdfHelper.SetField(fields, "FechaNacimiento", "FechaNacimiento" + trab.Id.ToString(), comunicacion.FechaNacimiento.Safe());

                    //DNI/NIE/Pasaporte
                    PdfHelper.SetField(fields, "DNITrabajador", "DNITrabajador" + trab.Id.ToString(), comunicacion.Dni.Safe());

                    //Domicilio
                    PdfHelper.SetField(fields, "DomicilioTrabajador", "DomicilioTrabajador" + trab.Id.ToString(), comunicacion.DomicilioTrabajador.Safe());

                    //CCC
                    PdfHelper.SetField(fields, "CCC", "CCC" + trab.Id.ToString(), comunicacion.NumeroCuentaCotizacion.Safe());

                    //Población
                    PdfHelper.SetField(fields, "PoblacionINEM", "PoblacionINEM" + trab.Id.ToString(), comunicacion.PoblacionInem.Safe());

                    /* DATOS DE LA COMUNICACIÓN */
                    //Tipo de operación
                    PdfHelper.SetField(fields, "ReduccionAmpliacion", "ReduccionAmpliacion" + trab.Id.ToString(), comunicacion.AmpliacionOReduccion.Safe());

                    //Desde
                    PdfHelper.SetField(fields, "Desde", "Desde" + trab.Id.ToString(), comunicacion.FechaDesde.Safe());

                    //Nº de horas de trabajo efectivo semanal (nueva)
                    PdfHelper.SetField(fields, "NewDuracion", "NewDuracion" + trab.Id.ToString(), comunicacion.NumeroHorasNuevo.Safe());

                    //Nº de horas de trabajo efectivo semanal (anterior)
                    PdfHelper.SetField(fields, "OldDuracion", "OldDuracion" + trab.Id.ToString(), comunicacion.NumeroHorasAnterior.Safe());

                    //Hasta
                    PdfHelper.SetField(fields, "FechaContrato", "FechaContrato" + trab.Id.ToString(), comunicacion.FechaHasta.Safe());

                    //Duracíon prevista del contrato
                    PdfHelper.SetField(fields, "DuracionInicialContrato", "DuracionInicialContrato" + trab.Id.ToString(), comunicacion.DuracionInicial.Safe());

                    //DATOS COMUNICACION
                    PdfHelper.SetField(fields, "PoblacionSEPE", "PoblacionSEPE" + trab.Id.ToString(), comunicacion.PoblacionSepe.Safe());

                    //Fecha de registro de la comunicación de cada contrato
                    PdfHelper.SetField(fields, "FechaRegistroContrato", "FechaRegistroContrato" + trab.Id.ToString(), comunicacion.FechaRegistroContrato.Safe());

                    //Número de registro de cada contrato
                    PdfHelper.SetField(fields, "NumeroRegistroContrato", "NumeroRegistroContrato" + trab.Id.ToString(), comunicacion.NumeroRegistro.Safe());

                    //Población
                    PdfHelper.SetField(fields, "Poblacion", "Poblacion" + trab.Id.ToString(), trab.PoblacionCentro.Safe());

                    //Dia
                    PdfHelper.SetField(fields, "Dia", "Dia" + trab.Id.ToString(), DateTime.Now.Day.ToString());

                    //Mes
                    PdfHelper.SetField(fields, "Mes", "Mes" + trab.Id.ToString(), DateTime.Now.ToString("MMMM"));

                    //Año
                    PdfHelper.SetField(fields, "Año", "Año" + trab.Id.ToString(), DateTime.Now.Year.ToString());

                    // The signature field gets the same Id suffix, and AddImage below looks it up
                    // by the suffixed name, so the rename has to happen first.
                    fields.RenameField("Firma_af_image", "Firma_af_image" + trab.Id.ToString());
                    // The signature is looked up by the worker's company CIF; when none is found
                    // the field stays empty and the page is still generated.
                    var firma = ContratoTrabajoService.GetFirmaEmpresa(trab.CifEmpresa);
                    // Null check so that workers whose company has no stored signature still get a
                    // notice.
                    if (firma != null)
                    {
                        PdfHelper.AddImage(stamper, fields, "Firma_af_image" + trab.Id.ToString(), firma.Data);
                    }

                    // No need to later free the stamper

                    stamper.FormFlattening = false;
                }

                //////////////// LIBERAMOS documentos
                if (!String.IsNullOrEmpty(fileTempPath))
                {
                    // Only files whose temp path is non-empty are queued for merging.
                    ficherosGenerados.Add(fileTempPath);
                    // Closing the template reader releases its handle so the template copy can be
                    // deleted after the loop.
                    document.Close();
                }
            }
            /////////////// UNIMOS TODOS LOS DOCUMENTOS GENERADOS
            if (ficherosGenerados != null && ficherosGenerados.Count > 0)
            {
                try
                {
                    PdfImportedPage page = null;
                    // FileMode.Create replaces any file already at the output path in directorio.
                    using (FileStream codigoBarras = new FileStream(fileoutputPath, FileMode.Create))
                    {
                        using (Document doc = new Document())
                        {
                            // PdfCopy imports finished pages from other PDFs without re-rendering
                            // them; the filled form pages therefore keep their fields and
                            // signature image.
                            using (PdfCopy copy = new PdfCopy(doc, codigoBarras))
                            {
                                // The Document must be opened before any page is added through the
                                // copy.
                                doc.Open();
                                foreach (var fichero in ficherosGenerados)
                                {
                                    PdfReader readerSetup = new PdfReader(fichero);

                                    // Only page 1 of each stamped file is imported, so a template
                                    // with more pages would add just its first page per worker to
                                    // the result.
                                    page = copy.GetImportedPage(readerSetup, 1);
                                    copy.AddPage(page);

                                    // FreeReader writes out what was taken from this reader so it
                                    // can be closed at once, which keeps only one stamped file
                                    // open at a time.
                                    copy.FreeReader(readerSetup);
                                    readerSetup.Close();
                                }
                                // Sets the header version of the merged PDF to 1.7.
                                copy.SetPdfVersion(PdfWriter.PdfVersion17);
                                // Closing the document writes the merged file's final structure;
                                // the enclosing using blocks then dispose the copy and the stream.
                                doc.Close();
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }

            //Mov. 3228
            foreach (var fich in ficherosGenerados)
            {
                // The per-worker temp files are removed only after the merge; an exception in the
                // merge leaves the loop unreached.
                PdfHelper.DeleteFile(fich);
            }
            //Mov. 3228
            PdfHelper.DeleteFile(fileoutputPathAux);
            // Removes the template copy extracted from the report resources at the start.
            PdfHelper.DeleteFile(fileinputPath);
            // The path is returned even when no worker was passed, in which case nothing was
            // merged into it.
            return fileoutputPath;
        }
        #endregion

        #region GenerarContrato Documentos Adicionales ZIP
        /// <summary>
        /// Método de generación de contratos para el apartado de documentos adicionales
        /// </summary>
        public string GenerarContratoPDFDocumentosAdicionales(IList<TrabajadorListadoDto> trabajadoresSeleccionados, string rutaInformes, bool agregarIdiomaCorrespondiente, string cultureCode = null)
        {
            // The result path is built by string concatenation with a backslash and a
            // seconds-precision 24-hour timestamp, giving
            // rutaInformes\_Contratos_yyyyMMddHHmmss.pdf.
            var rutaYfichero = rutaInformes + "\\_Contratos_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";
            // Order here is merge order: each worker's contract, then that worker's Arabic
            // contract when one is made.
            IList<string> rutasArchivos = new List<string>();
            foreach (TrabajadorListadoDto t in trabajadoresSeleccionados)
            {
                // Contract data is loaded per worker from Id and IdFichaReferida.
                ContratoTrabajoDto cdg = ContratoTrabajoService.GetDatosContrato(t.Id, t.IdFichaReferida);
                // IsJaltaTo is set on the loaded DTO before it goes to GenerarContratoTrabajoPdf.
                cdg.IsJaltaTo = true;
                // GenerarContrato
                var ruta = GenerarContratoTrabajoPdf(cdg, rutaInformes, t.CodigoEmpresa, t.CodigoCentro, t.CodigoTrabajador, t.NumeroFicha, TipoComunicacionContratoEnum.Inicial, cultureCode);
                // The returned contract path is queued as is, with no emptiness check.
                rutasArchivos.Add(ruta);

                // Si movemos movemos trabajadores de Marruecos, el contrato sera generado con el lenguaje correspondiente
                if (agregarIdiomaCorrespondiente && t.Nacionalidad == "MARRUECOS")
                {
                    // The Arabic file uses a second-level timestamp plus the current list position,
                    // so several Moroccan workers processed within one second get distinct paths.
                    var rutaArabe = rutaInformes + "\\_ContratosArabe_" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + rutasArchivos.Count.ToString() + ".pdf";

                    // Contract code 402 always gets the Arabic version built by the 402 generator.
                    if (cdg.CodigoContrato == 402)
                    {
                        // fijoDiscontinuo is left at false here, so GenerarContratoTrabajoArabePdf
                        // takes its 402 branch.
                        GenerarContratoTrabajoArabePdf(cdg, rutaArabe, t.CodigoEmpresa, t.CodigoCentro, t.CodigoTrabajador, t.NumeroFicha, TipoComunicacionContratoEnum.Inicial);

                        if (!String.IsNullOrEmpty(rutaArabe))
                        {
                            rutasArchivos.Add(rutaArabe);
                        }
                    }
                    // Si no es 402 y su contrato es INDEFINIDO FIJO DISCONTINUO el contrato sera 542
                    else if (cdg.TipoContrato.HasValue)
                    {
                        // For other codes the Arabic version is made only when the contract type
                        // is Indefinido and the working-day type is Discontinuo; any other
                        // combination, or a missing value, adds no Arabic file for the worker.
                        if (cdg.TipoContrato.Value.Equals(TipoContratoEnum.Indefinido))
                        {
                            if (cdg.JornadaContratoEnum.HasValue)
                            {
                                if (cdg.JornadaContratoEnum.Value.Equals(JornadaContratoEnum.Discontinuo))
                                {
                                    // Passing true as fijoDiscontinuo sends generation to the
                                    // fixed-discontinuous Arabic generator instead of the 402 one.
                                    GenerarContratoTrabajoArabePdf(cdg, rutaArabe, t.CodigoEmpresa, t.CodigoCentro, t.CodigoTrabajador, t.NumeroFicha, TipoComunicacionContratoEnum.Inicial, true);

                                    if (!String.IsNullOrEmpty(rutaArabe))
                                    {
                                        rutasArchivos.Add(rutaArabe);
                                    }
                                }
                            }
                        }
                    }

                }
            }

            // With no workers selected the list is empty, no merge runs, and the path is returned
            // without a file having been written to it.
            if (rutasArchivos.Count > 0)
            {
                // All queued paths go to UnirPdfs in the order they were added.
                PdfHelper.UnirPdfs(rutaYfichero, rutasArchivos, true, false, false);
            }

            return rutaYfichero;
        }
        #endregion

        #region ContratoTrabajoIdiomasConcretos (Arabe)
        /// <summary>
        /// Chooses between two Arabic contract generators by fijoDiscontinuo and writes the result
        /// to rutaFichero.
        /// </summary>
        private bool GenerarContratoTrabajoArabePdf(ContratoTrabajoDto datos, string rutaFichero, string codigoEmpresa, string codigoCentro, string codigoTrabajador, int numeroFicha,
            TipoComunicacionContratoEnum tipoComunicacion, bool fijoDiscontinuo = false)
        {
            // Filtramos el proceso en función del código de contrato que le corresponda
            var anyosLaborales = datos.FechaInicioContrato.Value.AddTicks(-datos.FechaNacimiento.GetValueOrDefault().Ticks);
            // Subtracting the birth ticks from the start date leaves a DateTime whose Year is the
            // elapsed years plus one, because DateTime years start at 1: a gap of 29 years and 9
            // months lands in year 30. A missing birth date counts as zero ticks, so the year
            // equals the start year, and FechaInicioContrato.Value throws when there is no start
            // date.
            int edad = anyosLaborales.Year;
            // This empty string is what the 402 generator receives as pathTemp.
            var pathTemp = string.Empty;
            // True only when the caller found an indefinite, discontinuous contract that is not
            // code 402.
            if (fijoDiscontinuo)
            {
                // The fixed-discontinuous generator receives no pathTemp argument.
                GenerarContratoTrabajoArabeFijoDiscontinuoPdf(datos, rutaFichero, tipoComunicacion);
            }
            else
            {
                // Used for every call made with fijoDiscontinuo false, which in this class means
                // contract code 402.
                GenerarContratoTrabajoArabe402Pdf(datos, rutaFichero, tipoComunicacion, pathTemp);
            }
            // Returns true whatever the generators did; the calls in
            // GenerarContratoPDFDocumentosAdicionales ignore the result.
            return true; 
        }
        #endregion
    }
}
