/*
 * Builds one filled copy of a PDF form template for a single worker and returns the path of the
 * new temporary file. CrearModelo145 opens the template with a PdfReader and writes through a
 * PdfStamper to a temp path derived from the worker and the current time. It renames every listed
 * form field by appending the caller's index, fills a subset of those fields from the worker DTO
 * and the current date, and stamps the company signature image when EmpresaLaboralService returns
 * one. The stamper is disposed before the reader is closed, so the output is fully written by the
 * time the path is returned.
 */
using System;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Core.Application.Dto;

using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Core.Infraestructure.Data;
using System.ServiceModel;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Application.Helpers;
using System.IO;
using iTextSharp.text.pdf;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.CrossCutting;
using System.Linq.Expressions;
using System.Data;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService : BaseService<Declaracion, DeclaracionDto>, IDeclaracionService
    {
        /// <summary>
        /// Returns the full temp path of the filled PDF, not the bare file name. pathTemp is the
        /// template that is read; indice is appended to every field name so that copies built with
        /// different indices have distinct field names.
        /// </summary>
        private string CrearModelo145(TrabajadorListadoDto trabajador, string fileTemp, string directorio, string pathTemp, int indice)
        {
            // The name comes from the worker and the current moment, with "145.pdf" as the suffix;
            // it is used only to build the temp path below.
            string result = trabajador.GetFileName(DateTime.Now, "145.pdf");
            string filePath22 = PdfHelper.GetTempFilePath(result);
            // The reader is not covered by the using block; it is closed explicitly after the
            // stamper has been disposed.
            PdfReader reader = new PdfReader(pathTemp);
            // FileMode.Create overwrites any existing file at that path. Disposing the stamper
            // writes the finished document and closes the FileStream.
            using (PdfStamper pdfStamper = new PdfStamper(reader, new FileStream(filePath22, FileMode.Create)))
            {
                // The written file is marked as PDF version 1.7.
                pdfStamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                AcroFields acroFields = pdfStamper.AcroFields;
                // Renaming has to happen before any SetField call, because from here on only the
                // suffixed names exist. For example, with indice 3 "NifCif" becomes "NifCif3". In
                // PDF forms, fields that share a name share one value, so the suffix keeps copies
                // with different indices from mirroring each other. AcroFields.RenameField returns
                // false, without throwing, when the template has no field with that name.
                acroFields.RenameField("NifCif", "NifCif" + indice);
                acroFields.RenameField("NifConyuge", "NifConyuge" + indice);
                acroFields.RenameField("ApellidoSegundoApellidoNombre", "ApellidoSegundoApellidoNombre" + indice);
                acroFields.RenameField("FechaNacimiento", "FechaNacimiento" + indice);
                acroFields.RenameField("SituacionFamiliarOpcion1", "SituacionFamiliarOpcion1" + indice);
                acroFields.RenameField("SituacionFamiliarOpcion2", "SituacionFamiliarOpcion2" + indice);
                acroFields.RenameField("NombreENifConyugempresa", "NifConyuge" + indice);
                acroFields.RenameField("SituacionFamiliarOpcion3", "SituacionFamiliarOpcion3" + indice);
                acroFields.RenameField("DiscapacidadOpcion1", "DiscapacidadOpcion1" + indice);
                acroFields.RenameField("DiscapacidadOpcion2", "DiscapacidadOpcion2" + indice);
                acroFields.RenameField("NecesidadAyudaMovilidadReducida", "NecesidadAyudaMovilidadReducida" + indice);
                acroFields.RenameField("FechaMovilidadGeografica", "FechaMovilidadGeografica" + indice);
                acroFields.RenameField("ObtencionRendimientos>2años", "ObtencionRendimientos>2años" + indice);
                acroFields.RenameField("AnyoNacimientoDescendiente1", "AnyoNacimientoDescendiente1" + indice);
                acroFields.RenameField("AnyoNacimientoDescendiente2", "AnyoNacimientoDescendiente2" + indice);
                acroFields.RenameField("AnyoNacimientoDescendiente3", "AnyoNacimientoDescendiente3" + indice);
                acroFields.RenameField("AnyoNacimientoDescendiente4", "AnyoNacimientoDescendiente4" + indice);
                acroFields.RenameField("AnyoAdopcionAcogimientoDescendiente1", "AnyoAdopcionAcogimientoDescendiente1" + indice);
                acroFields.RenameField("AnyoAdopcionAcogimientoDescendiente2", "AnyoAdopcionAcogimientoDescendiente2" + indice);
                acroFields.RenameField("AnyoAdopcionAcogimientoDescendiente3", "AnyoAdopcionAcogimientoDescendiente3" + indice);
                acroFields.RenameField("AnyoAdopcionAcogimientoDescendiente4", "AnyoAdopcionAcogimientoDescendiente4" + indice);
                acroFields.RenameField("DiscapacidadOpcion1Descendiente1", "DiscapacidadOpcion1Descendiente1" + indice);
                acroFields.RenameField("DiscapacidadOpcion1Descendiente2", "DiscapacidadOpcion1Descendiente2" + indice);
                acroFields.RenameField("DiscapacidadOpcion1Descendiente3", "DiscapacidadOpcion1Descendiente3" + indice);
                acroFields.RenameField("DiscapacidadOpcion1Descendiente4", "DiscapacidadOpcion1Descendiente4" + indice);
                acroFields.RenameField("DiscapacidadOpcion2Descendiente1", "DiscapacidadOpcion2Descendiente1" + indice);
                acroFields.RenameField("DiscapacidadOpcion2Descendiente2", "DiscapacidadOpcion2Descendiente2" + indice);
                acroFields.RenameField("DiscapacidadOpcion2Descendiente3", "DiscapacidadOpcion2Descendiente3" + indice);
                acroFields.RenameField("DiscapacidadOpcion2Descendiente4", "DiscapacidadOpcion2Descendiente4" + indice);
                acroFields.RenameField("DiscapacidadOpcion3Descendiente1", "DiscapacidadOpcion3Descendiente1" + indice);
                acroFields.RenameField("DiscapacidadOpcion3Descendiente2", "DiscapacidadOpcion3Descendiente2" + indice);
                acroFields.RenameField("DiscapacidadOpcion3Descendiente3", "DiscapacidadOpcion3Descendiente3" + indice);
                acroFields.RenameField("DiscapacidadOpcion3Descendiente4", "DiscapacidadOpcion3Descendiente4" + indice);
                acroFields.RenameField("ComputoHijosDescendiente1", "ComputoHijosDescendiente1" + indice);
                acroFields.RenameField("ComputoHijosDescendiente2", "ComputoHijosDescendiente2" + indice);
                acroFields.RenameField("ComputoHijosDescendiente3", "ComputoHijosDescendiente3" + indice);
                acroFields.RenameField("ComputoHijosDescendiente4", "ComputoHijosDescendiente4" + indice);
                acroFields.RenameField("AnyoNacimientoAscendiente1", "AnyoNacimientoAscendiente1" + indice);
                acroFields.RenameField("AnyoNacimientoAscendiente2", "AnyoNacimientoAscendiente2" + indice);
                acroFields.RenameField("DiscapacidadOpcion1Ascendiente1", "DiscapacidadOpcion1Ascendiente1" + indice);
                acroFields.RenameField("DiscapacidadOpcion1Ascendiente2", "DiscapacidadOpcion1Ascendiente2" + indice);
                acroFields.RenameField("DiscapacidadOpcion2Ascendiente1", "DiscapacidadOpcion2Ascendiente1" + indice);
                acroFields.RenameField("DiscapacidadOpcion2Ascendiente2", "DiscapacidadOpcion2Ascendiente2" + indice);
                acroFields.RenameField("DiscapacidadOpcion3Ascendiente1", "DiscapacidadOpcion3Ascendiente1" + indice);
                acroFields.RenameField("DiscapacidadOpcion3Ascendiente2", "DiscapacidadOpcion3Ascendiente2" + indice);
                acroFields.RenameField("ConvivenciaDescencientesAscendiente1", "ConvivenciaDescencientesAscendiente1" + indice);
                acroFields.RenameField("ConvivenciaDescencientesAscendiente2", "ConvivenciaDescencientesAscendiente2" + indice);
                acroFields.RenameField("PensionCompensatoriaConyuge", "PensionCompensatoriaConyuge" + indice);
                acroFields.RenameField("AnualidadesAlimentosHijos", "AnualidadesAlimentosHijos" + indice);
                acroFields.RenameField("NombreEmpresa", "NombreEmpresa" + indice);
                acroFields.RenameField("PoblacionTrabajador", "PoblacionTrabajador" + indice);
                acroFields.RenameField("DiaComunicacion", "DiaComunicacion" + indice);
                acroFields.RenameField("MesComunicacion", "MesComunicacion" + indice);
                acroFields.RenameField("AnyoComunicacion", "AnyoComunicacion" + indice);
                acroFields.RenameField("NombreApellidos", "NombreApellidos" + indice);
                acroFields.RenameField("PoblacionCentro", "PoblacionCentro" + indice);
                acroFields.RenameField("DiaRecibo", "DiaRecibo" + indice);
                acroFields.RenameField("MesRecibo", "MesRecibo" + indice);
                acroFields.RenameField("AnyoRecibo", "AnyoRecibo" + indice);
                acroFields.RenameField("RepresentanteCentro", "RepresentanteCentro" + indice);
                acroFields.RenameField("AdquisicionRehabilitacionVivienda", "AdquisicionRehabilitacionVivienda" + indice);
                // The signature field is renamed as well, so the image placement below must use
                // the suffixed name too.
                acroFields.RenameField("Firma_af_image", "Firma_af_image" + indice);
                // Every write uses the suffixed name. Writing under the original name would target
                // a field that no longer exists. Renamed fields that are never set here, such as
                // the descendant, ascendant and disability fields, keep whatever the template
                // holds.
                acroFields.SetField("NifCif" + indice, trabajador.NifCif);
                acroFields.SetField("PoblacionTrabajador" + indice, trabajador.PoblacionTrabajador.Safe());
                // Only the birth year is written. A worker without a birth date gets an empty
                // string, so the field is cleared rather than left as in the template.
                acroFields.SetField("FechaNacimiento" + indice, trabajador.FechaNacimiento.HasValue ? trabajador.FechaNacimiento.Value.Year.ToString() : string.Empty);
                acroFields.SetField("PoblacionTrabajador" + indice, trabajador.PoblacionTrabajador.Safe());
                acroFields.SetField("PoblacionCentro" + indice, trabajador.PoblacionCentro.Safe());
                acroFields.SetField("NombreEmpresa" + indice, trabajador.NombreEmpresa);
                acroFields.SetField("RepresentanteCentro" + indice, trabajador.RepresentanteCentro.Safe());
                acroFields.SetField("NombreApellidos" + indice, trabajador.NombreCompleto);
                acroFields.SetField("ApellidoSegundoApellidoNombre" + indice, trabajador.ApellidosNombre);
                // Each date part is taken from a separate DateTime.Now read. The day has no
                // leading zero, so the 5th is written as "5".
                acroFields.SetField("DiaComunicacion" + indice, DateTime.Now.Day.ToString());
                // "MMMM" produces the full month name in the current thread culture, for example
                // "marzo" under a Spanish culture.
                acroFields.SetField("MesComunicacion" + indice, DateTime.Now.ToString("MMMM"));
                acroFields.SetField("AnyoComunicacion" + indice, DateTime.Now.Year.ToString());
                // The receipt date fields get the same values as the communication date fields.
                acroFields.SetField("DiaRecibo" + indice, DateTime.Now.Day.ToString());
                acroFields.SetField("MesRecibo" + indice, DateTime.Now.ToString("MMMM"));
                acroFields.SetField("AnyoRecibo" + indice, DateTime.Now.Year.ToString());
                // The signature is looked up by the company's CIF for every call; nothing is
                // cached between copies.
                FileDto firmaEmpresa = EmpresaLaboralService.GetFirmaEmpresa(trabajador.CifEmpresa);
                // When no signature is returned, the image field stays as the template has it and
                // the document is still produced.
                if (firmaEmpresa != null) PdfHelper.AddImage(pdfStamper, acroFields, "Firma_af_image" + indice, firmaEmpresa.Data);
            }
            // The reader is closed only after the stamper has been disposed, because the stamper
            // reads from it while it writes the output.
            reader.Close();
            // The caller receives the temp path and is responsible for what happens to that file
            // afterwards.
            return filePath22;
        }

    }

}
