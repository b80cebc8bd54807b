/*
 * Fills two fillable PDF forms, a maternity/paternity request and a pregnancy-risk request, from a
 * CertificadoEmpresaDto and writes each to the path the caller gives. Both methods follow the same
 * sequence: PdfHelper copies an embedded template to a temporary file, an iTextSharp PdfReader
 * opens it, and a PdfStamper writes a filled copy to the output path. AcroFields are set by their
 * exact template names, so each string key must match a field in the template. Company signature
 * and date fields come last, and the temporary template is deleted only after the stamper and
 * reader are done.
 */
using Ralrolio.Core.Infraestructure.Utils;
using DevExpress.Xpf.Printing;
using ClosedXML.Excel;
using DevExpress.Xpf.Core;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.IO;
using DevExpress.XtraPrinting;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class CertificadoEmpresaHelper
    {
        /// <summary>
        /// Builds the maternity/paternity request at ruta and returns that same path. The template
        /// depends on the company's regime, and the section 2 and section 4 contribution figures
        /// come from the worker's base lines for the two months before the suspension date.
        /// Empresa.Regimen and Fecha must have values, because both are read through .Value.
        /// </summary>
        public string GenerarSolicitudMaternidadPaternidad(CertificadoEmpresaDto datos, string ruta, string cultureCode = null)
        {
            var rutaD = ruta;
            string pdfTemplate = "";

            // Regimen Mar uses the _ISM template, and every other regime uses the general one.
            // Both templates must define the field names filled below.
            if (datos.Empresa.Regimen.Value == RegimenEnum.Mar)
            {
                pdfTemplate = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CESolicitudMaternidadPaternidad_ISM.pdf");
            }
            else
            {
                pdfTemplate = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CESolicitudMaternidadPaternidad.pdf");
            }            

            // This is a static iTextSharp switch, so it affects every PdfReader created afterwards
            // in the process, not only this one. It lets a template carrying owner-password
            // restrictions still be opened for stamping.
            iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;

            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(pdfTemplate);

            // FileMode.Create replaces any existing file at rutaD. The filled form is completed
            // when the using block disposes the stamper.
            using (iTextSharp.text.pdf.PdfStamper stamper = new iTextSharp.text.pdf.PdfStamper(
           reader, new System.IO.FileStream(rutaD, System.IO.FileMode.Create)))
            {
                
                iTextSharp.text.pdf.AcroFields fields = stamper.AcroFields;


                // Representative block. Each string goes through Safe() before being handed to
                // SetField.
                fields.SetField("Don_dña", datos.Representante.NombreCompleto.Safe());
                fields.SetField("Dni_pas", datos.Representante.NifCif.Safe());
                fields.SetField("Des_carg", datos.Representante.Cargo.Safe());


                // Company identification and address block, section 1 of the form.
                fields.SetField("1. Nom_soc", datos.Empresa.Nombre.Safe());
                fields.SetField("1. Cod_cot", datos.Empresa.CCC.Safe());
                fields.SetField("1. Dom_hab", datos.Empresa.DomicilioNombre.Safe());
                fields.SetField("1. Num", datos.Empresa.DomicilioNumero.Safe());
                fields.SetField("1. Blo", datos.Empresa.DomicilioBloque.Safe());
                fields.SetField("1. Esc", datos.Empresa.DomicilioEscalera.Safe());
                fields.SetField("1. Pis", datos.Empresa.DomicilioPiso.Safe());
                fields.SetField("1. Pue", datos.Empresa.DomicilioPuerta.Safe());
                fields.SetField("1. Cod_pos", datos.Empresa.CodigoPostal.Safe());
                fields.SetField("1. Loc", datos.Empresa.Localidad.Safe());
                fields.SetField("1. Pro", datos.Empresa.Provincia.Safe());
                fields.SetField("1. Tel", datos.Empresa.DomicilioTelefono.Safe());


                // Worker block, section 2. Every date on this form is written as dd/MM/yyyy, and a
                // missing nullable value becomes an empty field.
                fields.SetField("2. Ape_nom", datos.Trabajador.NombreCompleto.Safe());
                fields.SetField("2. Num_pas", datos.Trabajador.NIF.Safe());
                fields.SetField("2. Num_soc", datos.Trabajador.NAF.Safe());
                fields.SetField("2. Fec_emp", (datos.Trabajador.FechaAlta != null) ? datos.Trabajador.FechaAlta.Value.ToString("dd/MM/yyyy") : string.Empty);
                fields.SetField("2. Gru_cot", (datos.Trabajador.GrupoCotizacion != null) ? datos.Trabajador.GrupoCotizacion.Value.ToString() : string.Empty);
                // Always written as "SI", with no condition on the data.
                fields.SetField("2.2 Cot_des", "SI");
                fields.SetField("2. Fec_baj_emp", (datos.Trabajador.FechaBaja != null) ? datos.Trabajador.FechaBaja.Value.ToString("dd/MM/yyyy") : string.Empty);
                fields.SetField("3. fec_ini", (datos.Trabajador.FechaSuspension != null) ? datos.Trabajador.FechaSuspension.Value.ToString("dd/MM/yyyy") : string.Empty);
                // The end date prefers FechaFinPrestacion and falls back to FechaFinSuspension. If
                // both are null, the field is left empty.
                fields.SetField("3. fec_fin", (datos.Trabajador.FechaFinPrestacion != null) ? datos.Trabajador.FechaFinPrestacion.Value.ToString("dd/MM/yyyy") : (datos.Trabajador.FechaFinSuspension != null) ? datos.Trabajador.FechaFinSuspension.Value.ToString("dd/MM/yyyy") : string.Empty);

                fields.SetField("3.2 Fec_ini", (datos.Trabajador.FechaInicioQuintaSemana != null) ? datos.Trabajador.FechaInicioQuintaSemana.Value.ToString("dd/MM/yyyy") : string.Empty);
                fields.SetField("3.2 Fec_fin", (datos.Trabajador.FechaFinQuintaSemana != null) ? datos.Trabajador.FechaFinQuintaSemana.Value.ToString("dd/MM/yyyy") : string.Empty);

                // When the indicator has no value, "3.3 Emp_pub" is never set and keeps whatever
                // the template holds. Any value other than EstatutoBasicoEmpleadoPublico is
                // written as "NO".
                if(datos.Trabajador.IndicadorEmpleadoPublicoEnum.HasValue)
                {
                    if(datos.Trabajador.IndicadorEmpleadoPublicoEnum.Value == IndicadorEmpleadoPublicoEnum.EstatutoBasicoEmpleadoPublico)
                    {
                        fields.SetField("3.3 Emp_pub", "SI");
                    }
                    else
                    {
                        fields.SetField("3.3 Emp_pub", "NO");
                    }
                }

                // Day count and from/to dates are filled only when the worker has left the
                // company. Otherwise only the "NO" answer is written.
                if (datos.Trabajador.HaCausadoBajaEnLaEmpresa)
                {
                    fields.SetField("2.2 Cau_dis", "SI");
                    fields.SetField("2. Numero", datos.Trabajador.NumDiasBajaVacaciones.ToString());
                    fields.SetField("2.1 Fec-ini", (datos.Trabajador.FechaDesdeBaja != null) ? datos.Trabajador.FechaDesdeBaja.Value.ToString("dd/MM/yyyy") : string.Empty);
                    fields.SetField("2.2 Fec_fin", (datos.Trabajador.FechaHastaBaja != null) ? datos.Trabajador.FechaHastaBaja.Value.ToString("dd/MM/yyyy") : string.Empty);
                }
                else
                {
                    fields.SetField("2.2 Cau_dis", "NO");
                }
                // These two fields are written again inside the base-line block below. When base
                // lines exist, those later values are the ones left in the form.
                if (datos.Trabajador.TieneReduccionPorGuardaLegal)
                {
                    fields.SetField("2.2 Tie_leg", "SI");
                    fields.SetField("2.2 Fecha", (datos.Trabajador.FechaDesdeReduccionPorGuardaLegal != null) ? datos.Trabajador.FechaDesdeReduccionPorGuardaLegal.Value.ToString("dd/MM/yyyy") : string.Empty);
                }
                else
                {
                    fields.SetField("2.2 Tie_leg", "NO");
                }

                // The contribution section is skipped entirely when there are no base lines, and
                // its fields keep their template contents.
                if (datos.Trabajador.LineasBaseCotizacion != null && datos.Trabajador.LineasBaseCotizacion.Count > 0)
                {
                    // The first column takes the line whose period falls in the calendar month two
                    // months before FechaSuspension. For a suspension in April, the first column
                    // is February and the second column is March. Comparing StartOfMonth on both
                    // sides matches any day within those months. FechaSuspension must have a value
                    // here.
                    var windowBasePrimeraColumnaCertifiacdoEmpresa = datos.Trabajador.LineasBaseCotizacion.Where(x => x.PeriodoBaseCotizacion.HasValue && x.PeriodoBaseCotizacion.Value.StartOfMonth() == datos.Trabajador.FechaSuspension.Value.AddMonths(-2).StartOfMonth()).FirstOrDefault();
                    // With no line for that month, the first entry of the list is used instead.
                    // The column is therefore never null from here on.
                    if (windowBasePrimeraColumnaCertifiacdoEmpresa == null)
                        windowBasePrimeraColumnaCertifiacdoEmpresa = datos.Trabajador.LineasBaseCotizacion[0];
                    var windowBaseSegundaColumnaCertificadoEmpresa = datos.Trabajador.LineasBaseCotizacion.Where(x => x.PeriodoBaseCotizacion.HasValue && x.PeriodoBaseCotizacion.Value.StartOfMonth() == datos.Trabajador.FechaSuspension.Value.AddMonths(-1).StartOfMonth()).FirstOrDefault();
                    if (windowBaseSegundaColumnaCertificadoEmpresa == null)
                        windowBaseSegundaColumnaCertificadoEmpresa = datos.Trabajador.LineasBaseCotizacion[0];
                    // This is the period printed as year and month for each column, taken from the
                    // chosen line. If that line has no period, the first line's period is used,
                    // and that line must then have one.
                    var añoBCC = windowBasePrimeraColumnaCertifiacdoEmpresa != null && windowBasePrimeraColumnaCertifiacdoEmpresa.PeriodoBaseCotizacion != null ? windowBasePrimeraColumnaCertifiacdoEmpresa.PeriodoBaseCotizacion.Value : datos.Trabajador.LineasBaseCotizacion[0].PeriodoBaseCotizacion.Value;
                    var añoFinal = windowBaseSegundaColumnaCertificadoEmpresa != null && windowBaseSegundaColumnaCertificadoEmpresa.PeriodoBaseCotizacion != null ? windowBaseSegundaColumnaCertificadoEmpresa.PeriodoBaseCotizacion.Value : datos.Trabajador.LineasBaseCotizacion[0].PeriodoBaseCotizacion.Value;
                    // Section 4 is filled only when the seniority date falls in the same month as
                    // the incidence date or the month before it. For example, seniority in March
                    // with an incidence in April qualifies, while seniority in January does not.
                    // Section 4 always shows the second, more recent column.
                    if(datos.Trabajador.FechaAntiguedad.HasValue && (datos.Trabajador.FechaAntiguedad.Value.StartOfMonth() == datos.Trabajador.FechaBajaIncidenciaMaternidadPaternidad.StartOfMonth() || datos.Trabajador.FechaAntiguedad.Value.StartOfMonth() == datos.Trabajador.FechaBajaIncidenciaMaternidadPaternidad.AddMonths(-1).StartOfMonth()))
                    {
                        fields.SetField("4. Año", añoFinal.Year.ToString());
                        fields.SetField("4. Mes", añoFinal.Month.ToString());
                        // Days pass through TruncateDecimal and amounts through Redondear before
                        // being turned into text. Any null value leaves its field empty.
                        fields.SetField("4. Num_dias", (windowBaseSegundaColumnaCertificadoEmpresa.Dias != null) ? windowBaseSegundaColumnaCertificadoEmpresa.Dias.Value.TruncateDecimal().ToString() : string.Empty);
                        fields.SetField("4. Bas_com", (windowBaseSegundaColumnaCertificadoEmpresa.BCC != null) ? windowBaseSegundaColumnaCertificadoEmpresa.BCC.Value.Redondear().ToString() : string.Empty);
                        fields.SetField("4. Bas_pro", (windowBaseSegundaColumnaCertificadoEmpresa.BaseDesempleo != null) ? windowBaseSegundaColumnaCertificadoEmpresa.BaseDesempleo.Value.Redondear().ToString() : string.Empty);
                        fields.SetField("4. Hor_ext", (windowBaseSegundaColumnaCertificadoEmpresa.BaseHorasExtras != null) ? windowBaseSegundaColumnaCertificadoEmpresa.BaseHorasExtras.Value.Redondear().ToString() : string.Empty);
                        fields.SetField("4. Obs", windowBaseSegundaColumnaCertificadoEmpresa.Observaciones.Safe());
                    }
                    // Section 2 always receives the older, first-column month whenever base lines
                    // exist.
                    fields.SetField("2.1 año", añoBCC.Year.ToString());
                    fields.SetField("2.1 mes", añoBCC.Month.ToString());
                    fields.SetField("2.1 Numero", (windowBasePrimeraColumnaCertifiacdoEmpresa.Dias != null) ? windowBasePrimeraColumnaCertifiacdoEmpresa.Dias.Value.TruncateDecimal().ToString() : string.Empty);
                    fields.SetField("2. Bas_com", (windowBasePrimeraColumnaCertifiacdoEmpresa.BCC != null) ? windowBasePrimeraColumnaCertifiacdoEmpresa.BCC.Value.Redondear().ToString() : string.Empty);
                    fields.SetField("2. Bas_com_pro", (windowBasePrimeraColumnaCertifiacdoEmpresa.BaseDesempleo != null) ? windowBasePrimeraColumnaCertifiacdoEmpresa.BaseDesempleo.Value.Redondear().ToString() : string.Empty);
                    fields.SetField("2.1 Hor_ext", (windowBasePrimeraColumnaCertifiacdoEmpresa.BaseHorasExtras != null) ? windowBasePrimeraColumnaCertifiacdoEmpresa.BaseHorasExtras.Value.Redondear().ToString() : string.Empty);
                    fields.SetField("2.3 Obs", windowBasePrimeraColumnaCertifiacdoEmpresa.Observaciones.Safe());

                    // Within this block this date is written year first, unlike every other date
                    // on the form. It overwrites the value set above for the same field.
                    fields.SetField("2.2 Fecha", (datos.Trabajador.FechaDesdeReduccionPorGuardaLegal != null) ? datos.Trabajador.FechaDesdeReduccionPorGuardaLegal.Value.ToString("yyyy/MM/dd") : string.Empty);
                    fields.SetField("2.2 Tie_leg", (datos.Trabajador.TieneReduccionPorGuardaLegal) ? "SI" : "NO");
                }

                // Place and date of signature. The day is two digits, the month is its full name
                // in the current thread culture, and the year is two digits.
                fields.SetField("5. localidad", datos.Empresa.Localidad.Safe());
                fields.SetField("5. dia fecha", datos.Fecha.Value.ToString("dd"));
                fields.SetField("5.Mes", datos.Fecha.Value.ToString("MMMM"));
                fields.SetField("5. Año", datos.Fecha.Value.ToString("yy"));

                // The image is added only when the company has a stored signature.
                // PdfHelper.AddImage receives the stamper and fields so it can place the image at
                // the "Firma_af_image" field.
                if (datos.Empresa.Firma != null)
                {
                    PdfHelper.AddImage(stamper, fields, "Firma_af_image", datos.Empresa.Firma.Data);
                }

                
                // Flattening stays off, so the output keeps its fields editable rather than
                // turning them into static page content.
                stamper.FormFlattening = false;
            }

            // The reader is closed only after the stamper's using block has finished. The
            // temporary template copy is then deleted, and the caller's path is returned.
            reader.Close();

            PdfHelper.DeleteFile(pdfTemplate);
            return rutaD;
        }

        /// <summary>
        /// Builds the pregnancy-risk request at ruta from a single template for all regimes and
        /// returns the path. How contribution data is laid out depends on two conditions. Full-time
        /// workers outside Asimilados get a single base line, while part-time workers and
        /// Asimilados get up to four monthly rows plus a total.
        /// </summary>
        public string GenerarSolicitudRiesgoEmbarazo(CertificadoEmpresaDto datos, string ruta, string cultureCode = null)
        {
            var rutaD = ruta;
            string pdfTemplate = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Riesgo_Embarazo.pdf");

            iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;

            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(pdfTemplate);

            using (iTextSharp.text.pdf.PdfStamper stamper = new iTextSharp.text.pdf.PdfStamper(
           reader, new System.IO.FileStream(rutaD, System.IO.FileMode.Create)))
            {
                
                iTextSharp.text.pdf.AcroFields fields = stamper.AcroFields;
                
                fields.SetField("Don_dña", datos.Representante.NombreCompleto.Safe());
                fields.SetField("Dni_pas", datos.Representante.NifCif.Safe());
                fields.SetField("Des_carg", datos.Representante.Cargo.Safe());

                fields.SetField("1. Nom_soc", datos.Empresa.Nombre.Safe());
                fields.SetField("1. Cod_cot", datos.Empresa.CCC.Safe());
                fields.SetField("1. Dom_hab", datos.Empresa.DomicilioNombre.Safe());
                fields.SetField("1. Num", datos.Empresa.DomicilioNumero.Safe());
                fields.SetField("1. Blo", datos.Empresa.DomicilioBloque.Safe());
                fields.SetField("1. Esc", datos.Empresa.DomicilioEscalera.Safe());
                fields.SetField("1. Pis", datos.Empresa.DomicilioPiso.Safe());
                fields.SetField("1. Pue", datos.Empresa.DomicilioPuerta.Safe());
                fields.SetField("1. Cod_pos", datos.Empresa.CodigoPostal.Safe());
                fields.SetField("1. Loc", datos.Empresa.Localidad.Safe());
                fields.SetField("1. Pro", datos.Empresa.Provincia.Safe());
                fields.SetField("1. Tel", datos.Empresa.DomicilioTelefono.Safe());


                fields.SetField("2. Ape_nom", datos.Trabajador.NombreCompleto.Safe());
                // Unlike the maternity form, this one also carries the worker's own address and
                // job position, together with the risk suspension date.
                fields.SetField("2. Dni_pas", datos.Trabajador.NIF.Safe());
                fields.SetField("2. Dom_hab", datos.Trabajador.DomicilioNombre.Safe());
                fields.SetField("2. Num", datos.Trabajador.DomicilioNumero.Safe());
                fields.SetField("2. Blo", datos.Trabajador.DomicilioBloque.Safe());
                fields.SetField("2. Esc", datos.Trabajador.DomicilioEscalera.Safe());
                fields.SetField("2. Pis", datos.Trabajador.DomicilioPiso.Safe());
                fields.SetField("2. Pue", datos.Trabajador.DomicilioPuerta.Safe());
                fields.SetField("2. Cod_pos", datos.Trabajador.CodigoPostal.Safe());
                fields.SetField("2. Pro", datos.Trabajador.Provincia.Safe());
                fields.SetField("2. Loc", datos.Trabajador.Localidad.Safe());
                fields.SetField("2. Num_soc", datos.Trabajador.NAF.Safe());
                fields.SetField("2. Prf", datos.Trabajador.PuestroTrabajo.Safe());
                fields.SetField("2. Gru_cot", (datos.Trabajador.GrupoCotizacion != null) ? datos.Trabajador.GrupoCotizacion.Value.ToString() : string.Empty);
                fields.SetField("2. Fec_baj_emp", (datos.Trabajador.FechaSuspensionRiesgoEmbarazo != null) ? datos.Trabajador.FechaSuspensionRiesgoEmbarazo.Value.ToString("dd/MM/yyyy") : string.Empty);
                
                // Only the first base line is used here, as is, with no period matching. The block
                // also requires at least one line, a full-time contract and a regime other than
                // Asimilados.
                if (datos.Trabajador.LineasBaseCotizacion != null && datos.Trabajador.LineasBaseCotizacion.Count > 0 && !datos.Trabajador.TiempoParcialContrato && datos.Empresa.Regimen.Value != RegimenEnum.Asimilados)
                {
                    fields.SetField("3. Bas_com", datos.Trabajador.LineasBaseCotizacion[0].BaseDesempleo != null ? datos.Trabajador.LineasBaseCotizacion[0].BaseDesempleo.Value.Redondear().ToString() : string.Empty);
                    fields.SetField("3. Num", datos.Trabajador.LineasBaseCotizacion[0].Dias != null ? datos.Trabajador.LineasBaseCotizacion[0].Dias.Value.TruncateDecimal().ToString() : string.Empty);
                    fields.SetField("3. Obs", datos.Trabajador.LineasBaseCotizacion[0].Observaciones.Safe());
                }

                // EsFijo true gives "F" and false gives "E". A null value leaves the field empty.
                fields.SetField("3. Sis_esp", datos.Trabajador.EsFijo.HasValue ? datos.Trabajador.EsFijo.Value ? "F" : "E" : string.Empty);
                // A zero count leaves the field blank. The Asimilados block below writes the same
                // count to "3.5 NumJR" even when it is zero.
                fields.SetField("3.5 Num", datos.Trabajador.NumeroJornadasRealesMesAnterior > 0 ? datos.Trabajador.NumeroJornadasRealesMesAnterior.ToString() : string.Empty);

                // This block has no Count check. With an empty list, Sum returns 0, which is then
                // written through Redondear.
                if (datos.Trabajador.LineasBaseCotizacion != null && !datos.Trabajador.TiempoParcialContrato && datos.Empresa.Regimen.Value != RegimenEnum.Asimilados)
                {
                    // Sum skips null BaseHorasExtras entries across every line, not only the first
                    // one.
                    fields.SetField("3. Hor_ext", datos.Trabajador.LineasBaseCotizacion.Sum(x => x.BaseHorasExtras) != null ? datos.Trabajador.LineasBaseCotizacion.Sum(x => x.BaseHorasExtras).Value.Redondear().ToString() : string.Empty);
                    fields.SetField("3.1 Otr_con", "");
                    fields.SetField("3.1 Obs", "");
                }

                if (datos.Trabajador.LineasBaseCotizacion != null)
                {
                    // The monthly breakdown is used for part-time contracts and for the Asimilados
                    // regime. In that case the single-line fields above were not set.
                    if (datos.Trabajador.TiempoParcialContrato || datos.Empresa.Regimen.Value == RegimenEnum.Asimilados)
                    {
                        int index = 0;
                        string campoAño = "";
                        string campoMes = "";
                        string campoDia = "";
                        string campoBaseDesempleo = "";
                        string campoUsado = "";
                        decimal BaseDesempleoTotal = 0;

                        // Lines are visited from most recent period to oldest. Each visited line
                        // must have a period, because its Year and Month are read through .Value.
                        foreach (var item in datos.Trabajador.LineasBaseCotizacion.OrderByDescending(x => x.PeriodoBaseCotizacion))
                        {
                            if (index == 0)
                            {
                                campoAño = "3. Año";
                                campoMes = "3. Mes";
                                campoDia = "3. Dia";
                                campoBaseDesempleo = "3. Bas_pro";
                                campoUsado = "3.1 Obs1";
                            }
                            else
                            {
                                // Row field names follow the loop position: index 1 gives "3.1
                                // Año", index 2 gives "3.2 Año" and index 3 gives "3.3 Año". Index
                                // 0 uses the plain "3." names.
                                campoAño = "3." + index.ToString() + " Año";
                                campoMes = "3." + index.ToString() + " Mes";
                                campoDia = "3." + index.ToString() + " Dia";
                                campoBaseDesempleo = "3." + index.ToString() + " Bas_pro";
                                campoUsado = "3." + (index + 1).ToString() + " Obs1";
                            }
                            
                            fields.SetField(campoAño, item.PeriodoBaseCotizacion.Value.Year.ToString());
                            fields.SetField(campoMes, item.PeriodoBaseCotizacion.Value.Month.ToString());
                            fields.SetField(campoDia, item.Dias != null ? item.Dias.Value.TruncateDecimal().ToString() : string.Empty);
                            fields.SetField(campoBaseDesempleo, item.BaseDesempleo != null ? item.BaseDesempleo.Value.Redondear().ToString() : string.Empty);
                            fields.SetField(campoUsado, item.Observaciones.Safe());
                            
                            // The total adds each base after Redondear, the same value printed in
                            // its row, so the total matches the visible figures.
                            BaseDesempleoTotal = BaseDesempleoTotal + (item.BaseDesempleo != null ? item.BaseDesempleo.Value.Redondear() : 0);

                            index++;
                            // Only four monthly rows are filled, "3." through "3.3". Any older
                            // lines are ignored and do not count toward the total.
                            if(index == 4)
                            {
                                break;
                            }
                        }

                        // A total of zero or less is left blank instead of printing 0.
                        fields.SetField("3.4 Bas_pro", BaseDesempleoTotal > 0 ? BaseDesempleoTotal.Redondear().ToString() : string.Empty);
                        fields.SetField("3.4 Obs", "");
                    }
                }

                if(datos.Empresa.Regimen.Value == RegimenEnum.Asimilados)
                {
                    // Only Indefinido counts as "Fijo", and every other contract type is
                    // "Eventual". With no contract type, the field is left empty.
                    fields.SetField("SEA", datos.Trabajador.TipoContrato.HasValue ? (datos.Trabajador.TipoContrato.Value == TipoContratoEnum.Indefinido ? "Fijo" : "Eventual") : "");
                    fields.SetField("3.5 NumJR", datos.Trabajador.NumeroJornadasRealesMesAnterior.ToString());
                    fields.SetField("3. Sal_real", datos.Trabajador.SalarioRealTrabajadorDia.ToString());
                }

                // Closing date and signature are handled the same way as in
                // GenerarSolicitudMaternidadPaternidad. Here the null Localidad is replaced with
                // an empty string directly rather than through Safe().
                fields.SetField("5. localidad", datos.Empresa.Localidad != null ? datos.Empresa.Localidad : string.Empty);
                fields.SetField("5. dia fecha", datos.Fecha.Value.ToString("dd"));
                fields.SetField("5.Mes", datos.Fecha.Value.ToString("MMMM"));
                fields.SetField("5. Año", datos.Fecha.Value.ToString("yy"));

                if (datos.Empresa.Firma != null)
                {
                    PdfHelper.AddImage(stamper, fields, "Firma_af_image", datos.Empresa.Firma.Data);
                }
                
                stamper.FormFlattening = false;
            }

            // The reader is closed after the stamper, and then the temporary template copy is
            // removed.
            reader.Close();
            PdfHelper.DeleteFile(pdfTemplate);
            return rutaD;
        }
    }
}
