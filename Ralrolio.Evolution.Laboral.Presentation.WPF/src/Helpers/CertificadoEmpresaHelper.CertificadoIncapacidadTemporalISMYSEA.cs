/*
 * Fills official PDF forms for temporary incapacity certificates (ISM and SEA variants) from a
 * CertificadoEmpresaDto and writes the filled copy to a given output path. Each method copies an
 * embedded PDF template from the Ralrolio.Evolution.Laboral.Reports assembly to a temporary file.
 * It then opens that copy with a PdfReader and stamps values into its AcroForm fields through a
 * PdfStamper bound to the output file. Last, it closes the reader and deletes the temporary
 * template. Company, worker, contribution-base rows with their totals and the signature block come
 * from the same DTO.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using System.IO;
using System.Linq;
using iTextSharp.text.pdf;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class CertificadoEmpresaHelper
    {
        /// <summary>
        /// Builds the ISM certificate and returns ficheroSalida unchanged. Datos must carry
        /// non-null Representante, Empresa and Trabajador objects and a Fecha with a value, because
        /// their members are read without null checks.
        /// </summary>
        private string GetCertificadoIncapacidadTemporalISM(CertificadoEmpresaDto datos, string ficheroSalida, string cultureCode = null)
        {
            // Crea la plantilla en temporal
			string plantilla = global::Ralrolio.Evolution.Application.Helpers.PdfHelper.CreateTempFileFromResource(
				"Ralrolio.Evolution.Laboral.Reports" // assemblyName
				, "CE_Incapacidad_Temporal_ISM.pdf"
			);
            // This is a static switch, so it affects every PdfReader created afterwards in the
            // process, not only this one. It must be set before the reader is constructed for the
            // template to open with full permissions.
            PdfReader.AllowOpenWithFullPermissions = true;
            var reader = new PdfReader(plantilla);
            // FileMode.Create overwrites any existing file at ficheroSalida. Disposing the stamper
            // at the end of the using block writes the filled PDF to that stream.
            using (var stamp = new PdfStamper(reader, new FileStream(ficheroSalida, FileMode.Create)))
            {
                // Every string passed to SetField below must match a field name in the template
                // exactly.
                var form = stamp.AcroFields;

                #region Rellenamos los campos 
                //datos de la empresa
                form.SetField("OET_NombreRepEmpresa", datos.Representante.NombreCompleto != null ? datos.Representante.NombreCompleto : string.Empty);
                form.SetField("OEV_NumIdentRepEmpresa", datos.Representante.NifCif != null ? datos.Representante.NifCif : string.Empty);
                form.SetField("OET_CargoRepEmpresa", datos.Representante.Cargo != null ? datos.Representante.Cargo : string.Empty);

                form.SetField("OET_1_Nombre", datos.Empresa.Nombre.Safe());
                form.SetField("OET_1.2_CCC", datos.Empresa.CCC.Safe());
                form.SetField("OET_1_Domicilio", datos.Empresa.DomicilioNombre.Safe());
                form.SetField("LET_1_Numero", datos.Empresa.DomicilioNumero.Safe());
                form.SetField("LET_1_Bloque", datos.Empresa.DomicilioBloque.Safe());
                form.SetField("LET_1_Escalera", datos.Empresa.DomicilioEscalera.Safe());
                form.SetField("LET_1_Piso", datos.Empresa.DomicilioPiso.Safe());
                form.SetField("LET_1_Puerta", datos.Empresa.DomicilioPuerta.Safe());
                form.SetField("OET_1_CodPostal", datos.Empresa.CodigoPostal.Safe());
                form.SetField("OET_1_Localidad", datos.Empresa.Localidad.Safe());
                form.SetField("OET_1_Provincia", datos.Empresa.Provincia.Safe());
                form.SetField("LET_1_Telefono", datos.Empresa.DomicilioTelefono.Safe());

                //datos del trabajador
                form.SetField("OET_2_Nombre", datos.Trabajador.NombreCompleto.Safe());
                form.SetField("OEV_2_NumIdent", datos.Trabajador.NIF.Safe());
                form.SetField("OET_2_Domicilio", datos.Trabajador.DomicilioNombre.Safe());
                form.SetField("LET_2_Numero", datos.Trabajador.DomicilioNumero.Safe());
                form.SetField("LET_2_Bloque", datos.Trabajador.DomicilioBloque.Safe());
                form.SetField("LET_2_Escalera", datos.Trabajador.DomicilioEscalera.Safe());
                form.SetField("LET_2_Piso", datos.Trabajador.DomicilioPiso.Safe());
                form.SetField("LET_2_Puerta", datos.Trabajador.DomicilioPuerta.Safe());
                form.SetField("OET_2_CodPostal", datos.Trabajador.CodigoPostal.Safe());
                form.SetField("OET_2_Localidad", datos.Trabajador.Localidad.Safe());
                form.SetField("OET_2_Provincia", datos.Trabajador.Provincia.Safe());
                form.SetField("OEV_2.2_NAF", datos.Trabajador.NAF.Safe());

                // GrupoCotizacion is written through ToString(), so its textual form is whatever
                // that type produces, or empty when it is null.
                form.SetField("OET_2_GrupoCotizacion", datos.Trabajador.GrupoCotizacion != null ? datos.Trabajador.GrupoCotizacion.ToString() : string.Empty);
                form.SetField("OET_2_Profesion", datos.Trabajador.PuestroTrabajo.Safe());
                form.SetField("OET_2_Categoria", datos.Trabajador.Categoria.Safe());
                // All dates use the fixed dd/MM/yyyy pattern, and a missing date leaves the field
                // empty rather than showing a default date.
                form.SetField("OET_2_FechaAlta", datos.Trabajador.FechaAlta != null ? datos.Trabajador.FechaAlta.Value.ToString("dd/MM/yyyy") : string.Empty);
                form.SetField("LET_2_FechaBaja", datos.Trabajador.FechaBaja != null ? datos.Trabajador.FechaBaja.Value.ToString("dd/MM/yyyy") : string.Empty);
                form.SetField("LET_2_FechaExtincion", datos.Trabajador.FechaBaja != null ? datos.Trabajador.FechaBaja.Value.ToString("dd/MM/yyyy") : string.Empty);
                form.SetField("OET_2_TipoContrato", datos.Trabajador.ModalidadContrato.Safe());
                form.SetField("LET_2_CausaFinContrato", datos.Trabajador.DescripcionCausaSituacionDesempleo.Safe());
                // The vacation fields in box 2 are written as empty strings, so the output never
                // carries whatever default the template has for them.
                form.SetField("OEC_2_Vacaciones", "");
                form.SetField("LET_2_NumDias", "");
                form.SetField("LET_2_FechaDesde", "");
                form.SetField("LET_2_FechaHasta", "");
                form.SetField("OET_2_FechaBajaMedica", datos.Trabajador.FechaBajaMedica != null ? datos.Trabajador.FechaBajaMedica.Value.ToString("dd/MM/yyyy") : string.Empty);
                // NumParte is treated like a nullable value here: an empty field when null,
                // otherwise its ToString() form.
                form.SetField("LET_2_NumParte", datos.Trabajador.NumParte != null ? datos.Trabajador.NumParte.ToString() : string.Empty);
                form.SetField("LET_2_FechaParte", datos.Trabajador.FechaParte != null ? datos.Trabajador.FechaParte.Value.ToString("dd/MM/yyyy") : string.Empty);

                //Datos de la Base Contigencias y Base ATEP
                if (datos.Trabajador.LineasBaseCotizacion != null)
                {
                    // Secuencia is both the printed row number and part of each field name,
                    // starting at 1.
                    var secuencia = 1;
                    // Descending order on the period puts the most recent month in row 1.
                    foreach (var linea in datos.Trabajador.LineasBaseCotizacion.OrderByDescending(x => x.PeriodoBaseCotizacion))
                    {
                        var anio = "";
                        var mes = "";
                        var numDias = "";
                        var baseContingencias = "";
                        var baseATEP = "";
                        var observaciones = "";
                        // Only row 1 uses the OET_2.1_ prefix for its data fields; rows 2 and 3
                        // use LET_2.n_. For example, secuencia 2 gives "LET_2.2_Anio". The
                        // observations field is LET_ in every row.
                        if (secuencia == 1)
                        {
                            anio = "OET_2." + secuencia.ToString() + "_Anio";
                            mes = "OET_2." + secuencia.ToString() + "_Mes";
                            numDias = "OET_2." + secuencia.ToString() + "_NumDias";
                            baseContingencias = "OET_2." + secuencia.ToString() + "_BaseContingencias";
                            baseATEP = "OET_2." + secuencia.ToString() + "_BaseATEP";
                            observaciones = "LET_2." + secuencia.ToString() + "_Observaciones";
                        }
                        else
                        {
                            anio = "LET_2." + secuencia.ToString() + "_Anio";
                            mes = "LET_2." + secuencia.ToString() + "_Mes";
                            numDias = "LET_2." + secuencia.ToString() + "_NumDias";
                            baseContingencias = "LET_2." + secuencia.ToString() + "_BaseContingencias";
                            baseATEP = "LET_2." + secuencia.ToString() + "_BaseATEP";
                            observaciones = "LET_2." + secuencia.ToString() + "_Observaciones";
                        }
                        // PeriodoBaseCotizacion.Value throws InvalidOperationException if a line
                        // has no period, so every listed line must have one.
                        form.SetField(anio, linea.PeriodoBaseCotizacion.Value.Year.ToString());
                        form.SetField(mes, linea.PeriodoBaseCotizacion.Value.Month.ToString());
                        // The "n0" and "n2" formats use the current culture's separators, because
                        // no culture is passed even though cultureCode is available.
                        form.SetField(numDias, linea.Dias.HasValue ? linea.Dias.Value.ToString("n0") : string.Empty);
                        form.SetField(baseContingencias, linea.BCC.HasValue ? linea.BCC.Value.ToString("n2") : string.Empty);
                        // The ATEP column is filled from BaseDesempleo, not from a separate ATEP
                        // value.
                        form.SetField(baseATEP, linea.BaseDesempleo.HasValue ? linea.BaseDesempleo.Value.ToString("n2") : string.Empty);
                        form.SetField(observaciones, linea.Observaciones.Safe());

                        secuencia++;
                        // For a non-part-time contract the loop always stops after the first row.
                        // For a part-time one, secuencia reaches 4 after the third row and the
                        // loop stops, so at most three rows (2.1 to 2.3) are filled.
                        if (!datos.Trabajador.TiempoParcialContrato) // (si el contrato no es parcial) solo puede aparecer un mes
                            break; // break de la secuencia de meses
                        else if (secuencia == 4) // (si el contrato es parcial) Solo caben tres filas
                            break;  // break de la secuencia de meses
                    }
                }

                //Datos del Cuadro 3
                if (datos.Trabajador.LineasBaseCotizacionAntesDeLaFechaBaja != null && datos.Trabajador.FechaBaja != null)
                {
                    // These running totals are decimals so that day counts and amounts can be
                    // summed with the same arithmetic as the vacation values added after the loop.
                    decimal totalNumDias = 0;
                    decimal totalBaseContingencias = 0;
                    decimal totalBaseATEP = 0;

                    // Box 3 is filled only when a termination date exists. Its rows always use the
                    // LET_3.n_ prefix.
                    var num = 1;
                    // As in box 2, the most recent month comes first.
                    foreach (var linea in datos.Trabajador.LineasBaseCotizacionAntesDeLaFechaBaja.OrderByDescending(x => x.PeriodoBaseCotizacion))
                    {
                        var anio = "LET_3." + num.ToString() + "_Anio";
                        var mes = "LET_3." + num.ToString() + "_Mes";
                        var numDias = "LET_3." + num.ToString() + "_NumDias";
                        var baseContingencias = "LET_3." + num.ToString() + "_BaseContingencias";
                        var baseATEP = "LET_3." + num.ToString() + "_BaseATEP";

                        form.SetField(anio, linea.PeriodoBaseCotizacion.Value.Year.ToString());
                        form.SetField(mes, linea.PeriodoBaseCotizacion.Value.Month.ToString());
                        form.SetField(numDias, linea.Dias.HasValue ? linea.Dias.Value.ToString("n0") : string.Empty);
                        form.SetField(baseContingencias, linea.BCC.HasValue ? linea.BCC.Value.ToString("n2") : string.Empty);
                        form.SetField(baseATEP, linea.BaseDesempleo.HasValue ? linea.BaseDesempleo.Value.ToString("n2") : string.Empty);

                        totalNumDias += linea.Dias.HasValue ? linea.Dias.Value : 0;
                        totalBaseContingencias += linea.BCC.HasValue ? linea.BCC.Value : 0;
                        totalBaseATEP += linea.BaseDesempleo.HasValue ? linea.BaseDesempleo.Value : 0;
                        num++;
                        // Num is incremented before the check, so the loop breaks after row 7 and
                        // rows 1 to 7 are the only ones filled. Row 8 holds the vacation line.
                        // Lines past the seventh are neither printed nor added to the totals.
                        if (num == 8) break;
                    }

                    //Datos de    las Vacaciones
                    form.SetField("LET_3.8_NumDias_Vacaciones", datos.Trabajador.VacacionesDias.HasValue ? datos.Trabajador.VacacionesDias.Value.ToString() : "0");
                    // With no vacation value, these fields get the literal texts "0" and "0,00".
                    // When a value is present, it is formatted with plain ToString() instead of
                    // "n2".
                    form.SetField("LET_3.8_BaseContingencias_Vacaciones", datos.Trabajador.VacacionesBCC.HasValue ? datos.Trabajador.VacacionesBCC.Value.ToString() : "0,00");
                    form.SetField("LET_3.8_BaseATEP_Vacaciones", datos.Trabajador.VacacionesBCP.HasValue ? datos.Trabajador.VacacionesBCP.Value.ToString() : "0,00");

                    // The vacation values are added after the loop, so the totals cover the
                    // printed rows plus the vacation row. For example, rows of 30, 31 and 30 days
                    // with 5 vacation days give a total of 96.
                    totalNumDias += datos.Trabajador.VacacionesDias.Safe();
                    totalBaseContingencias += datos.Trabajador.VacacionesBCC.Safe();
                    totalBaseATEP += datos.Trabajador.VacacionesBCP.Safe();

                    //Datos de los totales del cuadro 3
                    form.SetField("LET_3_TotalNumDias", totalNumDias > 0 ? totalNumDias.ToString("0") : string.Empty);
                    // A total is printed only when it is greater than zero, so a box with no
                    // amounts shows blank totals rather than 0,00. Amounts go through Redondear()
                    // before "n2" formatting.
                    form.SetField("LET_3_TotalBaseContingencias", totalBaseContingencias > 0 ? totalBaseContingencias.Redondear().ToString("n2") : string.Empty);
                    form.SetField("LET_3_TotalBaseATEP", totalBaseATEP > 0 ? totalBaseATEP.Redondear().ToString("n2") : string.Empty);
                }

                //Datos de la firma
                form.SetField("OET_Ciudad", datos.Empresa.Localidad.Safe());
                // Fecha.Value throws if no date is set. "MMMM" writes the month name in the
                // current culture, and "yy" writes only the last two digits of the year.
                form.SetField("OET_Dia", datos.Fecha.Value.ToString("dd"));
                form.SetField("OLT_Mes", datos.Fecha.Value.ToString("MMMM"));
                form.SetField("OET_3_Anio", datos.Fecha.Value.ToString("yy"));

                // The signature image is stamped into the Firma_af_image field only when the
                // company has a Firma. Otherwise that area stays as in the template.
                if (datos.Empresa.Firma != null)
                    global::Ralrolio.Evolution.Application.Helpers.PdfHelper.AddImage(stamp, form, "Firma_af_image", datos.Empresa.Firma.Data);

                // False keeps the output's form fields editable instead of merging them into the
                // page content.
                stamp.FormFlattening = false;
                #endregion
            }
            // The reader is closed only after the stamper has been disposed and the output
            // written, and before the temporary template is deleted.
            reader.Close();

			// Elimina la plantilla de temporal
			global::Ralrolio.Evolution.Application.Helpers.PdfHelper.DeleteFile(plantilla);
			
			// The caller gets back the same path it passed in, which now holds the filled
			// certificate.
			return ficheroSalida;
        }

        /// <summary>
        /// Builds the SEA certificate with the same template, stamp and cleanup sequence as the ISM
        /// method. The differences are in which worker fields are filled, the contract and
        /// contribution-type fields, and the missing box 2 rows.
        /// </summary>
        private string GetCertificadoIncapacidadTemporalSEA(CertificadoEmpresaDto datos, string ficheroSalida, string cultureCode = null)
        {

            // Crea la plantilla en temporal
			string plantilla = global::Ralrolio.Evolution.Application.Helpers.PdfHelper.CreateTempFileFromResource(
				"Ralrolio.Evolution.Laboral.Reports" // assemblyName
				, "CE_Incapacidad_Temporal_SEA.pdf"
			);
            // Same process-wide static switch as in the ISM method, needed before the reader opens
            // the template.
            PdfReader.AllowOpenWithFullPermissions = true;
            var reader = new PdfReader(plantilla);
            // The output file is created or overwritten, and it is written when the stamper is
            // disposed.
            using (var stamp = new PdfStamper(reader, new FileStream(ficheroSalida, FileMode.Create)))
            {
                var form = stamp.AcroFields;

                #region Rellenamos los campos 
                //datos de la empresa
                form.SetField("OET_NombreRepEmpresa", datos.Representante.NombreCompleto != null ? datos.Representante.NombreCompleto : string.Empty);
                form.SetField("OEV_NumIdentRepEmpresa", datos.Representante.NifCif != null ? datos.Representante.NifCif : string.Empty);
                form.SetField("OET_CargoRepEmpresa", datos.Representante.Cargo != null ? datos.Representante.Cargo : string.Empty);

                form.SetField("OET_1_Nombre", datos.Empresa.Nombre.Safe());
                form.SetField("OET_1.2_CCC", datos.Empresa.CCC.Safe());
                form.SetField("OET_1_Domicilio", datos.Empresa.DomicilioNombre.Safe());
                form.SetField("LET_1_Numero", datos.Empresa.DomicilioNumero.Safe());
                form.SetField("LET_1_Bloque", datos.Empresa.DomicilioBloque.Safe());
                form.SetField("LET_1_Escalera", datos.Empresa.DomicilioEscalera.Safe());
                form.SetField("LET_1_Piso", datos.Empresa.DomicilioPiso.Safe());
                form.SetField("LET_1_Puerta", datos.Empresa.DomicilioPuerta.Safe());
                form.SetField("OET_1_CodPostal", datos.Empresa.CodigoPostal.Safe());
                form.SetField("OET_1_Localidad", datos.Empresa.Localidad.Safe());
                form.SetField("OET_1_Provincia", datos.Empresa.Provincia.Safe());
                form.SetField("LET_1_Telefono", datos.Empresa.DomicilioTelefono.Safe());

                //datos del trabajador
                form.SetField("OET_2_Nombre", datos.Trabajador.NombreCompleto.Safe());
                // Unlike the ISM form, this one has no address fields for the worker. The
                // identification fields come first.
                form.SetField("OEV_2.2_NAF", datos.Trabajador.NAF.Safe());
                form.SetField("OEV_2_NumIdent", datos.Trabajador.NIF.Safe());
                // The job title and category share one field, separated by a space. When both are
                // empty, the field gets a single space.
                form.SetField("OET_2_Profesion", datos.Trabajador.PuestroTrabajo.Safe() + " " + 
                    datos.Trabajador.Categoria.Safe());
                form.SetField("OET_2_GrupoCotizacion", datos.Trabajador.GrupoCotizacion != null ? datos.Trabajador.GrupoCotizacion.ToString() : string.Empty);
                form.SetField("OET_2_FechaAlta", datos.Trabajador.FechaAlta != null ? datos.Trabajador.FechaAlta.Value.ToString("dd/MM/yyyy") : string.Empty);
                form.SetField("LET_2_FechaBaja", datos.Trabajador.FechaBaja != null ? datos.Trabajador.FechaBaja.Value.ToString("dd/MM/yyyy") : string.Empty);
                form.SetField("LET_2_FechaExtincion", datos.Trabajador.FechaBaja != null ? datos.Trabajador.FechaBaja.Value.ToString("dd/MM/yyyy") : string.Empty);
                // The contract type field shows TipoContrato's ToString() text, not the
                // ModalidadContrato description used by the ISM form.
                form.SetField("OET_2_TipoContrato", datos.Trabajador.TipoContrato != null ? datos.Trabajador.TipoContrato.ToString() : string.Empty);
                form.SetField("LET_2_CausaFinContrato", datos.Trabajador.DescripcionCausaSituacionDesempleo.Safe());
                form.SetField("OEC_2_Vacaciones", "");
                form.SetField("LET_2_NumDias", "");
                form.SetField("LET_2_FechaDesde", "");
                form.SetField("LET_2_FechaHasta", "");
                form.SetField("OET_2_FechaBajaMedica", datos.Trabajador.FechaBajaMedica != null ? datos.Trabajador.FechaBajaMedica.Value.ToString("dd/MM/yyyy") : string.Empty);

                // Each of the paired fields below gets either a descriptive label or "NO", so
                // exactly one field of a pair shows the label when the value matches one of the
                // two listed enum members. Neither does for any other value.
                string strNo = "NO";
                // For example, a permanent contract (Indefinido) gives ConInd "Contrato
                // indefinido" and ConDD "NO".
                form.SetField("ConInd", datos.Trabajador.TipoContrato == TipoContratoEnum.Indefinido ? "Contrato indefinido" : strNo);
                form.SetField("ConDD", datos.Trabajador.TipoContrato == TipoContratoEnum.DuracionDeterminada ? "Contrato de duración determinada" : strNo);

                // The contribution type follows the same pattern: monthly and actual-days
                // contribution each map to their own field.
                form.SetField("CotM", datos.Trabajador.TipoCotizacionTrabajador == TipoCotizacionTrabajadorEnum.CotizacionMensual ? "Cotización mensual" : strNo);
                form.SetField("CotJR", datos.Trabajador.TipoCotizacionTrabajador == TipoCotizacionTrabajadorEnum.CotizacionPorJornadasReales ? "Cotización por jornadas reales" : strNo);
                // The count of actual days from the previous month is formatted with "n0" and is
                // always written, with no null branch.
                form.SetField("NumJR", datos.Trabajador.NumeroJornadasRealesMesAnterior.ToString("n0"));

                //Datos de la Base Contigencias y Base ATEP
                if (datos.Trabajador.LineasBaseCotizacionAntesDeLaFechaBaja != null)
                {
                    // Unlike the ISM method, this box does not require a termination date: it is
                    // filled whenever the list is present.
                    decimal totalNumDias = 0;
                    decimal totalBaseContingencias = 0;
                    decimal totalBaseATEP = 0;

                    // Row numbers start at 1 and form the LET_3.n_ field names, for example
                    // "LET_3.1_Mes" for the most recent month.
                    var num = 1;
                    foreach (var linea in datos.Trabajador.LineasBaseCotizacionAntesDeLaFechaBaja.OrderByDescending(x => x.PeriodoBaseCotizacion))
                    {
                        var anio = "LET_3." + num.ToString() + "_Anio";
                        var mes = "LET_3." + num.ToString() + "_Mes";
                        var numDias = "LET_3." + num.ToString() + "_NumDias";
                        var baseContingencias = "LET_3." + num.ToString() + "_BaseContingencias";
                        var baseATEP = "LET_3." + num.ToString() + "_BaseATEP";

                        // As in the ISM method, every line must have a period, because .Value is
                        // read directly.
                        form.SetField(anio, linea.PeriodoBaseCotizacion.Value.Year.ToString());
                        form.SetField(mes, linea.PeriodoBaseCotizacion.Value.Month.ToString());
                        form.SetField(numDias, linea.Dias.HasValue ? linea.Dias.Value.ToString("n0") : string.Empty);
                        form.SetField(baseContingencias, linea.BCC.HasValue ? linea.BCC.Value.ToString("n2") : string.Empty);
                        form.SetField(baseATEP, linea.BaseDesempleo.HasValue ? linea.BaseDesempleo.Value.ToString("n2") : string.Empty);

                        totalNumDias += linea.Dias.HasValue ? linea.Dias.Value : 0;
                        totalBaseContingencias += linea.BCC.HasValue ? linea.BCC.Value : 0;
                        totalBaseATEP += linea.BaseDesempleo.HasValue ? linea.BaseDesempleo.Value : 0;
                        num++;
                        // The loop stops after the seventh row, so at most seven months are
                        // printed and summed. Row 8 is the vacation line.
                        if (num == 8) break;
                    }

                    //Datos de    las Vacaciones
                    form.SetField("LET_3.8_NumDias_Vacaciones", datos.Trabajador.VacacionesDias.HasValue ? datos.Trabajador.VacacionesDias.Value.ToString() : "0");
                    // Missing vacation values fall back to the literal texts "0" and "0,00".
                    form.SetField("LET_3.8_BaseContingencias_Vacaciones", datos.Trabajador.VacacionesBCC.HasValue ? datos.Trabajador.VacacionesBCC.Value.ToString() : "0,00");
                    form.SetField("LET_3.8_BaseATEP_Vacaciones", datos.Trabajador.VacacionesBCP.HasValue ? datos.Trabajador.VacacionesBCP.Value.ToString() : "0,00");

                    // Vacation values are added to the totals of the printed rows, just as in the
                    // ISM form.
                    totalNumDias += datos.Trabajador.VacacionesDias.Safe();
                    totalBaseContingencias += datos.Trabajador.VacacionesBCC.Safe();
                    totalBaseATEP += datos.Trabajador.VacacionesBCP.Safe();

                    //Datos de los totales del cuadro 3
                    form.SetField("LET_3_TotalNumDias", totalNumDias > 0 ? totalNumDias.ToString("0") : string.Empty);
                    // A zero or negative total leaves the field blank. Positive amounts are
                    // rounded by Redondear() and then formatted with "n2".
                    form.SetField("LET_3_TotalBaseContingencias", totalBaseContingencias > 0 ? totalBaseContingencias.Redondear().ToString("n2") : string.Empty);
                    form.SetField("LET_3_TotalBaseATEP", totalBaseATEP > 0 ? totalBaseATEP.Redondear().ToString("n2") : string.Empty);
                }

                //Datos de la firma
                form.SetField("OET_Ciudad", datos.Empresa.Localidad.Safe());
                // The day, month name and two-digit year come from Fecha and use the current
                // culture.
                form.SetField("OET_Dia", datos.Fecha.Value.ToString("dd"));
                form.SetField("OLT_Mes", datos.Fecha.Value.ToString("MMMM"));
                form.SetField("OET_3_Anio", datos.Fecha.Value.ToString("yy"));

                // The signature image is added only when the company has a Firma.
                if (datos.Empresa.Firma != null)
                    global::Ralrolio.Evolution.Application.Helpers.PdfHelper.AddImage(stamp, form, "Firma_af_image", datos.Empresa.Firma.Data);

                // Form fields stay interactive in the generated file.
                stamp.FormFlattening = false;
                #endregion
            }
            // The reader is closed after the output is written, before the temporary template is
            // deleted.
            reader.Close();

			// Elimina la plantilla de temporal
			global::Ralrolio.Evolution.Application.Helpers.PdfHelper.DeleteFile(plantilla);
			
			// The same output path passed in is returned.
			return ficheroSalida;
        }
    }
}
