/*
 * Fills two fillable PDF certificate templates, stored as embedded resources, with representative,
 * company, worker and contribution-base data from a CertificadoEmpresaDto, and returns the output
 * path the caller passed in. Each method follows the same sequence. It copies its template to a
 * temporary file through PdfHelper and opens that copy with an iTextSharp PdfReader. A PdfStamper
 * then writes to the output path while the method sets AcroForm fields and, when the company has
 * one, adds the signature image. After the stamper's using block ends, the method closes the
 * reader and deletes the temporary copy. Both methods set the static
 * PdfReader.AllowOpenWithFullPermissions flag, which is shared by the whole process.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using iTextSharp.text.pdf;
using System.Linq;
using System.IO;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
    public partial class CertificadoEmpresaService : ICertificadoEmpresaService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {

        #region CE Incapacidad Temporal SEA
        /// <summary>
        /// Preconditions: datos.Representante, datos.Empresa and datos.Trabajador must be non-null,
        /// and datos.Fecha must have a value, because the signature block reads Fecha.Value and
        /// would throw otherwise. Any existing file at ficheroSalida is overwritten, and the same
        /// path is returned unchanged.
        /// </summary>
        private string GetCertificadoIncapacidadTemporalSEA(CertificadoEmpresaDto datos, string ficheroSalida)
        {
            string nuevoFichero = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Incapacidad_Temporal_SEA.pdf");
            // The flag is static, so it stays true for every PdfReader opened afterwards anywhere
            // in the process, not only for this template.
            iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;
            iTextSharp.text.pdf.PdfReader resultadoExcel = new PdfReader(nuevoFichero);
            using (PdfStamper stamper = new PdfStamper(resultadoExcel,
                       new FileStream(ficheroSalida, FileMode.Create)))
            {
                AcroFields fields = stamper.AcroFields;

                #region Apartado 1

                // The representative fields use explicit null checks, so a null name, NIF/CIF or
                // position is written as an empty string.
                fields.SetField("OET_NombreRepEmpresa", datos.Representante.NombreCompleto != null ? datos.Representante.NombreCompleto : string.Empty);
                fields.SetField("OEV_NumIdentRepEmpresa", datos.Representante.NifCif != null ? datos.Representante.NifCif : string.Empty);
                fields.SetField("OET_CargoRepEmpresa", datos.Representante.Cargo != null ? datos.Representante.Cargo : string.Empty);

                fields.SetField("OET_1_Nombre", datos.Empresa.Nombre.Safe());
                fields.SetField("OET_1.2_CCC", datos.Empresa.CCC.Safe());
                fields.SetField("OET_1_Domicilio", datos.Empresa.DomicilioNombre.Safe());
                fields.SetField("LET_1_Numero", datos.Empresa.DomicilioNumero.Safe());
                fields.SetField("LET_1_Bloque", datos.Empresa.DomicilioBloque.Safe());
                fields.SetField("LET_1_Escalera", datos.Empresa.DomicilioEscalera.Safe());
                fields.SetField("LET_1_Piso", datos.Empresa.DomicilioPiso.Safe());
                fields.SetField("LET_1_Puerta", datos.Empresa.DomicilioPuerta.Safe());
                fields.SetField("OET_1_CodPostal", datos.Empresa.CodigoPostal.Safe());
                fields.SetField("OET_1_Localidad", datos.Empresa.Localidad.Safe());
                fields.SetField("OET_1_Provincia", datos.Empresa.Provincia.Safe());
                fields.SetField("LET_1_Telefono", datos.Empresa.DomicilioTelefono.Safe());
                #endregion Apartado 1

                #region Apartado 2

                fields.SetField("OET_2_Nombre", datos.Trabajador.NombreCompleto.Safe());
                fields.SetField("OEV_2.2_NAF", datos.Trabajador.NAF.Safe());
                fields.SetField("OEV_2_NumIdent", datos.Trabajador.NIF.Safe());
                // Job title and category share the single profession field, joined by a space;
                // this form has no separate category field.
                fields.SetField("OET_2_Profesion", datos.Trabajador.PuestroTrabajo.Safe() + " " + datos.Trabajador.Categoria.Safe());
                fields.SetField("OET_2_GrupoCotizacion", datos.Trabajador.GrupoCotizacion.HasValue ? datos.Trabajador.GrupoCotizacion.Value.ToString() : string.Empty);
                fields.SetField("OET_2_FechaAlta", datos.Trabajador.FechaAlta.HasValue ? datos.Trabajador.FechaAlta.Value.ToString("dd/MM/yyyy") : string.Empty);
                // The same FechaBaja value fills both the baja date field and the extinción date
                // field.
                fields.SetField("LET_2_FechaBaja", datos.Trabajador.FechaBaja.HasValue ? datos.Trabajador.FechaBaja.Value.ToString("dd/MM/yyyy") : string.Empty);
                fields.SetField("LET_2_FechaExtincion", datos.Trabajador.FechaBaja.HasValue ? datos.Trabajador.FechaBaja.Value.ToString("dd/MM/yyyy") : string.Empty);

                fields.SetField("OET_2_TipoContrato", datos.Trabajador.ModalidadContrato.Safe());
                fields.SetField("LET_2_CausaFinContrato", datos.Trabajador.DescripcionCausaSituacionDesempleo.Safe());
                // The vacation fields in this section are always left blank; vacation data is
                // written to row 8 of section 3 instead.
                fields.SetField("OEC_2_Vacaciones", "");
                fields.SetField("LET_2_NumDias", "");
                fields.SetField("LET_2_FechaDesde", "");
                fields.SetField("LET_2_FechaHasta", "");
                fields.SetField("OET_2_FechaBajaMedica", datos.Trabajador.FechaBajaMedica.HasValue ? datos.Trabajador.FechaBajaMedica.Value.ToString("dd/MM/yyyy") : string.Empty);

                // Each checkbox receives its caption text when its condition holds and "NO"
                // otherwise, so the box is ticked only if the text matches the export value the
                // template defines for it.
                string NO = "NO";

                fields.SetField("ConInd", (datos.Trabajador.TipoContrato == TipoContratoEnum.Indefinido) ? "Contrato indefinido" : NO);
                fields.SetField("ConDD", (datos.Trabajador.TipoContrato == TipoContratoEnum.Temporal) ? "Contrato de duración determinada" : NO);
                // Each cotización box tests its own TipoCotizacionTrabajador. A worker on any other
                // type leaves both unticked.
                fields.SetField("CotM", (datos.Trabajador.TipoCotizacionTrabajador == TipoCotizacionTrabajadorEnum.CotizacionMensual) ? "Cotización mensual" : NO);
                fields.SetField("CotJR", (datos.Trabajador.TipoCotizacionTrabajador == TipoCotizacionTrabajadorEnum.CotizacionPorJornadasReales) ? "Cotización por jornadas reales" : NO);
                // The value is non-nullable, so it is always written, including "0". "n0" adds
                // current-culture group separators, for example 1234 becomes "1.234" under Spanish
                // culture.
                fields.SetField("NumJR", datos.Trabajador.NumeroJornadasRealesMesAnterior.ToString("n0"));
                #endregion Apartado 2

                #region Apartado 3
                // With a null list, the rows, the vacation row and the totals are all left blank.
                // An empty list still writes the vacation row, and the totals when the vacation
                // values are positive.
                if (datos.Trabajador.LineasBaseCotizacionAntesDeLaFechaBaja != null)
                {
                    decimal totalDias = 0;
                    decimal totalBCC = 0;
                    decimal totalBCP = 0;

                    int linea = 1;

                    // Rows are filled newest period first. A line with a null period sorts last
                    // and throws at PeriodoBaseCotizacion.Value when it is reached, so every
                    // processed line needs a period.
                    foreach (var linia in datos.Trabajador.LineasBaseCotizacionAntesDeLaFechaBaja.OrderByDescending(x => x.PeriodoBaseCotizacion))
                    {
                        // Field names are built from the row number: row 1 gives "LET_3.1_Anio",
                        // "LET_3.1_Mes" and so on.
                        var year = "LET_3." + linea + "_Anio";
                        var month = "LET_3." + linea + "_Mes";
                        var numDias = "LET_3." + linea + "_NumDias";
                        var bcc = "LET_3." + linea + "_BaseContingencias";
                        // The template's BaseATEP column is filled from BaseDesempleo.
                        var bdpse = "LET_3." + linea + "_BaseATEP";

                        fields.SetField(year, linia.PeriodoBaseCotizacion.Value.Year.ToString());
                        fields.SetField(month, linia.PeriodoBaseCotizacion.Value.Month.ToString());
                        fields.SetField(numDias, linia.Dias.HasValue ? linia.Dias.Value.ToString("n0") : string.Empty);
                        fields.SetField(bcc, linia.BCC.HasValue ? linia.BCC.Value.ToString("n2") : string.Empty);
                        fields.SetField(bdpse, linia.BaseDesempleo.HasValue ? linia.BaseDesempleo.Value.ToString("n2") : string.Empty);

                        // Each statement adds the value once to the running total; a missing value
                        // counts as 0.
                        totalDias = totalDias += linia.Dias.HasValue ? linia.Dias.Value : 0;
                        totalBCC = totalBCC += linia.BCC.HasValue ? linia.BCC.Value : 0;
                        totalBCP = totalBCP += linia.BaseDesempleo.HasValue ? linia.BaseDesempleo.Value : 0;

                        linea++;

                        // linea is incremented before this check, so the loop stops after row 7,
                        // leaving row 8 for vacations. With 10 lines, only the newest 7 are shown
                        // and summed; the older 3 appear nowhere, not even in the totals.
                        if (linea == 8) break;
                    }

                    // These use plain ToString() with no format, unlike the "n0"/"n2" rows above.
                    // 12.5m prints as "12,5" under Spanish culture, not "12,50". The null
                    // fallbacks are fixed literals with a comma separator, whatever the current
                    // culture.
                    fields.SetField("LET_3.8_NumDias_Vacaciones", datos.Trabajador.VacacionesDias.HasValue ? datos.Trabajador.VacacionesDias.Value.ToString() : "0");
                    fields.SetField("LET_3.8_BaseContingencias_Vacaciones", datos.Trabajador.VacacionesBCC.HasValue ? datos.Trabajador.VacacionesBCC.Value.ToString() : "0,00");
                    fields.SetField("LET_3.8_BaseATEP_Vacaciones", datos.Trabajador.VacacionesBCP.HasValue ? datos.Trabajador.VacacionesBCP.Value.ToString() : "0,00");
                    // The totals include the vacation row as well as rows 1 to 7.
                    totalDias += datos.Trabajador.VacacionesDias.Safe();
                    totalBCC += datos.Trabajador.VacacionesBCC.Safe();
                    totalBCP += datos.Trabajador.VacacionesBCP.Safe();

                    // A total is left blank when it is zero or negative. Days use format "0",
                    // which has no grouping: rows of 30 and 31 days plus 2 vacation days give
                    // "63". The base totals pass through Redondear before "n2" formatting.
                    fields.SetField("LET_3_TotalNumDias", totalDias > 0 ? totalDias.ToString("0") : string.Empty);
                    fields.SetField("LET_3_TotalBaseContingencias", totalBCC > 0 ? totalBCC.Redondear().ToString("n2") : string.Empty);
                    fields.SetField("LET_3_TotalBaseATEP", totalBCP > 0 ? totalBCP.Redondear().ToString("n2") : string.Empty);
                }
                #endregion Apartado 3

                #region Firma
                fields.SetField("OET_Ciudad", datos.Empresa.Localidad.Safe());
                // "dd" gives the two-digit day, "MMMM" the full month name in the current culture,
                // and "yy" the two-digit year, so 2024 is written as "24".
                fields.SetField("OET_Dia", datos.Fecha.Value.ToString("dd"));
                fields.SetField("OLT_Mes", datos.Fecha.Value.ToString("MMMM"));
                fields.SetField("OET_3_Anio", datos.Fecha.Value.ToString("yy"));
                // The signature image is placed on the "Firma_af_image" field only when the
                // company has a Firma; otherwise that field stays empty.
                if (datos.Empresa.Firma != null)
                    PdfHelper.AddImage(stamper, fields, "Firma_af_image", datos.Empresa.Firma.Data);
                #endregion Firma

                // With flattening off, the output keeps its form fields editable.
                stamper.FormFlattening = false;
            }
            // The reader is closed only after the stamper's using block has finished writing the
            // output. The temporary template copy is then deleted, and only ficheroSalida remains.
            resultadoExcel.Close();
            PdfHelper.DeleteFile(nuevoFichero);
            return ficheroSalida;
        }
        #endregion CE Incapacidad Temporal SEA

        #region CE Jubilados Parciales

        /// <summary>
        /// Builds the partial-retirement variant with the same template, stamp, sign and clean-up
        /// sequence and the same preconditions on datos. This variant splits the worker name and
        /// adds the worker address, part-time percentage and medical-leave report data. Section 3
        /// comes from LineasBaseCotizacion, with observations and without the vacation row or
        /// totals.
        /// </summary>
        private string GetCertificadoIncapacidadTemporalJubiladosParciales(CertificadoEmpresaDto datos, string ficheroSalida)
        {
            // The template copy is created before the reader opens it; the copy is deleted at the
            // end of the method.
            string nuevoFichero = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Incapacidad_Temporal_Jubilados_Parciales.pdf");
            iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;
            iTextSharp.text.pdf.PdfReader resultadoExcel = new PdfReader(nuevoFichero);
            using (PdfStamper stamper = new PdfStamper(resultadoExcel,
                       new FileStream(ficheroSalida, FileMode.Create)))
            {
                AcroFields fields = stamper.AcroFields;

                #region Apartado 1

                fields.SetField("OET_NombreRepEmpresa", datos.Representante.NombreCompleto != null ? datos.Representante.NombreCompleto : string.Empty);
                fields.SetField("OEV_NumIdentRepEmpresa", datos.Representante.NifCif != null ? datos.Representante.NifCif : string.Empty);
                fields.SetField("OET_CargoRepEmpresa", datos.Representante.Cargo != null ? datos.Representante.Cargo : string.Empty);

                fields.SetField("OET_1_Nombre", datos.Empresa.Nombre.Safe());
                fields.SetField("OET_1.2_CCC", datos.Empresa.CCC.Safe());
                fields.SetField("OET_1_Domicilio", datos.Empresa.DomicilioNombre.Safe());
                fields.SetField("LET_1_Numero", datos.Empresa.DomicilioNumero.Safe());
                fields.SetField("LET_1_Bloque", datos.Empresa.DomicilioBloque.Safe());
                fields.SetField("LET_1_Escalera", datos.Empresa.DomicilioEscalera.Safe());
                fields.SetField("LET_1_Piso", datos.Empresa.DomicilioPiso.Safe());
                fields.SetField("LET_1_Puerta", datos.Empresa.DomicilioPuerta.Safe());
                fields.SetField("OET_1_CodPostal", datos.Empresa.CodigoPostal.Safe());
                fields.SetField("OET_1_Localidad", datos.Empresa.Localidad.Safe());
                fields.SetField("OET_1_Provincia", datos.Empresa.Provincia.Safe());
                fields.SetField("LET_1_Telefono", datos.Empresa.DomicilioTelefono.Safe());
                #endregion Apartado 1

                #region Apartado 2

                fields.SetField("OET_2_Nombre", datos.Trabajador.Nombre.Safe());
                // The template's OET_2_Apellido2 field receives Apellido1, and OET_2_Apellido
                // receives Apellido2.
                fields.SetField("OET_2_Apellido2", datos.Trabajador.Apellido1.Safe());
                fields.SetField("OET_2_Apellido", datos.Trabajador.Apellido2.Safe());
                fields.SetField("OEV_2_NumIdent", datos.Trabajador.NIF.Safe());

                fields.SetField("OET_2_Domicilio", datos.Trabajador.DomicilioNombre.Safe());
                fields.SetField("LET_2_Numero", datos.Trabajador.DomicilioNumero.Safe());
                fields.SetField("LET_2_Bloque", datos.Trabajador.DomicilioBloque.Safe());
                fields.SetField("LET_2_Escalera", datos.Trabajador.DomicilioEscalera.Safe());
                fields.SetField("LET_2_Piso", datos.Trabajador.DomicilioPiso.Safe());
                fields.SetField("LET_2_Puerta", datos.Trabajador.DomicilioPuerta.Safe());
                fields.SetField("OET_2_CodPostal", datos.Trabajador.CodigoPostal.Safe());
                fields.SetField("OET_2_Localidad", datos.Trabajador.Localidad.Safe());
                fields.SetField("OET_2_Provincia", datos.Trabajador.Provincia.Safe());

                fields.SetField("OEV_2.2_NAF", datos.Trabajador.NAF.Safe());
                fields.SetField("OET_2_GrupoCotizacion", datos.Trabajador.GrupoCotizacion.HasValue ? datos.Trabajador.GrupoCotizacion.Value.ToString() : string.Empty);
                fields.SetField("OET_2_Profesion", datos.Trabajador.PuestroTrabajo.Safe());
                fields.SetField("OET_2_Categoria", datos.Trabajador.Categoria.Safe());
                // The retirement date field is always written blank.
                fields.SetField("FecJub", "");
                fields.SetField("OET_2_TipoContrato", datos.Trabajador.ModalidadContrato.Safe());
                // The stored value is divided by 1000, rounded with Redondear and formatted "n2":
                // 500 becomes 0.5 and is shown as "0,50" under Spanish culture. A null or zero
                // value leaves the field blank.
                fields.SetField("CompParcialTiempo", datos.Trabajador.PorcentajeTiempoParcial.HasValue && datos.Trabajador.PorcentajeTiempoParcial.Value != 0 ? (datos.Trabajador.PorcentajeTiempoParcial.Value / 1000).Redondear().ToString("n2") : string.Empty);
                fields.SetField("OET_2_FechaBajaMedica", datos.Trabajador.FechaBajaMedica.HasValue ? datos.Trabajador.FechaBajaMedica.Value.ToString("dd/MM/yyyy") : string.Empty);
                fields.SetField("LET_2_NumParte", datos.Trabajador.NumParte.HasValue ? datos.Trabajador.NumParte.Value.ToString() : string.Empty);
                fields.SetField("LET_2_FechaParte", datos.Trabajador.FechaParte.HasValue ? datos.Trabajador.FechaParte.Value.ToString("dd/MM/yyyy") : string.Empty);
                #endregion Apartado 2

                #region Apartado 3
                // A null list leaves section 3 blank; no totals are computed in this form.
                if (datos.Trabajador.LineasBaseCotizacion != null)
                {
                    int linea = 1;

                    foreach (var linia in datos.Trabajador.LineasBaseCotizacion.OrderByDescending(x => x.PeriodoBaseCotizacion))
                    {
                        string year = "";
                        string month = "";
                        string numDias = "";
                        string bcc = "";
                        string bdpse = "";
                        string obse = "";

                        // Row 1's data fields use the "OET_" prefix while its Observaciones field
                        // keeps "LET_"; rows 2 and 3 use "LET_" throughout, for example
                        // "LET_2.2_Anio".
                        if (linea == 1)
                        {
                            year = "OET_2." + linea.ToString() + "_Anio";
                            month = "OET_2." + linea.ToString() + "_Mes";
                            numDias = "OET_2." + linea.ToString() + "_NumDias";
                            bcc = "OET_2." + linea.ToString() + "_BaseContingencias";
                            bdpse = "OET_2." + linea.ToString() + "_BaseATEP";
                            obse = "LET_2." + linea.ToString() + "_Observaciones";
                        }
                        else
                        {
                            year = "LET_2." + linea.ToString() + "_Anio";
                            month = "LET_2." + linea.ToString() + "_Mes";
                            numDias = "LET_2." + linea.ToString() + "_NumDias";
                            bcc = "LET_2." + linea.ToString() + "_BaseContingencias";
                            bdpse = "LET_2." + linea.ToString() + "_BaseATEP";
                            obse = "LET_2." + linea.ToString() + "_Observaciones";
                        }
                        // As in the other form, lines sort newest first, and a line with a null
                        // period throws here.
                        fields.SetField(year, linia.PeriodoBaseCotizacion.Value.Year.ToString());
                        fields.SetField(month, linia.PeriodoBaseCotizacion.Value.Month.ToString());
                        fields.SetField(numDias, linia.Dias.HasValue ? linia.Dias.Value.ToString("n0") : string.Empty);
                        fields.SetField(bcc, linia.BCC.HasValue ? linia.BCC.Value.ToString("n2") : string.Empty);
                        // The BaseATEP field again takes BaseDesempleo.
                        fields.SetField(bdpse, linia.BaseDesempleo.HasValue ? linia.BaseDesempleo.Value.ToString("n2") : string.Empty);
                        fields.SetField(obse, linia.Observaciones.Safe());

                        linea++;
                        // Without a part-time contract, only the newest line is written. With one,
                        // the loop stops when linea reaches 4, so five lines give rows 1 to 3 with
                        // the newest three.
                        if (!datos.Trabajador.TiempoParcialContrato || linea == 4) break;
                    }
                }
                #endregion Apartado 3

                #region Firma
                // The signature block is the same as in the SEA form and also needs datos.Fecha to
                // have a value.
                fields.SetField("OET_Ciudad", datos.Empresa.Localidad.Safe());
                fields.SetField("OET_Dia", datos.Fecha.Value.ToString("dd"));
                fields.SetField("OLT_Mes", datos.Fecha.Value.ToString("MMMM"));
                fields.SetField("OET_3_Anio", datos.Fecha.Value.ToString("yy"));
                if (datos.Empresa.Firma != null)
                    PdfHelper.AddImage(stamper, fields, "Firma_af_image", datos.Empresa.Firma.Data);
                #endregion Firma

                // Flattening stays off, so the output fields remain editable.
                stamper.FormFlattening = false;
            }
            // The reader is closed after the stamper is disposed, then the temporary copy is
            // removed and the output path returned.
            resultadoExcel.Close();
            PdfHelper.DeleteFile(nuevoFichero);
            return ficheroSalida;
        }
        #endregion
    }
}
