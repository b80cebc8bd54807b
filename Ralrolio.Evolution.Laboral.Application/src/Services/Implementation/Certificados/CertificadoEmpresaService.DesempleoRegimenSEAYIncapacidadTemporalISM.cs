/*
 * Fills the AcroForm fields of PDF certificate templates with company, representative and worker
 * data from a CertificadoEmpresaDto, and writes each filled form to a new output file.
 * GenerarSolicitudPrestacionIncapacidadTemporal chooses among four generators by contract code and
 * company regime; the ISM generator is defined here. Both generators in this file run the same
 * sequence: open a PdfReader on a temporary template, stamp into the output file, set fields,
 * optionally place the company signature image, dispose the stamper, close the reader and delete
 * the temporary template. Contribution lines are sorted newest first, written into numbered row
 * fields up to a per-form limit, and summed with vacation amounts into total fields.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using iTextSharp.text.pdf;
using System;
using System.Linq;
using System.IO;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
    public partial class CertificadoEmpresaService : ICertificadoEmpresaService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {

        /// <summary>
        /// Fills the unemployment-benefit form from the template at pathTemp and writes it to
        /// ficheroSalida. The method takes ownership of pathTemp and deletes it at the end, so the
        /// caller must not reuse that file. datos.Fecha must have a value, and Representante,
        /// Empresa and Trabajador must be set, because they are dereferenced without checks.
        /// </summary>
        private static void GenerarSolicitudPrestacionDesempleoRegimenSEA(CertificadoEmpresaDto datos, Int32 year, String ficheroSalida, String pathTemp)
        {
            // This is a static iTextSharp flag, so it applies to every PdfReader in the process
            // and not only to this one. It lets the reader open a template that carries owner
            // restrictions so that its fields can still be filled.
            PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader reader = new PdfReader(pathTemp);
            // FileMode.Create overwrites any existing file at ficheroSalida. Disposing the stamper
            // at the end of the using block writes the filled document to this stream and closes
            // it.
            using (PdfStamper stamper = new PdfStamper(reader, new FileStream(ficheroSalida, FileMode.Create)))
            {
                AcroFields pdfFormFields = stamper.AcroFields;

                // composición dinámica del certificado

                pdfFormFields.SetField("d.dña", datos.Representante.NombreCompleto.Safe());
                pdfFormFields.SetField("cargo", datos.Representante.Cargo.Safe());
                pdfFormFields.SetField("nombre.razonsocial", datos.Empresa.Nombre.Safe());
                pdfFormFields.SetField("CCC", datos.Empresa.CCC.Safe());
                pdfFormFields.SetField("domsocial", datos.Empresa.DomicilioCentroFormattted.Safe());
                pdfFormFields.SetField("localidad", datos.Empresa.Localidad.Safe());
                pdfFormFields.SetField("CP", datos.Empresa.CodigoPostal.Safe());
                pdfFormFields.SetField("provincia", datos.Empresa.Provincia.Safe());
                pdfFormFields.SetField("CNAE", datos.Empresa.CodigoCNAE.Safe());
                pdfFormFields.SetField("denominacionCNAE", datos.Empresa.DescripcionCNAE.Safe());
                // The separate work-centre address fields are filled only when the centre address
                // differs from the company address, or the company locality differs from the
                // centre locality. Otherwise they keep whatever the template holds.
                if (datos.Empresa.DomicilioCentroFormattted != datos.Empresa.DomicilioEmpresaFormatted || datos.Empresa.Localidad != datos.Empresa.LocalidadCentro)
                {
                    pdfFormFields.SetField("dom.localidadcentro", datos.Empresa.DomicilioIfEsDistintoPrincipal);
                    pdfFormFields.SetField("dom.localidadcentro2", datos.Empresa.LocalidadIfEsDistintoPrincipal);
                }
                pdfFormFields.SetField("nombreapellidos", datos.Trabajador.NombreCompleto.Safe());
                pdfFormFields.SetField("DNI", datos.Trabajador.NIF.Safe());
                pdfFormFields.SetField("NASS", datos.Trabajador.NAF.Safe());
                pdfFormFields.SetField("contrato", datos.Trabajador.CodigoContrato != null ? datos.Trabajador.CodigoContrato.Value.ToString().Safe() : String.Empty);
                pdfFormFields.SetField("duracion", datos.Trabajador.DuracionContrato.Safe());
                pdfFormFields.SetField("categoriaprofesional", datos.Trabajador.CodigoCNO.Safe());
                pdfFormFields.SetField("categoriaprofesional", datos.Trabajador.Categoria.Safe());
                // All three calls above target "categoriaprofesional", and each SetField replaces
                // the previous value. The field therefore ends up with the CNO code, or empty when
                // CodigoCNO is null.
                pdfFormFields.SetField("categoriaprofesional", datos.Trabajador.CodigoCNO != null ? datos.Trabajador.CodigoCNO.Codigo.Safe() : String.Empty);
                pdfFormFields.SetField("denominacioncategoria", datos.Trabajador.CodigoCNO != null ? datos.Trabajador.CodigoCNO.Descripcion.Safe() : String.Empty);
                pdfFormFields.SetField("cargopublico", datos.Trabajador.CodigoCargoPublicoSindical.Safe());
                // Nullable decimals are rounded with Redondear and shown with "n2", which means
                // two decimals using the current culture's separators. A null value leaves the
                // field empty.
                pdfFormFields.SetField("dedicacion", datos.Trabajador.DedicacionCargoPublicoSindical != null ? datos.Trabajador.DedicacionCargoPublicoSindical.Value.Redondear().ToString("n2") : String.Empty);
                pdfFormFields.SetField("fechaalta", datos.Trabajador.FechaAlta != null ? datos.Trabajador.FechaAlta.Value.ToString("dd/MM/yyyy") : String.Empty);
                pdfFormFields.SetField("suspension", datos.Trabajador.CodigoCausaSuspension.Safe());
                pdfFormFields.SetField("causasuspension2", datos.Trabajador.DescripcionCausaSituacionDesempleo.Safe());
                pdfFormFields.SetField("fechasuspension", datos.Trabajador.FechaSuspension != null ? datos.Trabajador.FechaSuspension.Value.ToString("dd/MM/yyyy") : String.Empty);
                pdfFormFields.SetField("fechafinsuspension", datos.Trabajador.FechaFinSuspension != null ? datos.Trabajador.FechaFinSuspension.Value.ToString("dd/MM/yyyy") : String.Empty);
                // The year of FechaSuspension is appended after a slash only when both an ERE
                // number and a suspension date exist. For example, ERE number 45 with a suspension
                // date gives "45/" followed by that date's four-digit year. With either value
                // missing, only the number is written, and it may be empty.
                pdfFormFields.SetField("numeroERE", datos.Trabajador.NumeroERE.Safe() + (string.IsNullOrEmpty(datos.Trabajador.NumeroERE.Safe()) || !datos.Trabajador.FechaSuspension.HasValue ? String.Empty : "/" + datos.Trabajador.FechaSuspension.Value.Year.ToString()));
                pdfFormFields.SetField("redjornadaERE", datos.Trabajador.ReduccionJornadaERE != null ? datos.Trabajador.ReduccionJornadaERE.Value.Redondear().ToString("n2") : String.Empty);
                pdfFormFields.SetField("redjornadacuidadohijos", datos.Trabajador.ReduccionJornadaCuidadoHijosFamilaVictima != null ? datos.Trabajador.ReduccionJornadaCuidadoHijosFamilaVictima.Value.Redondear().ToString("n2") : String.Empty);
                pdfFormFields.SetField("diastramitacion", datos.Trabajador.SalarioTramitacionDias != null ? datos.Trabajador.SalarioTramitacionDias.Value.ToString() : String.Empty);
                pdfFormFields.SetField("desde", datos.Trabajador.SalarioTramitacionFechaDesde != null ? datos.Trabajador.SalarioTramitacionFechaDesde.Value.ToString("dd/MM/yyyy") : String.Empty);
                pdfFormFields.SetField("hasta", datos.Trabajador.SalarioTramitacionFechaHasta != null ? datos.Trabajador.SalarioTramitacionFechaHasta.Value.ToString("dd/MM/yyyy") : String.Empty);

                // The whole contribution table is skipped when LineasBaseCotizacion is null, and
                // so are the vacation row and the totals.
                if (datos.Trabajador.LineasBaseCotizacion != null)
                {
                    decimal totalDias = 0;
                    decimal totalBaseCotizacion = 0;
                    Int32 cnt = 0;
                    // The form has eight line rows, indexed 0 to 7. Field names are a column digit
                    // followed by the row digit, so the template must contain fields named in that
                    // pattern.
                    Int32 maxlin = 8;
                    // Descending order puts the most recent periods first, so when there are more
                    // than eight lines only the newest eight are printed and summed. Every line
                    // needs a PeriodoBaseCotizacion value, because .Value is read below.
                    foreach (var item in datos.Trabajador.LineasBaseCotizacion.OrderByDescending(x => x.PeriodoBaseCotizacion))
                    {
                        // Columns are 1 year, 2 month, 3 contribution group, 4 days (non-laboral),
                        // 5 days (laboral) and 6 base. For example, the third line (cnt = 2)
                        // writes its year into "12" and its base into "62".
                        var fieldD = "1" + cnt.ToString();
                        var fieldM = "2" + cnt.ToString();
                        var fieldG = "3" + cnt.ToString();
                        var fieldDias = "4" + cnt.ToString();
                        var fieldLaboral = "5" + cnt.ToString();
                        var fieldBase = "6" + cnt.ToString();

                        pdfFormFields.SetField(fieldD, item.PeriodoBaseCotizacion.Value.Year.ToString());
                        pdfFormFields.SetField(fieldM, item.PeriodoBaseCotizacion.Value.Month.ToString());
                        pdfFormFields.SetField(fieldG, datos.Trabajador.GrupoCotizacion.Safe().ToString());

                        // Days go to column 4 for any contribution type other than Laboral, and to
                        // column 5 for Laboral. The other days column of the row is left
                        // untouched.
                        if (datos.Trabajador.TipoCotizacionTrabajador != TipoCotizacionTrabajadorEnum.Laboral)
                            pdfFormFields.SetField(fieldDias, item.Dias != null ? item.Dias.Value.Truncate().ToString() : String.Empty);
                        else
                            pdfFormFields.SetField(fieldLaboral, item.Dias != null ? item.Dias.Value.Truncate().ToString() : String.Empty);

                        pdfFormFields.SetField(fieldBase, item.BaseDesempleo != null ? item.BaseDesempleo.Value.Redondear().ToString() : String.Empty);

                        // The running totals use the untruncated values. Null days or bases add
                        // zero, so a line with no days still counts toward the eight-row limit.
                        totalDias += item.Dias.HasValue ? item.Dias.Value : 0;
                        totalBaseCotizacion += item.BaseDesempleo.HasValue ? item.BaseDesempleo.Value : 0;

                        cnt++;
                        // The loop stops after eight lines (cnt 0 to 7), because row 8 holds the
                        // vacation line and row 9 holds the totals.
                        if (cnt == maxlin)
                        {
                            break;
                        }
                    }
                    // Row 8 is the vacation line: "38" is the group, "48" or "58" the days
                    // depending on contribution type, and "68" the vacation base.
                    pdfFormFields.SetField("38", datos.Trabajador.GrupoCotizacion.Safe().ToString());
                    if (datos.Trabajador.TipoCotizacionTrabajador != TipoCotizacionTrabajadorEnum.Laboral)
                        pdfFormFields.SetField("48", datos.Trabajador.VacacionesDias != null ? datos.Trabajador.VacacionesDias.Value.Truncate().ToString() : "0");
                    else
                        pdfFormFields.SetField("58", datos.Trabajador.VacacionesDias != null ? datos.Trabajador.VacacionesDias.Value.Truncate().ToString() : "0,00");

                    pdfFormFields.SetField("68", datos.Trabajador.VacacionesBCP != null ? datos.Trabajador.VacacionesBCP.Value.Redondear().ToString() : "0,00");

                    // The vacation days and base join the totals after the line loop, so the
                    // totals cover at most eight lines plus vacations.
                    totalDias += datos.Trabajador.VacacionesDias.Safe();
                    totalBaseCotizacion += datos.Trabajador.VacacionesBCP.Safe();

                    // The total days are truncated only after summing. For example, 30.5 + 30.5
                    // line days plus 2.5 vacation days give 63.5, which prints as "63".
                    if (datos.Trabajador.TipoCotizacionTrabajador != TipoCotizacionTrabajadorEnum.Laboral)
                        pdfFormFields.SetField("49", totalDias.Truncate().ToString());
                    else
                        pdfFormFields.SetField("59", totalDias.Truncate().ToString());

                    // The base total is rounded once after summing, and not per line, so it can
                    // differ slightly from the sum of the printed per-line bases.
                    pdfFormFields.SetField("69", totalBaseCotizacion.Redondear().ToString());
                }
                pdfFormFields.SetField("poblacion", datos.Empresa.Localidad != null ? datos.Empresa.Localidad : String.Empty);
                // The day is written with two digits, the month as its full name in the current
                // culture, and the year with two digits. Fecha must have a value.
                pdfFormFields.SetField("dia", datos.Fecha.Value.ToString("dd"));
                pdfFormFields.SetField("mes", datos.Fecha.Value.ToString("MMMM"));
                pdfFormFields.SetField("año", datos.Fecha.Value.ToString("yy"));
                pdfFormFields.SetField("firma", datos.Representante.NombreCompleto.Safe());

                // The signature image is placed at the "Firma_af_image" field only when the
                // company has a stored Firma. Otherwise that field is left as it is.
                if (datos.Empresa.Firma != null)
                    PdfHelper.AddImage(stamper, pdfFormFields, "Firma_af_image", datos.Empresa.Firma.Data);

                // add effect to display the form information only if you select it (using the mouse)
                stamper.FormFlattening = false;
            }
            // The reader is closed only after the stamper has been disposed, because the stamper
            // still reads template content from it while writing the output.
            reader.Close();

            PdfHelper.DeleteFile(pathTemp);
        }

        /// <summary>
        /// Entry point for the temporary-incapacity certificate; it returns the path of the
        /// generated file. The checks run in order, so a worker with contract code 540 gets the
        /// partial-retirement form even when the company regime matches one of the later cases.
        /// When Empresa is set, Regimen must have a value, because .Value is read. Any case that
        /// matches none of these checks uses the general form.
        /// </summary>
        public String GenerarSolicitudPrestacionIncapacidadTemporal(CertificadoEmpresaDto datos, String ruta)
        {
            var nombreFicheroSalida = ruta;
            if (datos.Trabajador != null && datos.Trabajador.CodigoContrato.HasValue && datos.Trabajador.CodigoContrato.Value == 540 /* Contrato parcial jubilado */)
                return GetCertificadoIncapacidadTemporalJubiladosParciales(datos, nombreFicheroSalida);
            if (datos.Empresa != null && datos.Empresa.Regimen.Value == RegimenEnum.EmpleadosHogar)
                return GetCertificadoIncapacidadTemporalSEA(datos, nombreFicheroSalida);
            if (datos.Empresa != null && datos.Empresa.Regimen.Value == RegimenEnum.MarInscripcionTemporal)
                return GetCertificadoIncapacidadTemporalISM(datos, nombreFicheroSalida);

            return GetCertificadoIncapacidadTemporal(datos, nombreFicheroSalida);
        }

        /// <summary>
        /// Builds the ISM-regime version of the temporary-incapacity certificate. Unlike the
        /// unemployment method, it extracts its own template from an embedded resource and deletes
        /// that temporary copy itself. The return value is ficheroSalida unchanged.
        /// </summary>
        private String GetCertificadoIncapacidadTemporalISM(CertificadoEmpresaDto datos, String ficheroSalida)
        {
            var pathTemp = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Incapacidad_Temporal_ISM.pdf");
            PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader reader = new PdfReader(pathTemp);
            using (PdfStamper stamper = new PdfStamper(reader, new FileStream(ficheroSalida, FileMode.Create)))
            {
                AcroFields pdfFormFields = stamper.AcroFields;

                // Representative fields use explicit null checks, so a null value becomes an empty
                // field.
                pdfFormFields.SetField("OET_NombreRepEmpresa", datos.Representante.NombreCompleto != null ? datos.Representante.NombreCompleto : String.Empty);
                pdfFormFields.SetField("OEV_NumIdentRepEmpresa", datos.Representante.NifCif != null ? datos.Representante.NifCif : String.Empty);
                pdfFormFields.SetField("OET_CargoRepEmpresa", datos.Representante.Cargo != null ? datos.Representante.Cargo : String.Empty);

                pdfFormFields.SetField("OET_1_Nombre", datos.Empresa.Nombre.Safe());
                pdfFormFields.SetField("OET_1.2_CCC", datos.Empresa.CCC.Safe());
                pdfFormFields.SetField("OET_1_Domicilio", datos.Empresa.DomicilioNombre.Safe());
                pdfFormFields.SetField("LET_1_Numero", datos.Empresa.DomicilioNumero.Safe());
                pdfFormFields.SetField("LET_1_Bloque", datos.Empresa.DomicilioBloque.Safe());
                pdfFormFields.SetField("LET_1_Escalera", datos.Empresa.DomicilioEscalera.Safe());
                pdfFormFields.SetField("LET_1_Piso", datos.Empresa.DomicilioPiso.Safe());
                pdfFormFields.SetField("LET_1_Puerta", datos.Empresa.DomicilioPuerta.Safe());
                pdfFormFields.SetField("OET_1_CodPostal", datos.Empresa.CodigoPostal.Safe());
                pdfFormFields.SetField("OET_1_Localidad", datos.Empresa.Localidad.Safe());
                pdfFormFields.SetField("OET_1_Provincia", datos.Empresa.Provincia.Safe());
                pdfFormFields.SetField("LET_1_Telefono", datos.Empresa.DomicilioTelefono.Safe());

                pdfFormFields.SetField("OET_2_Nombre", datos.Trabajador.NombreCompleto.Safe());
                pdfFormFields.SetField("OEV_2_NumIdent", datos.Trabajador.NIF.Safe());
                pdfFormFields.SetField("OET_2_Domicilio", datos.Trabajador.DomicilioNombre.Safe());
                pdfFormFields.SetField("LET_2_Numero", datos.Trabajador.DomicilioNumero.Safe());
                pdfFormFields.SetField("LET_2_Bloque", datos.Trabajador.DomicilioBloque.Safe());
                pdfFormFields.SetField("LET_2_Escalera", datos.Trabajador.DomicilioEscalera.Safe());
                pdfFormFields.SetField("LET_2_Piso", datos.Trabajador.DomicilioPiso.Safe());
                pdfFormFields.SetField("LET_2_Puerta", datos.Trabajador.DomicilioPuerta.Safe());
                pdfFormFields.SetField("OET_2_CodPostal", datos.Trabajador.CodigoPostal.Safe());
                pdfFormFields.SetField("OET_2_Localidad", datos.Trabajador.Localidad.Safe());
                pdfFormFields.SetField("OET_2_Provincia", datos.Trabajador.Provincia.Safe());
                pdfFormFields.SetField("OEV_2.2_NAF", datos.Trabajador.NAF.Safe());
                pdfFormFields.SetField("OET_2_GrupoCotizacion", datos.Trabajador.GrupoCotizacion != null ? datos.Trabajador.GrupoCotizacion.Value.ToString() : String.Empty);
                pdfFormFields.SetField("OET_2_Profesion", datos.Trabajador.PuestroTrabajo.Safe());
                pdfFormFields.SetField("OET_2_Categoria", datos.Trabajador.Categoria.Safe());
                pdfFormFields.SetField("OET_2_FechaAlta", datos.Trabajador.FechaAlta != null ? datos.Trabajador.FechaAlta.Value.ToString("dd/MM/yyyy") : String.Empty);
                // The withdrawal-date and contract-end-date fields are both filled from FechaBaja,
                // so they always show the same value.
                pdfFormFields.SetField("LET_2_FechaBaja", datos.Trabajador.FechaBaja != null ? datos.Trabajador.FechaBaja.Value.ToString("dd/MM/yyyy") : String.Empty);
                pdfFormFields.SetField("LET_2_FechaExtincion", datos.Trabajador.FechaBaja != null ? datos.Trabajador.FechaBaja.Value.ToString("dd/MM/yyyy") : String.Empty);
                pdfFormFields.SetField("OET_2_TipoContrato", datos.Trabajador.ModalidadContrato.Safe());
                pdfFormFields.SetField("LET_2_CausaFinContrato", datos.Trabajador.DescripcionCausaSituacionDesempleo.Safe());
                // The vacation fields of section 2 are explicitly set to empty strings and are not
                // filled from the worker data.
                pdfFormFields.SetField("OEC_2_Vacaciones", "");
                pdfFormFields.SetField("LET_2_NumDias", "");
                pdfFormFields.SetField("LET_2_FechaDesde", "");
                pdfFormFields.SetField("LET_2_FechaHasta", "");
                pdfFormFields.SetField("OET_2_FechaBajaMedica", datos.Trabajador.FechaBajaMedica != null ? datos.Trabajador.FechaBajaMedica.Value.ToString("dd/MM/yyyy") : String.Empty);
                pdfFormFields.SetField("LET_2_NumParte", datos.Trabajador.NumParte != null ? datos.Trabajador.NumParte.Value.ToString() : String.Empty);
                pdfFormFields.SetField("LET_2_FechaParte", datos.Trabajador.FechaParte != null ? datos.Trabajador.FechaParte.Value.ToString("dd/MM/yyyy") : String.Empty);

                // Section 2 receives at most three lines, newest first, and only for part-time
                // contracts. When TiempoParcialContrato is false, only the most recent line is
                // written.
                if (datos.Trabajador.LineasBaseCotizacion != null)
                {
                    Int32 cnt = 1;
                    foreach (var item in datos.Trabajador.LineasBaseCotizacion.OrderByDescending(x => x.PeriodoBaseCotizacion))
                    {
                        var fieldD = "";
                        var fieldM = "";
                        var fieldDias = "";
                        var fieldBCC = "";
                        var fieldBCP = "";
                        var fieldObv = "";

                        // The first row's fields use the "OET_" prefix and later rows use "LET_",
                        // while the observations field uses "LET_" on every row. For example, cnt
                        // = 1 gives "OET_2.1_Anio" and cnt = 2 gives "LET_2.2_Anio".
                        if (cnt == 1)
                        {
                            fieldD = "OET_2." + cnt.ToString() + "_Anio";
                            fieldM = "OET_2." + cnt.ToString() + "_Mes";
                            fieldDias = "OET_2." + cnt.ToString() + "_NumDias";
                            fieldBCC = "OET_2." + cnt.ToString() + "_BaseContingencias";
                            fieldBCP = "OET_2." + cnt.ToString() + "_BaseATEP";
                            fieldObv = "LET_2." + cnt.ToString() + "_Observaciones";
                        }
                        else
                        {
                            fieldD = "LET_2." + cnt.ToString() + "_Anio";
                            fieldM = "LET_2." + cnt.ToString() + "_Mes";
                            fieldDias = "LET_2." + cnt.ToString() + "_NumDias";
                            fieldBCC = "LET_2." + cnt.ToString() + "_BaseContingencias";
                            fieldBCP = "LET_2." + cnt.ToString() + "_BaseATEP";
                            fieldObv = "LET_2." + cnt.ToString() + "_Observaciones";
                        }

                        pdfFormFields.SetField(fieldD, item.PeriodoBaseCotizacion.Value.Year.ToString());
                        pdfFormFields.SetField(fieldM, item.PeriodoBaseCotizacion.Value.Month.ToString());
                        // Days use "n0" and bases use "n2", so separators follow the current
                        // culture. BaseDesempleo is written into the BaseATEP column.
                        pdfFormFields.SetField(fieldDias, item.Dias != null ? item.Dias.Value.ToString("n0") : String.Empty);
                        pdfFormFields.SetField(fieldBCC, item.BCC != null ? item.BCC.Value.ToString("n2") : String.Empty);
                        pdfFormFields.SetField(fieldBCP, item.BaseDesempleo != null ? item.BaseDesempleo.Value.ToString("n2") : String.Empty);
                        pdfFormFields.SetField(fieldObv, item.Observaciones.Safe());

                        cnt++;

                        // For part-time contracts, cnt reaches 4 after the third line, which
                        // limits section 2 to rows 1 to 3. For any other contract the loop exits
                        // after the first line.
                        if (!datos.Trabajador.TiempoParcialContrato || cnt == 4)
                        {
                            break;
                        }
                    }
                }
                // Section 3 is filled only when the pre-withdrawal lines exist and FechaBaja is
                // set. Otherwise the vacation row and the totals stay blank.
                if (datos.Trabajador.LineasBaseCotizacionAntesDeLaFechaBaja != null && datos.Trabajador.FechaBaja != null)
                {
                    decimal totalDIas = 0;
                    decimal totalBCC = 0;
                    decimal totalBaseDesempleo = 0;

                    Int32 cnt = 1;
                    foreach (var item in datos.Trabajador.LineasBaseCotizacionAntesDeLaFechaBaja.OrderByDescending(x => x.PeriodoBaseCotizacion))
                    {
                        var fieldD = "LET_3." + cnt + "_Anio";
                        var fieldM = "LET_3." + cnt + "_Mes";
                        var fieldDias = "LET_3." + cnt + "_NumDias";
                        var fieldBCC = "LET_3." + cnt + "_BaseContingencias";
                        var fieldBCP = "LET_3." + cnt + "_BaseATEP";

                        pdfFormFields.SetField(fieldD, item.PeriodoBaseCotizacion.Value.Year.ToString());
                        pdfFormFields.SetField(fieldM, item.PeriodoBaseCotizacion.Value.Month.ToString());
                        pdfFormFields.SetField(fieldDias, item.Dias != null ? item.Dias.Value.ToString("n0") : String.Empty);
                        pdfFormFields.SetField(fieldBCC, item.BCC != null ? item.BCC.Value.ToString("n2") : String.Empty);
                        pdfFormFields.SetField(fieldBCP, item.BaseDesempleo != null ? item.BaseDesempleo.Value.ToString("n2") : String.Empty);

                        totalDIas += item.Dias.HasValue ? item.Dias.Value : 0;
                        totalBCC += item.BCC.HasValue ? item.BCC.Value : 0;
                        totalBaseDesempleo += item.BaseDesempleo.HasValue ? item.BaseDesempleo.Value : 0;

                        cnt++;
                        // cnt starts at 1, so the loop writes at most seven lines, into rows
                        // LET_3.1 to LET_3.7. Row 8 is reserved for vacations.
                        if (cnt == 8)
                        {
                            break;
                        }
                    }
                    // The vacation values are written with plain ToString and no format pattern.
                    // Missing values fall back to the literal defaults shown.
                    pdfFormFields.SetField("LET_3.8_NumDias_Vacaciones", datos.Trabajador.VacacionesDias != null ? datos.Trabajador.VacacionesDias.Value.ToString() : "0");
                    pdfFormFields.SetField("LET_3.8_BaseContingencias_Vacaciones", datos.Trabajador.VacacionesBCC != null ? datos.Trabajador.VacacionesBCC.Value.ToString() : "0,00");
                    pdfFormFields.SetField("LET_3.8_BaseATEP_Vacaciones", datos.Trabajador.VacacionesBCP != null ? datos.Trabajador.VacacionesBCP.Value.ToString() : "0,00");

                    // The vacation values are added after the loop, so each total covers up to
                    // seven lines plus vacations.
                    totalDIas += datos.Trabajador.VacacionesDias.Safe();
                    totalBCC += datos.Trabajador.VacacionesBCC.Safe();
                    totalBaseDesempleo += datos.Trabajador.VacacionesBCP.Safe();

                    // A total is printed only when it is positive. A zero total leaves the field
                    // empty, which is different from the vacation row, where zero defaults are
                    // written. Days are formatted with "0", which rounds to a whole number instead
                    // of truncating, and the two base totals are rounded with Redondear.
                    pdfFormFields.SetField("LET_3_TotalNumDias", totalDIas > 0 ? totalDIas.ToString("0") : String.Empty);
                    pdfFormFields.SetField("LET_3_TotalBaseContingencias", totalBCC > 0 ? totalBCC.Redondear().ToString("n2") : String.Empty);
                    pdfFormFields.SetField("LET_3_TotalBaseATEP", totalBaseDesempleo > 0 ? totalBaseDesempleo.Redondear().ToString("n2") : String.Empty);
                }
                // The signing place is the company locality, and the date parts come from
                // datos.Fecha, which must have a value.
                pdfFormFields.SetField("OET_Ciudad", datos.Empresa.Localidad.Safe());
                pdfFormFields.SetField("OET_Dia", datos.Fecha.Value.ToString("dd"));
                pdfFormFields.SetField("OLT_Mes", datos.Fecha.Value.ToString(@"MMMM"));
                pdfFormFields.SetField("OET_3_Anio", datos.Fecha.Value.ToString("yy"));

                if (datos.Empresa.Firma != null)
                    PdfHelper.AddImage(stamper, pdfFormFields, "Firma_af_image", datos.Empresa.Firma.Data);

                // add effect to display the form information only if you select it (using the mouse)
                stamper.FormFlattening = false;
            }
            // The reader is closed after the stamper has written the output, and only then is the
            // temporary template deleted.
            reader.Close();

            PdfHelper.DeleteFile(pathTemp);

            var ficheroGenerado = ficheroSalida;
            return ficheroGenerado;
        }
    }
}
