/*
 * Fills a PDF form template for the SEA regime with company, representative, worker and
 * contribution-line data, and picks which temporary incapacity certificate generator to call from
 * the contract code and the company regime. The SEA generator stamps one temporary copy of the
 * template for each block of up to eight contribution lines, adding the copy index to every field
 * name. It then joins page 1 of every copy, plus page 2 of the last copy, into the output file.
 * Day and base totals build up across all copies and are written only on the last one, next to the
 * holiday row. The template file is deleted once the merged output is written.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class CertificadoEmpresaHelper
    {
        // SEA - Regimen de edificacion obras y espectáculos
        private static void GenerarSolicitudPrestacionDesempleoRegimenSEA(CertificadoEmpresaDto datos, int year, string ficheroSalida, string pathTemp)
        {
            // Paths of the stamped per-block copies, in creation order, so the merge below emits
            // pages in block order.
            IList<string> lstFicherosTemp = new List<string>();

            // Maximum number of contribution lines per copy, one for each numbered row 0 to 7
            // below. Rows 8 and 9 of the same columns hold the holiday line and the totals.
            int tope = 8;

            // Stays 0 when there are no lines or at most eight, which gives a single copy.
            int divisor = 0;

            if (datos.Trabajador.LineasBaseCotizacion != null)
                if (datos.Trabajador.LineasBaseCotizacion.Count > tope)
                    divisor = (datos.Trabajador.LineasBaseCotizacion.Count - 1) / tope;

            // Declared outside the copy loop so they add up across every block, and the totals on
            // the last copy cover all lines, not just that block. Example: 12 lines of 30 days
            // plus 10 holiday days give 370 on the last copy.
            decimal diasCotizados = 0;
            decimal salarioBase = 0;

            // One copy per block of tope lines; divisor = (Count - 1) / tope, so 16 lines give
            // divisor 1 and two copies of 8. 17 lines give divisor 2 and three
            // copies of 8, 8 and 1.
            for (int i = 0; i <= divisor; i++)
            {
                // Suffix for every field of copy i, e.g. "_1" for the second copy, so fields from
                // different copies get distinct names once their pages share one document.
                var n = "_" + i;

                // The suffix also keeps temp paths within one call distinct, which the last-file
                // check in the merge loop relies on.
                var targetFinal = PdfHelper.GetTempFilePath("CE_Solicitud_Prestacion_Desempleo_SEA" + n + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

                // Static iTextSharp flag: it lets readers open the template despite owner-password
                // restrictions, and it stays set for every reader created afterwards.
                PdfReader.AllowOpenWithFullPermissions = true;

                // A fresh reader on the same template for each copy, so every copy starts from the
                // unfilled form.
                PdfReader reader = new PdfReader(pathTemp);

                using (PdfStamper stamper = new PdfStamper(reader, new FileStream(targetFinal, FileMode.Create)))
                {
                    stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);

                    AcroFields form = stamper.AcroFields;

                    // Each SetField call takes the template field name, this copy's suffixed name
                    // and the value. The header fields are repeated on every copy.
                    PdfHelper.SetField(form, "ddña", "ddña" + n, datos.Representante.NombreCompleto.Safe());
                    PdfHelper.SetField(form, "cargo", "cargo" + n, datos.Representante.Cargo.Safe());
                    PdfHelper.SetField(form, "nombrerazonsocial", "nombrerazonsocial" + n, datos.Empresa.Nombre.Safe());
                    PdfHelper.SetField(form, "CCC", "CCC" + n, datos.Empresa.CCC.Safe());
                    PdfHelper.SetField(form, "domsocial", "domsocial" + n, datos.Empresa.DomicilioCentroFormattted.Safe());
                    PdfHelper.SetField(form, "localidad", "localidad" + n, datos.Empresa.LocalidadCentro.Safe());
                    PdfHelper.SetField(form, "CP", "CP" + n, datos.Empresa.CodigoPostalCentro.Safe());
                    PdfHelper.SetField(form, "provincia", "provincia" + n, datos.Empresa.ProvinciaCentro.Safe());

                    PdfHelper.SetField(form, "CNAE", "CNAE" + n, datos.Empresa.CodigoCNAE.Safe());
                    PdfHelper.SetField(form, "denominacionCNAE", "denominacionCNAE" + n, datos.Empresa.DescripcionCNAE.Safe());

                    // The second work-centre address is filled only when the street or the town
                    // differs from the centre's. Otherwise those fields keep the template's
                    // content.
                    if (datos.Empresa.DomicilioCentroFormattted != datos.Empresa.DomicilioIfEsDistintoPrincipal || datos.Empresa.LocalidadIfEsDistintoPrincipal != datos.Empresa.LocalidadCentro)
                    {
                        PdfHelper.SetField(form, "domlocalidadcentro", "domlocalidadcentro" + n, datos.Empresa.DomicilioIfEsDistintoPrincipal);
                        PdfHelper.SetField(form, "domlocalidadcentro2", "domlocalidadcentro2" + n, datos.Empresa.LocalidadIfEsDistintoPrincipal);
                    }

                    PdfHelper.SetField(form, "nombreapellidos", "nombreapellidos" + n, datos.Trabajador.NombreCompleto.Safe());
                    PdfHelper.SetField(form, "DNI", "DNI" + n, datos.Trabajador.NIF.Safe());
                    PdfHelper.SetField(form, "NASS", "NASS" + n, datos.Trabajador.NAF.Safe());

                    PdfHelper.SetField(form, "Grupo_Cotizacion", "Grupo_Cotizacion" + n, datos.Trabajador.GrupoCotizacion.Safe().ToString());
                    PdfHelper.SetField(form, "contrato", "contrato" + n, datos.Trabajador.CodigoContrato.HasValue ? datos.Trabajador.CodigoContrato.Value.ToString().Safe() : string.Empty);
                    PdfHelper.SetField(form, "duracion", "duracion" + n, datos.Trabajador.DuracionContrato.Safe());
                    PdfHelper.SetField(form, "categoriaprofesional", "categoriaprofesional" + n, datos.Trabajador.CodigoCNO != null ? datos.Trabajador.CodigoCNO.Codigo.Safe() : string.Empty);
                    PdfHelper.SetField(form, "denominacioncategoria", "denominacioncategoria" + n, datos.Trabajador.CodigoCNO != null ? datos.Trabajador.CodigoCNO.Descripcion.Safe() : string.Empty);

                    PdfHelper.SetField(form, "fechaalta", "fechaalta" + n, datos.Trabajador.FechaAlta.HasValue ? datos.Trabajador.FechaAlta.Value.ToString("dd/MM/yyyy") : string.Empty);
                    PdfHelper.SetField(form, "suspension", "suspension" + n, datos.Trabajador.CodigoCausaSuspension.Safe());
                    PdfHelper.SetField(form, "causasuspension", "causasuspension" + n, datos.Trabajador.DescripcionCausaSituacionDesempleo.Safe());
                    PdfHelper.SetField(form, "fechasuspension", "fechasuspension" + n, datos.Trabajador.FechaSuspension.HasValue ? datos.Trabajador.FechaSuspension.Value.ToString("dd/MM/yyyy") : string.Empty);
                    PdfHelper.SetField(form, "fechafinsuspension", "fechafinsuspension" + n, datos.Trabajador.FechaFinSuspension.HasValue ? datos.Trabajador.FechaFinSuspension.Value.ToString("dd/MM/yyyy") : string.Empty);

                    // The ERE number gets "/" plus the suspension year only when the number is
                    // non-empty and a suspension date exists, e.g. "12" with suspension year Y
                    // gives "12/Y". Otherwise the bare number, possibly empty, is written.
                    PdfHelper.SetField(form, "numeroERE", "numeroERE" + n, datos.Trabajador.NumeroERE.Safe() + (String.IsNullOrEmpty(datos.Trabajador.NumeroERE.Safe()) || !datos.Trabajador.FechaSuspension.HasValue ? String.Empty : "/" + datos.Trabajador.FechaSuspension.Value.Year.ToString()));

                    PdfHelper.SetField(form, "redjornadaERE", "redjornadaERE" + n, datos.Trabajador.ReduccionJornadaERE.HasValue ? datos.Trabajador.ReduccionJornadaERE.Value.Redondear().ToString("n2") : string.Empty);
                    PdfHelper.SetField(form, "redjornadacuidadohijos", "redjornadacuidadohijos" + n, datos.Trabajador.ReduccionJornadaCuidadoHijosFamilaVictima.HasValue ? datos.Trabajador.ReduccionJornadaCuidadoHijosFamilaVictima.Value.Redondear().ToString("n2") : string.Empty);
                    PdfHelper.SetField(form, "diastramitacion", "diastramitacion" + n, datos.Trabajador.SalarioTramitacionDias.HasValue ? datos.Trabajador.SalarioTramitacionDias.Value.ToString() : string.Empty);
                    PdfHelper.SetField(form, "desde", "desde" + n, datos.Trabajador.SalarioTramitacionFechaDesde.HasValue ? datos.Trabajador.SalarioTramitacionFechaDesde.Value.ToString("dd/MM/yyyy") : string.Empty);
                    PdfHelper.SetField(form, "hasta", "hasta" + n, datos.Trabajador.SalarioTramitacionFechaHasta.HasValue ? datos.Trabajador.SalarioTramitacionFechaHasta.Value.ToString("dd/MM/yyyy") : string.Empty);

                    if (datos.Trabajador.LineasBaseCotizacion != null)
                    {
                        int indexItem = 0;

                        // Lines are sorted newest period first and split into blocks of tope, and
                        // block i fills this copy's rows, so copy 0 holds the eight most recent
                        // periods. Every line needs PeriodoBaseCotizacion set, since .Value is
                        // read below.
                        foreach (var model in datos.Trabajador.LineasBaseCotizacion.OrderByDescending(x => x.PeriodoBaseCotizacion).ToList().SplitList(tope)[i])
                        {
                            // Field names are a column digit followed by the row index: 1 year, 2
                            // month, 3 group, 4 or 5 days, 6 base. For example, the third line of
                            // a block writes "12", "22" and so on up to "62".
                            var controlNameAnyo = "1" + indexItem.ToString();
                            var controlNameMes = "2" + indexItem.ToString();
                            var controlNameGrupoCotizado = "3" + indexItem.ToString();
                            var controlNameDiaCotizado = "4" + indexItem.ToString();
                            var controlNameDiaCotizadoSEA = "5" + indexItem.ToString();
                            var controlNameBaseCalculo = "6" + indexItem.ToString();

                            PdfHelper.SetField(form, controlNameAnyo, controlNameAnyo + n, model.PeriodoBaseCotizacion.Value.Year.ToString());
                            PdfHelper.SetField(form, controlNameMes, controlNameMes + n, model.PeriodoBaseCotizacion.Value.Month.ToString());
                            PdfHelper.SetField(form, controlNameGrupoCotizado, controlNameGrupoCotizado + n, datos.Trabajador.GrupoCotizacion.Safe().ToString());

                            // Each row writes only one of the two day columns: column 5 when the
                            // worker's type is CotizacionPorJornadasReales, column 4 otherwise.
                            if (datos.Trabajador.TipoCotizacionTrabajador != TipoCotizacionTrabajadorEnum.CotizacionPorJornadasReales)
                                PdfHelper.SetField(form, controlNameDiaCotizado, controlNameDiaCotizado + n, model.Dias.HasValue ? model.Dias.Value.TruncateDecimal().ToString() : string.Empty);
                            else
                                PdfHelper.SetField(form, controlNameDiaCotizadoSEA, controlNameDiaCotizadoSEA + n, model.Dias.HasValue ? model.Dias.Value.TruncateDecimal().ToString() : string.Empty);

                            // The base is rounded with Redondear both here and in the running sum
                            // below, so the total adds exactly the values shown.
                            PdfHelper.SetField(form, controlNameBaseCalculo, controlNameBaseCalculo + n, model.BaseDesempleo.HasValue ? model.BaseDesempleo.Value.Redondear().ToString() : string.Empty);

                            // Days are summed before truncation and only the final total is
                            // truncated, so fractions from several lines can add up. Example: 10.5
                            // and 10.5 show as 10 and 10 in their rows but as 21 in the total.
                            diasCotizados += model.Dias.HasValue ? model.Dias.Value : 0;
                            salarioBase += model.BaseDesempleo.HasValue ? model.BaseDesempleo.Value.Redondear() : 0;

                            indexItem += 1;
                        }

                        // Only the last copy gets the holiday row (row 8) and the totals row (row
                        // 9).
                        if (divisor == i)
                        {
                            // The holiday row's group column shows the contribution group only
                            // when some holiday figure is present. Otherwise it is written empty.
                            if (datos.Trabajador.VacacionesDias.HasValue || datos.Trabajador.VacacionesBCC.HasValue || datos.Trabajador.VacacionesBCP.HasValue)
                            {
                                PdfHelper.SetField(form, "38", "38" + n, datos.Trabajador.GrupoCotizacion.Safe().ToString());
                            }
                            else
                            {
                                PdfHelper.SetField(form, "38", "38" + n, string.Empty);
                            }

                            // Same column choice as the block rows: holiday days go to "58" for
                            // CotizacionPorJornadasReales and to "48" otherwise.
                            if (datos.Trabajador.TipoCotizacionTrabajador != TipoCotizacionTrabajadorEnum.CotizacionPorJornadasReales)
                                PdfHelper.SetField(form, "48", "48" + n, datos.Trabajador.VacacionesDias.HasValue ? datos.Trabajador.VacacionesDias.Value.TruncateDecimal().ToString() : string.Empty);
                            else
                                PdfHelper.SetField(form, "58", "58" + n, datos.Trabajador.VacacionesDias.HasValue ? datos.Trabajador.VacacionesDias.Value.TruncateDecimal().ToString() : string.Empty);

                            PdfHelper.SetField(form, "68", "68" + n, datos.Trabajador.VacacionesBCP.HasValue ? datos.Trabajador.VacacionesBCP.Value.Redondear().ToString() : string.Empty);

                            PdfHelper.SetField(form, "78", "78" + n, string.Empty);

                            // Holiday days and VacacionesBCP are added before the totals are
                            // written, so row 9 covers all lines plus holidays. VacacionesBCC only
                            // affects the group column above.
                            diasCotizados += datos.Trabajador.VacacionesDias.Safe();
                            salarioBase += datos.Trabajador.VacacionesBCP.Safe();

                            if (datos.Trabajador.TipoCotizacionTrabajador != TipoCotizacionTrabajadorEnum.CotizacionPorJornadasReales)
                                PdfHelper.SetField(form, "49", "49" + n, diasCotizados.TruncateDecimal().ToString());
                            else
                                PdfHelper.SetField(form, "59", "59" + n, diasCotizados.TruncateDecimal().ToString());

                            PdfHelper.SetField(form, "69", "69" + n, salarioBase.Redondear().ToString());
                        }
                    }

                    PdfHelper.SetField(form, "poblacion", "poblacion" + n, datos.Empresa.LocalidadCentro != null ? datos.Empresa.LocalidadCentro : string.Empty);
                    // Needs datos.Fecha set. Gives the day as two digits, the month as its full
                    // name in the current culture and the year as two digits.
                    PdfHelper.SetField(form, "dia", "dia" + n, datos.Fecha.Value.ToString("dd"));
                    PdfHelper.SetField(form, "mes", "mes" + n, datos.Fecha.Value.ToString("MMMM"));
                    PdfHelper.SetField(form, "a\u00f1o", "a\u00f1o" + n, datos.Fecha.Value.ToString("yy"));
                    PdfHelper.SetField(form, "firma", "firma" + n, datos.Representante.NombreCompleto.Safe());

                    if(datos.Empresa.Firma != null)
                    {
                        // The image field is renamed to this copy's suffixed name first, because
                        // AddImage looks it up by that new name.
                        form.RenameField("Firma_af_image", "Firma_af_image" + n);

                        PdfHelper.AddImage(stamper, form, "Firma_af_image" + n, datos.Empresa.Firma.Data);
                    }

                    // Keeps the fields as form fields instead of flattening them into page
                    // content.
                    stamper.FormFlattening = false;
                }

                // Recorded after the stamper's using block, so the file is complete and closed
                // before it is reopened for merging.
                lstFicherosTemp.Add(targetFinal);

                reader.Close();
            }

            PdfImportedPage pageS1 = null;

            // Reader on the template that is only released from the copy and closed, before the
            // template file is deleted at the end.
            var readerAux = new PdfReader(pathTemp);

            using (FileStream fs = new FileStream(ficheroSalida, FileMode.Create))
            {
                using (Document document = new Document())
                {
                    using (PdfCopy copy = new PdfCopy(document, fs))
                    {
                        document.Open();

                        // Page 1 of each copy is appended in block order, and page 2 comes only
                        // from the last copy. Example: 17 lines give three copies and four output
                        // pages.
                        foreach (string fichero in lstFicherosTemp)
                        {
                            PdfReader reader1 = new PdfReader(fichero);

                            pageS1 = copy.GetImportedPage(reader1, 1);

                            copy.AddPage(pageS1);

                            // Finds the last file by position. This works because every temp path
                            // in the list is distinct.
                            if (lstFicherosTemp.IndexOf(fichero) == (lstFicherosTemp.Count - 1))
                            {
                                PdfImportedPage pageS2 = copy.GetImportedPage(reader1, 2);
                                copy.AddPage(pageS2);
                            }
                            reader1.Close();
                        }

                        copy.SetPdfVersion(PdfWriter.PdfVersion17);
                        copy.FreeReader(readerAux);
                        document.Close();
                    }
                }
            }

            readerAux.Close();

            // The template at pathTemp is consumed: it is deleted after the merge, so callers must
            // pass a file this method may remove.
            PdfHelper.DeleteFile(pathTemp);
        }

        /// <summary>
        /// Returns the path from the chosen generator, passing ruta and cultureCode through
        /// unchanged. Contract code 540 is checked first, so such a worker gets the
        /// JubiladosParciales certificate whatever the company regime. Next come the SEA regime,
        /// then Mar, then the general certificate.
        /// </summary>
        public string GenerarSolicitudPrestacionIncapacidadTemporal(CertificadoEmpresaDto datos, string ruta, string cultureCode = null)
        {
            string targeTemporal = ruta;

            if (datos.Trabajador != null)
            {
                if (datos.Trabajador.CodigoContrato.HasValue)
                {
                    if (datos.Trabajador.CodigoContrato.Value == 540)
                    {
                        return this.GetCertificadoIncapacidadTemporalJubiladosParciales(datos, targeTemporal, cultureCode);
                    }
                }
            }

            // A null Empresa skips both regime checks and falls through to the general
            // certificate.
            if (datos.Empresa != null && datos.Empresa.Regimen.Value == RegimenEnum.REGIMEN_EDIFICACION_OBRAS_ESPECTACULOS)
            {
                return this.GetCertificadoIncapacidadTemporalSEA(datos, targeTemporal, cultureCode);
            }
            else if (datos.Empresa != null && datos.Empresa.Regimen.Value == RegimenEnum.Mar)
            {
                return this.GetCertificadoIncapacidadTemporalISM(datos, targeTemporal, cultureCode);
            }
            else
            {
                return GetCertificadoIncapacidadTemporal(datos, targeTemporal, cultureCode);
            }
        }
    }
}
