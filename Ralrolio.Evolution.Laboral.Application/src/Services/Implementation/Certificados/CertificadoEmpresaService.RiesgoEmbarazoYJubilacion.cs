/*
 * Fills three PDF forms from templates embedded as resources: a pregnancy-risk request, a
 * part-time birth and childcare leave agreement, and a retirement certificate, all taking data
 * from one CertificadoEmpresaDto. Each method follows the same sequence: copy the template to a
 * temp file, open it with PdfReader, stamp a copy to the caller's path, fill AcroFields from
 * Representante, Empresa and Trabajador, add the company signature image when present, close the
 * reader, delete the temp file and return the path. The stamper must be disposed before the reader
 * is closed and the temp file is deleted. The static AllowOpenWithFullPermissions flag is shared
 * by all three methods.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.Linq;
using System.IO;
using iTextSharp.text.pdf;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
    public partial class CertificadoEmpresaService : ICertificadoEmpresaService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region SRH

        /// <summary>
        /// Writes the filled pregnancy-risk form to ruta and returns ruta unchanged. Representante,
        /// Empresa, Trabajador and Fecha must be set, because their members are dereferenced
        /// without null checks.
        /// </summary>
        public string GenerarSolicitudRiesgoEmbarazo(CertificadoEmpresaDto datos, string ruta)
        {
            string result = ruta;

            // The template is copied out of the assembly resources into a temp file so PdfReader
            // can open it by path, and that file is deleted once the reader is closed.
            string pdfTemplate = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Riesgo_Embarazo.pdf");
            // AllowOpenWithFullPermissions is a static iTextSharp flag, so setting it here affects every
            // PdfReader in the process. It lets the reader open the template even if the template
            // carries owner-password restrictions.
            PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader reader = new PdfReader(pdfTemplate);
            // FileMode.Create truncates any existing file at ruta, and disposing the stamper at
            // the end of this block writes the filled document into it.
            using (PdfStamper stamper = new PdfStamper(reader, new FileStream(result, FileMode.Create)))
            {
                iTextSharp.text.pdf.AcroFields fields = stamper.AcroFields;

                fields.SetField("Nom-tra", datos.Representante.NombreCompleto.Safe());
                fields.SetField("Dni_nie", datos.Representante.NifCif.Safe());
                fields.SetField("Car", datos.Representante.Cargo.Safe());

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
                fields.SetField("2. Dni_pas", datos.Trabajador.NIF.Safe());
                fields.SetField("2. Dom_hab", datos.Trabajador.DomicilioNombre.Safe());
                fields.SetField("2. Num", datos.Trabajador.DomicilioNumero.Safe());
                fields.SetField("2. Blo", datos.Trabajador.DomicilioBloque.Safe());
                fields.SetField("2. Esc", datos.Trabajador.DomicilioEscalera.Safe());
                fields.SetField("2. Pis", datos.Trabajador.DomicilioPiso.Safe());
                fields.SetField("2. Pue", datos.Trabajador.DomicilioPuerta.Safe());
                fields.SetField("2. Cod_pos", datos.Trabajador.CodigoPostal.Safe());
                fields.SetField("2. Loc", datos.Trabajador.Localidad.Safe());
                fields.SetField("2. Pro", datos.Trabajador.Provincia.Safe());
                fields.SetField("2. Num_soc", datos.Trabajador.NAF.Safe());
                fields.SetField("2. Prf", datos.Trabajador.PuestroTrabajo.Safe());
                // A null contribution group leaves the field blank instead of printing nothing or
                // throwing.
                fields.SetField("2. Gru_cot", datos.Trabajador.GrupoCotizacion.HasValue ? datos.Trabajador.GrupoCotizacion.Value.ToString() : string.Empty);
                fields.SetField("2. Fec_baj_emp", datos.Trabajador.FechaSuspensionRiesgoEmbarazo.HasValue ? datos.Trabajador.FechaSuspensionRiesgoEmbarazo.Value.ToString("dd/MM/yyyy") : string.Empty);
                // Only the first line in the list's own order is used here, not the newest period
                // that the loop further down picks. An empty or null list leaves these three
                // fields untouched.
                if (datos.Trabajador.LineasBaseCotizacion != null && datos.Trabajador.LineasBaseCotizacion.Count > 0)
                {
                    fields.SetField("3. Bas_com", datos.Trabajador.LineasBaseCotizacion[0].BaseDesempleo.HasValue ? datos.Trabajador.LineasBaseCotizacion[0].BaseDesempleo.Value.ToString() : string.Empty);
                    fields.SetField("3. Num", datos.Trabajador.LineasBaseCotizacion[0].Dias.HasValue ? datos.Trabajador.LineasBaseCotizacion[0].Dias.Value.ToString() : string.Empty);
                    fields.SetField("3. Obs", datos.Trabajador.LineasBaseCotizacion[0].Observaciones.Safe());
                }
                // The nested conditional maps true to "F", false to "E" and null to a blank field.
                fields.SetField("3. Sis_esp", datos.Trabajador.EsFijo.HasValue ? datos.Trabajador.EsFijo.Value ? "F" : "E" : string.Empty);
                // A day count of zero or less leaves the field blank, so "0" is never printed.
                fields.SetField("3.5 Num", datos.Trabajador.NumeroJornadasRealesMesAnterior > 0 ? datos.Trabajador.NumeroJornadasRealesMesAnterior.ToString() : string.Empty);

                if (datos.Trabajador.LineasBaseCotizacion != null)
                {
                    // Summing nullable values skips nulls and yields 0 for an empty or all-null
                    // list, so this check always passes and the field shows "0" in that case.
                    fields.SetField("3. Hor_ext", datos.Trabajador.LineasBaseCotizacion.Sum(x => x.BaseHorasExtras) != null ? datos.Trabajador.LineasBaseCotizacion.Sum(x => x.BaseHorasExtras).Value.ToString() : string.Empty);
                    // These fields are set to empty strings explicitly, so whatever the template
                    // holds there is replaced.
                    fields.SetField("3.1 Otr_con", "");
                    fields.SetField("3.1 Obs", "");
                }

                // Per-period rows apply only to part-time contracts or the agrarian regime.
                // Regimen.Value is read only when TiempoParcialContrato is false, and it throws if
                // Regimen has no value.
                if (datos.Trabajador.LineasBaseCotizacion != null && (datos.Trabajador.TiempoParcialContrato || datos.Empresa.Regimen.Value == RegimenEnum.Agrario))
                {
                    int x3 = 0;
                    string año3, mes3, dia3, bascotdesem3, obs3;
                    decimal basecotmes3 = 0;

                    // Lines are taken newest period first and at most four are written. Each line
                    // used must have PeriodoBaseCotizacion set, or the .Value calls below throw.
                    foreach (var li in datos.Trabajador.LineasBaseCotizacion.OrderByDescending(x => x.PeriodoBaseCotizacion))
                    {
                        año3 = ""; mes3 = ""; dia3 = ""; bascotdesem3 = ""; obs3 = "";
                        // The first row uses unnumbered field names and later rows insert the
                        // index. For example, index 2 writes "3.2 Año", "3.2 Mes", "3.2 Dia" and
                        // "3.2 Bas_pro".
                        if (x3 == 0)
                        {
                            año3 = "3. Año"; mes3 = "3. Mes"; dia3 = "3. Dia"; bascotdesem3 = "3. Bas_pro"; obs3 = "3.1 Obs1";
                        }
                        else
                        {
                            // Observation fields are numbered one ahead of the other fields. Row 0
                            // writes "3.1 Obs1", row 1 writes "3.2 Obs1" and row 3 writes "3.4
                            // Obs1".
                            año3 = "3." + x3.ToString() + " Año"; mes3 = "3." + x3.ToString() + " Mes"; dia3 = "3." + x3.ToString() + " Dia"; bascotdesem3 = "3." + x3.ToString() + " Bas_pro"; obs3 = "3." + (x3 + 1).ToString() + " Obs1";
                        }

                        fields.SetField(año3, li.PeriodoBaseCotizacion.Value.Year.ToString());
                        fields.SetField(mes3, li.PeriodoBaseCotizacion.Value.Month.ToString());
                        fields.SetField(dia3, li.Dias.HasValue ? li.Dias.Value.ToString() : string.Empty);
                        fields.SetField(bascotdesem3, li.BaseDesempleo.HasValue ? li.BaseDesempleo.Value.ToString() : string.Empty);
                        fields.SetField(obs3, li.Observaciones.Safe());
                        // Null bases count as zero in the total. For bases 1000, 1200, null and
                        // 900, basecotmes3 ends at 3100.
                        basecotmes3 += li.BaseDesempleo.HasValue ? li.BaseDesempleo.Value : 0;

                        x3++;
                        // Stops after the fourth row because the form has slots for indices 0 to 3
                        // only.
                        if (x3 == 4)
                        {
                            break;
                        }
                    }
                    // The sum of the rows written goes into "3.4 Bas_pro", and a total of zero or
                    // less leaves it blank.
                    fields.SetField("3.4 Bas_pro", basecotmes3 > 0 ? basecotmes3.ToString() : string.Empty);
                    fields.SetField("3.4 Obs", "");
                }

                fields.SetField("4.  Loc", datos.Empresa.Localidad != null ? datos.Empresa.Localidad : string.Empty);
                // Fecha.Value throws if Fecha is null. "MMMM" writes the month name in the current
                // thread culture, and "yy" writes a two-digit year.
                fields.SetField("4. dia", datos.Fecha.Value.ToString("dd"));
                fields.SetField("4.  Mes", datos.Fecha.Value.ToString("MMMM"));
                fields.SetField("24. Año", datos.Fecha.Value.ToString("yy"));

                // The signature image is stamped only when the company has one, and the form is
                // otherwise left without it.
                if (datos.Empresa.Firma != null)
                    PdfHelper.AddImage(stamper, fields, "Firma_af_image", datos.Empresa.Firma.Data);

                // Leaving flattening off keeps every field editable in the output file.
                stamper.FormFlattening = false;
            }
            // The reader is closed only after the stamper has been disposed and the output
            // written, and the temp template is deleted after that.
            reader.Close();
            PdfHelper.DeleteFile(pdfTemplate);
            return result;
        }
        #endregion SRH

        /// <summary>
        /// Writes the part-time birth and childcare leave agreement to ruta and returns ruta. The
        /// template variant depends on the company's regime.
        /// </summary>
        public string GenerarAcuerdoEmpresaTrabajadorMaternidadPaternidad(CertificadoEmpresaDto datos, string ruta)
        {
            string result = ruta;
            string pdfTemplate = string.Empty;
            // Every regime other than this one gets the plain template. Regimen must have a value,
            // or .Value throws.
            if (datos.Empresa.Regimen.Value == Domain.Entities.Maestros.RegimenEnum.EspecialManipulacionAltasEnergeticas)//si es Altas energeticas tiene que llevar el ISM
                pdfTemplate = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Acuerdo_disfrute_descanso_nac_cuidado_menor_TP_ISM.pdf");
            else
                pdfTemplate = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Acuerdo_disfrute_descanso_nac_cuidado_menor_TP.pdf");

            PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader reader = new PdfReader(pdfTemplate);
            using (PdfStamper stamper = new PdfStamper(reader, new FileStream(result, FileMode.Create)))
            {
                iTextSharp.text.pdf.AcroFields fields = stamper.AcroFields;

                #region Carga Datos
                fields.SetField("Nom_Apel", datos.Representante.NombreCompleto.Safe());
                fields.SetField("Dni_nie", datos.Representante.NifCif.Safe());
                fields.SetField("En_de", datos.Representante.Cargo.Safe());

                fields.SetField("Org_emp", datos.Empresa.Nombre.Safe());
                fields.SetField("Cód_cue", datos.Empresa.CCC.Safe());
                fields.SetField("Domicilio", datos.Empresa.DomicilioNombre.Safe());
                fields.SetField("Número", datos.Empresa.DomicilioNumero.Safe());
                fields.SetField("Localidad", datos.Empresa.Localidad.Safe());
                fields.SetField("Cód_pos", datos.Empresa.CodigoPostal.Safe());
                fields.SetField("Provincia", datos.Empresa.Provincia.Safe());

                fields.SetField("Nom_Apel2", datos.Trabajador.NombreCompleto.Safe());
                fields.SetField("Seg_soc", datos.Trabajador.NAF.Safe());
                fields.SetField("Dni_nie-32", datos.Trabajador.NIF.Safe());

                // A null percentage leaves the field blank.
                fields.SetField("Por_tra", datos.Trabajador.PorcentajeJornadaTrabajo.HasValue ? datos.Trabajador.PorcentajeJornadaTrabajo.Value.ToString() : string.Empty);
                // The start date is not nullable, so it is always written. Under an English
                // culture, 5 March 2024 becomes "05 March 2024".
                fields.SetField("FechaDesde", datos.Trabajador.FechaBajaIncidenciaMaternidadPaternidad.ToString("dd MMMM yyyy"));
                // A missing end date leaves "FechaHasta" blank, for example while the leave is
                // still open.
                fields.SetField("FechaHasta", datos.Trabajador.FechaAltaIncidenciaMaternidadPaternidad.HasValue ? datos.Trabajador.FechaAltaIncidenciaMaternidadPaternidad.Value.ToString("dd MMMM yyyy") : string.Empty);

                // "Localidd" is the template's field name as it stands, and a changed spelling
                // would make SetField miss the field.
                fields.SetField("Localidd", datos.Empresa.Localidad.Safe());
                fields.SetField("Día1", datos.Fecha.Value.ToString("dd"));
                fields.SetField("Mes1", datos.Fecha.Value.ToString("MMMM"));
                fields.SetField("Año1", datos.Fecha.Value.ToString("yy"));

                if (datos.Empresa.Firma != null)
                    PdfHelper.AddImage(stamper, fields, "Firma_af_image", datos.Empresa.Firma.Data);

                #endregion

                stamper.FormFlattening = false;
            }
            reader.Close();
            PdfHelper.DeleteFile(pdfTemplate);
            return result;
        }

        #region Jubilacion

        /// <summary>
        /// Writes the retirement certificate to ruta and returns ruta. It has the same
        /// preconditions on Representante, Empresa, Trabajador and Fecha as the other two methods.
        /// </summary>
        public string GenerarJubilacion(CertificadoEmpresaDto datos, string ruta)
        {
            string result = ruta;

            string pdfTemplate = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Jubilacion.pdf");
            PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader reader = new PdfReader(pdfTemplate);
            using (PdfStamper stamper = new PdfStamper(reader, new FileStream(result, FileMode.Create)))
            {
                iTextSharp.text.pdf.AcroFields fields = stamper.AcroFields;

                fields.SetField("NOM_CER", datos.Representante.NombreCompleto.Safe());
                fields.SetField("CAR_DES", datos.Representante.Cargo.Safe());

                fields.SetField("DEN_EMP", datos.Empresa.Nombre.Safe());
                fields.SetField("ACT", datos.Empresa.DescripcionCNAE.Safe());
                fields.SetField("COD_COT", datos.Empresa.CCC.Safe());
                fields.SetField("DOM_NUM", datos.Empresa.DomicilioNombre.Safe());
                fields.SetField("NUM_TEL", datos.Empresa.DomicilioTelefono.Safe());
                fields.SetField("NUM_FAX", datos.Empresa.Fax.Safe());
                fields.SetField("COD_POS", datos.Empresa.CodigoPostal.Safe());
                fields.SetField("LOC", datos.Empresa.Localidad.Safe());
                fields.SetField("PRO", datos.Empresa.Provincia.Safe());

                fields.SetField("1. APE_NOM", datos.Trabajador.NombreCompleto.Safe());
                fields.SetField("1. DNI_PAS", datos.Trabajador.NIF.Safe());
                // A missing birth date leaves the field blank, and otherwise it is written as
                // dd/MM/yyyy.
                fields.SetField("1. FEC_NAC", datos.Trabajador.FechaNacimiento.HasValue ? datos.Trabajador.FechaNacimiento.Value.ToString("dd/MM/yyyy") : string.Empty);
                fields.SetField("1. LOC", datos.Trabajador.Localidad.Safe());
                fields.SetField("1. PRO", datos.Trabajador.Provincia.Safe());
                fields.SetField("1. NUM_SOC", datos.Trabajador.NAF.Safe());
                fields.SetField("1. DOM_NUM", datos.Trabajador.DomicilioNombre.Safe());
                fields.SetField("1. COD_POS", datos.Trabajador.CodigoPostal.Safe());
                fields.SetField("1. LOC 1", datos.Trabajador.Localidad.Safe());
                fields.SetField("1. PRO_1", datos.Trabajador.Provincia.Safe());
                // Fields with no source in the DTO are set to empty strings, which clears any
                // default text in the template.
                fields.SetField("1. DES_REA", "");

                fields.SetField("2. ENS_ACT#0", "");
                fields.SetField("2. ENS_ACT#1", "");
                fields.SetField("2. ENS_POR", datos.Trabajador.DescripcionCausaSituacionDesempleo.Safe());
                fields.SetField("2. FEC_BAJ", datos.Trabajador.FechaBaja.HasValue ? datos.Trabajador.FechaBaja.Value.ToString("dd/MM/yyyy") : string.Empty);

                // The eight date-range pairs of section 3 are always blanked, since no source data
                // fills them.
                fields.SetField("3. DES", "");
                fields.SetField("3. HAS", "");
                fields.SetField("3. DES_1", "");
                fields.SetField("3. HAS_1", "");
                fields.SetField("3. DES_2", "");
                fields.SetField("3. HAS_2", "");
                fields.SetField("3. DES_3", "");
                fields.SetField("3. HAS_3", "");
                fields.SetField("3. DES_4", "");
                fields.SetField("3. HAS_4", "");
                fields.SetField("3. DES_5", "");
                fields.SetField("3. HAS_5", "");
                fields.SetField("3. DES_6", "");
                fields.SetField("3. HAS_6", "");
                fields.SetField("3. DES_7", "");
                fields.SetField("3. HAS_7", "");
                // Up to six contribution lines, newest period first, fill section 4. A null list
                // leaves it untouched, and each line used must have a period or .Value throws.
                if (datos.Trabajador.LineasBaseCotizacion != null)
                {
                    int x2 = 0;
                    foreach (var li in datos.Trabajador.LineasBaseCotizacion.OrderByDescending(x => x.PeriodoBaseCotizacion))
                    {
                        string des = "", has = "", can = "", bas = "";
                        if (x2 == 0)
                        {
                            des = "4. MES_AÑO"; has = "4. NUM_DIA"; can = "4. GRU_COT"; bas = "4. BAS_COT";
                        }
                        else
                        {
                            // Row 0 uses the bare names and rows 1 to 5 append "_" plus the index.
                            // For example, row 3 writes "4. MES_AÑO_3" and "4. BAS_COT_3".
                            des = "4. MES_AÑO_" + x2; has = "4. NUM_DIA_" + x2; can = "4. GRU_COT_" + x2; bas = "4. BAS_COT_" + x2;
                        }
                        // The month is not zero-padded, so March 2023 is written as "3/2023".
                        fields.SetField(des, li.PeriodoBaseCotizacion.Value.Month.ToString() + "/" + li.PeriodoBaseCotizacion.Value.Year.ToString());
                        fields.SetField(has, li.Dias.HasValue ? li.Dias.Value.ToString() : string.Empty);
                        // Every row repeats the worker's single contribution group rather than a
                        // value per line.
                        fields.SetField(can, datos.Trabajador.GrupoCotizacion.HasValue ? datos.Trabajador.GrupoCotizacion.Value.ToString() : string.Empty);
                        // This column uses BCC, unlike the pregnancy-risk form, which prints
                        // BaseDesempleo.
                        fields.SetField(bas, li.BCC.HasValue ? li.BCC.Value.ToString() : string.Empty);
                        x2++;
                        // The sixth row is the last, matching the suffixes up to "_5".
                        if (x2 == 6)
                        {
                            break;
                        }
                    }
                }

                // Section 5 rows are always written blank.
                fields.SetField("5. DES", "");
                fields.SetField("5. HAS", "");
                fields.SetField("5. BAS_COT", "");
                fields.SetField("5. DES_1", "");
                fields.SetField("5. HAS_1", "");
                fields.SetField("5. BAS_COT_1", "");
                fields.SetField("5. DES_2", "");
                fields.SetField("5. HAS_2", "");
                fields.SetField("5. BAS_COT_2", "");
                fields.SetField("5. DES_3", "");
                fields.SetField("5. HAS_3", "");
                fields.SetField("5. BAS_COT_3", "");
                fields.SetField("6. LOC", datos.Empresa.Localidad.Safe());
                fields.SetField("6. DIA", datos.Fecha.Value.ToString("dd"));
                fields.SetField("6. MES", datos.Fecha.Value.ToString("MMMM"));
                // The two-digit signing year goes into the field named "3.1 año", which is the
                // template's name for it.
                fields.SetField("3.1 año", datos.Fecha.Value.ToString("yy"));

                if (datos.Empresa.Firma != null)
                    PdfHelper.AddImage(stamper, fields, "Firma_af_image", datos.Empresa.Firma.Data);

                // The output stays an editable form, as in the other two methods.
                stamper.FormFlattening = false;
            }
            // The reader is closed before the temp template file is deleted, because the reader
            // reads from that file.
            reader.Close();
            PdfHelper.DeleteFile(pdfTemplate);
            return result;
        }

        #endregion Jubilacion

    }
}
